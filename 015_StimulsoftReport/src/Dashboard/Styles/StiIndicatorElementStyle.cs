namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the indicator elements of a dashboard.
    /// </summary>
    public class StiIndicatorElementStyle
    {
    }
}
