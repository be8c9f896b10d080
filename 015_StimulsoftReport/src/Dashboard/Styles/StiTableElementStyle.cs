namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the table elements of a dashboard.
    /// </summary>
    public class StiTableElementStyle
    {
    }
}
