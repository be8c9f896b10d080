namespace Stimulsoft.Report.Chart
{
    public class StiStyle26 : StiChartStyle
    {
        public StiStyle26()
        {
            this.Core = new StiStyleCoreXF26();
        }
    }
}
