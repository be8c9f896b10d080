namespace Stimulsoft.Report.Chart
{
    public class StiStyle32 : StiChartStyle
    {
        public StiStyle32()
        {
            this.Core = new StiStyleCoreXF32();
        }
    }
}
