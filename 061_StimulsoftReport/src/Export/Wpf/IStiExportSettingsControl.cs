namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// A setup control of an export format (the setup windows of the viewer and of the scheduler's
    /// export actions host one): its localized texts, the format, service and settings it gives, its
    /// stored choices, and the server mode that hides the choices a server does not use.
    /// </summary>
    public interface IStiExportSettingsControl
    {
        void Localize();

        StiExportFormat GetExportFormat();

        StiExportService GetExportService();

        StiExportSettings GetExportSettings();

        void EnableServerMode();

        void SaveSettings();

        void LoadSettings();

        void ResetSettings();
    }
}
