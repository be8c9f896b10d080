namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A trend line of a chart element.
    /// </summary>
    public interface IStiChartTrendLine
    {
    }
}
