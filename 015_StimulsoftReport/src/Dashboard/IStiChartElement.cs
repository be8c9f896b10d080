namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The chart element of a dashboard.
    /// </summary>
    public interface IStiChartElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
