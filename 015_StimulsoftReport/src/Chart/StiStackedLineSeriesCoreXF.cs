namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the stacked line and area series: each drawn on the sum of the series before it.
    /// </summary>
    public class StiStackedLineSeriesCoreXF : StiLineSeriesCoreXF
    {
        protected override bool IsStacked => true;

        public StiStackedLineSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
