namespace Stimulsoft.Report.Chart
{
    public class StiStyle21 : StiChartStyle
    {
        public StiStyle21()
        {
            this.Core = new StiStyleCoreXF21();
        }
    }
}
