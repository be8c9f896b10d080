namespace Stimulsoft.Report.App
{
    /// <summary>
    /// User interface of a control (button, check box, list box, radio button).
    /// </summary>
    public interface IStiControlUI : IStiComponentUI
    {
    }
}
