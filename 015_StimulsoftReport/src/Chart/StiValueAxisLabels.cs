namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels of the values stand at the points of the series, as the center labels do.
    /// </summary>
    public class StiValueAxisLabels : StiCenterAxisLabels
    {
    }
}
