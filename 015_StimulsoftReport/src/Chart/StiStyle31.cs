namespace Stimulsoft.Report.Chart
{
    public class StiStyle31 : StiChartStyle
    {
        public StiStyle31()
        {
            this.Core = new StiStyleCoreXF31();
        }
    }
}
