namespace Stimulsoft.Report.Chart
{
    public class StiStyle27 : StiChartStyle
    {
        public StiStyle27()
        {
            this.Core = new StiStyleCoreXF27();
        }
    }
}
