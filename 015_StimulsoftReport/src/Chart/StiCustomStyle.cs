namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The chart style that takes its colors from a chart style of the report (Stimulsoft.Report.StiChartStyle),
    /// named as the chart's CustomStyleName names it.
    /// </summary>
    public class StiCustomStyle : StiStyle01
    {
        #region Properties
        public StiCustomStyleCoreXF CustomCore => this.Core as StiCustomStyleCoreXF;
        #endregion

        public StiCustomStyle() : this(string.Empty)
        {
        }

        public StiCustomStyle(string reportStyleName)
        {
            this.Core = new StiCustomStyleCoreXF { ReportStyleName = reportStyleName };
        }
    }
}
