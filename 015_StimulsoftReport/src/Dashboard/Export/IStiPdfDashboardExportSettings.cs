namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of the PDF export of dashboards.
    /// </summary>
    public interface IStiPdfDashboardExportSettings : IStiDashboardExportSettings
    {
    }
}
