namespace Stimulsoft.Report.Chart
{
    public class StiStyle34 : StiChartStyle
    {
        public StiStyle34()
        {
            this.Core = new StiStyleCoreXF34();
        }
    }
}
