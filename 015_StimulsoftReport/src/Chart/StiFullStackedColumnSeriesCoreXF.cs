namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the full stacked column and bar series: the stacks in percent of their sum.
    /// </summary>
    public class StiFullStackedColumnSeriesCoreXF : StiStackedColumnSeriesCoreXF
    {
        protected override bool IsFullStacked => true;

        public StiFullStackedColumnSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
