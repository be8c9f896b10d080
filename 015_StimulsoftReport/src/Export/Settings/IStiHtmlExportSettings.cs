namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Marks the settings of the Html exports, of reports and of dashboards alike.
    /// </summary>
    public interface IStiHtmlExportSettings
    {
    }
}
