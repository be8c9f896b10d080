namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of the image export of dashboards.
    /// </summary>
    public interface IStiImageDashboardExportSettings : IStiDashboardExportSettings
    {
    }
}
