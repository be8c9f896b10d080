/*
 * Looks up a report's stored dashboard export settings for one export format, and returns null
 * when the report has no settings string or holds no entry of the matching settings type.
 */
using System.Linq;
using Stimulsoft.Report;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report.Export;


namespace Stimulsoft.Dashboard.Export
{
    internal static class StiDashboardExportServiceHelper
    {
        #region Methods
        internal static StiDashboardExportSettings GetExportSettings(StiReport report, StiDashboardExportFormat exportFormat)
        {
            // The settings string is checked before ExportSettings is read, so null, empty or
            // whitespace-only settings give null without touching the collection.
            if (string.IsNullOrWhiteSpace(report.ExportSettingsString))
                return null;

            var settingsCollection = report.ExportSettings.ToArray();

            switch (exportFormat)
            {
                // Each case returns the first entry of its format's settings type, so with
                // duplicates the earliest one wins; FirstOrDefault gives null when none matches.
                case StiDashboardExportFormat.Data:
                    return settingsCollection.FirstOrDefault(c => c is StiDataDashboardExportSettings) as StiDataDashboardExportSettings;

                case StiDashboardExportFormat.Excel:
                    return settingsCollection.FirstOrDefault(c => c is StiExcelDashboardExportSettings) as StiExcelDashboardExportSettings;

                case StiDashboardExportFormat.Html:
                    return settingsCollection.FirstOrDefault(c => c is StiHtmlDashboardExportSettings) as StiHtmlDashboardExportSettings;

                case StiDashboardExportFormat.Image:
                    return settingsCollection.FirstOrDefault(c => c is StiImageDashboardExportSettings) as StiImageDashboardExportSettings;

                case StiDashboardExportFormat.Pdf:
                    return settingsCollection.FirstOrDefault(c => c is StiPdfDashboardExportSettings) as StiPdfDashboardExportSettings;

                // Any format without its own case also yields null.
                default:
                    return null;
            }
        }
        #endregion
    }
}
