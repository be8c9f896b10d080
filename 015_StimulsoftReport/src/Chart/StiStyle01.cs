namespace Stimulsoft.Report.Chart
{
    public class StiStyle01 : StiChartStyle
    {
        public StiStyle01()
        {
            this.Core = new StiStyleCoreXF01();
        }
    }
}
