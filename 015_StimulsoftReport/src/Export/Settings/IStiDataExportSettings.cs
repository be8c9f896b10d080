namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Marks the settings of the Data exports, of reports and of dashboards alike.
    /// </summary>
    public interface IStiDataExportSettings
    {
    }
}
