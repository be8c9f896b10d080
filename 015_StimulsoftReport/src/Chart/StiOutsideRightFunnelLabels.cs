namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand right of the funnel.
    /// </summary>
    public class StiOutsideRightFunnelLabels : StiPieSeriesLabels
    {
        public override bool Outside => true;
    }
}
