namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the control elements of a dashboard.
    /// </summary>
    public class StiControlElementStyle
    {
    }
}
