namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Marks the settings of the Pdf exports, of reports and of dashboards alike.
    /// </summary>
    public interface IStiPdfExportSettings
    {
    }
}
