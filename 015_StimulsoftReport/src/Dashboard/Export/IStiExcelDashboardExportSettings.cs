namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of the Excel export of dashboards.
    /// </summary>
    public interface IStiExcelDashboardExportSettings : IStiDashboardExportSettings
    {
    }
}
