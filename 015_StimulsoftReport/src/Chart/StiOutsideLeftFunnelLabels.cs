namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand left of the funnel.
    /// </summary>
    public class StiOutsideLeftFunnelLabels : StiPieSeriesLabels
    {
        public override bool Outside => true;
    }
}
