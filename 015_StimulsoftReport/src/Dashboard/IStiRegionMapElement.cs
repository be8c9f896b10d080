namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The region map element of a dashboard.
    /// </summary>
    public interface IStiRegionMapElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
