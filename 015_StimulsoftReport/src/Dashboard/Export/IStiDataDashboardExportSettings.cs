namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of the data export of dashboards.
    /// </summary>
    public interface IStiDataDashboardExportSettings : IStiDashboardExportSettings
    {
    }
}
