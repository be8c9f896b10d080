namespace Stimulsoft.Report.Chart
{
    public class StiStyle24 : StiChartStyle
    {
        public StiStyle24()
        {
            this.Core = new StiStyleCoreXF24();
        }
    }
}
