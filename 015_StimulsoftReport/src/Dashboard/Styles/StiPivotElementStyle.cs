namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the pivot elements of a dashboard.
    /// </summary>
    public class StiPivotElementStyle
    {
    }
}
