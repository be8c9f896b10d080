namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Marks the settings of the Image exports, of reports and of dashboards alike.
    /// </summary>
    public interface IStiImageExportSettings
    {
    }
}
