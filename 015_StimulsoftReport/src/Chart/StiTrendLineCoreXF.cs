namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of a trend line: it holds the trend line it is made for, through which the chart reaches it.
    /// </summary>
    public class StiTrendLineCoreXF
    {
        #region Properties
        public IStiTrendLine TrendLine { get; set; }
        #endregion

        public StiTrendLineCoreXF(IStiTrendLine trendLine)
        {
            this.TrendLine = trendLine;
        }
    }
}
