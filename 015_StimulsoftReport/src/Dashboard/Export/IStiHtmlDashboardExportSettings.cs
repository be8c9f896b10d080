namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of the HTML export of dashboards.
    /// </summary>
    public interface IStiHtmlDashboardExportSettings : IStiDashboardExportSettings
    {
    }
}
