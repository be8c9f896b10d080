namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of the chart title: it holds the title it is made for, through which the chart reaches it.
    /// </summary>
    public class StiChartTitleCoreXF
    {
        #region Properties
        public IStiChartTitle ChartTitle { get; set; }
        #endregion

        public StiChartTitleCoreXF(IStiChartTitle chartTitle)
        {
            this.ChartTitle = chartTitle;
        }
    }
}
