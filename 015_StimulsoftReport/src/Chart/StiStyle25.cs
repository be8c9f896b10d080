namespace Stimulsoft.Report.Chart
{
    public class StiStyle25 : StiChartStyle
    {
        public StiStyle25()
        {
            this.Core = new StiStyleCoreXF25();
        }
    }
}
