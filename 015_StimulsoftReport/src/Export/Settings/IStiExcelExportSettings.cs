namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Marks the settings of the Excel exports, of reports and of dashboards alike.
    /// </summary>
    public interface IStiExcelExportSettings
    {
    }
}
