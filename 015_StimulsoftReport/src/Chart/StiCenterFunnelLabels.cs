namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand in the middle of the slices of the funnel.
    /// </summary>
    public class StiCenterFunnelLabels : StiPieSeriesLabels
    {
        public override bool Outside => false;
    }
}
