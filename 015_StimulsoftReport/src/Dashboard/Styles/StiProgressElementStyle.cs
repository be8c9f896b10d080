namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the progress elements of a dashboard.
    /// </summary>
    public class StiProgressElementStyle
    {
    }
}
