namespace Stimulsoft.Report.Chart
{
    public class StiStyle33 : StiChartStyle
    {
        public StiStyle33()
        {
            this.Core = new StiStyleCoreXF33();
        }
    }
}
