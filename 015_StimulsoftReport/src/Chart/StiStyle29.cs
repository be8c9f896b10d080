namespace Stimulsoft.Report.Chart
{
    public class StiStyle29 : StiChartStyle
    {
        public StiStyle29()
        {
            this.Core = new StiStyleCoreXF29();
        }
    }
}
