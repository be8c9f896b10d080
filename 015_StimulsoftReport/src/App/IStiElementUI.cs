namespace Stimulsoft.Report.App
{
    /// <summary>
    /// User interface of a component of an application screen that shows data (the designer's toolbox, styles and
    /// placement treat these apart from the report components).
    /// </summary>
    public interface IStiElementUI : IStiComponentUI
    {
    }
}
