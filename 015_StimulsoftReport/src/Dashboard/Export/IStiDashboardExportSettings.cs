namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// The settings of an export of dashboards; the viewers keep them apart from the settings of
    /// the exports of reports.
    /// </summary>
    public interface IStiDashboardExportSettings
    {
        bool OpenAfterExport { get; set; }
    }
}
