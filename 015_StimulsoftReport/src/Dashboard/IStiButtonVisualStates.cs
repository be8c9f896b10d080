namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The visual states (hover, pressed, checked) of a button element.
    /// </summary>
    public interface IStiButtonVisualStates
    {
    }
}
