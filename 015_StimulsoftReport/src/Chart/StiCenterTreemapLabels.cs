namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand in the middle of the rectangles of the treemap.
    /// </summary>
    public class StiCenterTreemapLabels : StiPieSeriesLabels
    {
        public override bool Outside => false;
    }
}
