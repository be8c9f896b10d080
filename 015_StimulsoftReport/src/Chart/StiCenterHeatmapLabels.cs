namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand in the middle of the cells of the heatmap.
    /// </summary>
    public class StiCenterHeatmapLabels : StiCenterAxisLabels
    {
    }
}
