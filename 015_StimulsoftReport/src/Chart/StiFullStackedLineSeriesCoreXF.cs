namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the full stacked line and area series: the sums in percent of the whole sum at each argument.
    /// </summary>
    public class StiFullStackedLineSeriesCoreXF : StiStackedLineSeriesCoreXF
    {
        protected override bool IsFullStacked => true;

        public StiFullStackedLineSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
