namespace Stimulsoft.Report.Chart
{
    public class StiStyle30 : StiChartStyle
    {
        public StiStyle30()
        {
            this.Core = new StiStyleCoreXF30();
        }
    }
}
