namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core of the stacked column and bar series: the columns of an argument on one another.
    /// </summary>
    public class StiStackedColumnSeriesCoreXF : StiClusteredColumnSeriesCoreXF
    {
        protected override bool IsStacked => true;

        public StiStackedColumnSeriesCoreXF(IStiSeries series) : base(series)
        {
        }
    }
}
