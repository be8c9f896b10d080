#region Using directives
using System;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Images;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// What the export settings editors show of an export service: its menu name, its picture and new
    /// settings of its export.
    /// </summary>
    public static class StiExportServiceHelper
    {
        #region Methods
        /// <summary>
        /// Returns the name of the service's export (the name of its menu item).
        /// </summary>
        public static string GetServiceString(StiExportService service)
        {
            return service.ExportFormat.ToString();
        }

        /// <summary>
        /// Returns the small picture of the service's kind of export.
        /// </summary>
        public static Image GetImageExport(StiExportService service)
        {
            switch (service.ExportFormat)
            {
                case StiExportFormat.Pdf:
                    return StiReportImages.Dictionary.ResourcePdf(StiImageSize.Small);

                case StiExportFormat.Rtf:
                    return StiReportImages.Dictionary.ResourceRtf(StiImageSize.Small);

                case StiExportFormat.Xml:
                    return StiReportImages.Dictionary.ResourceXml(StiImageSize.Small);

                case StiExportFormat.Json:
                    return StiReportImages.Dictionary.ResourceJson(StiImageSize.Small);

                case StiExportFormat.Csv:
                    return StiReportImages.Dictionary.ResourceCsv(StiImageSize.Small);

                case StiExportFormat.Dbf:
                    return StiReportImages.Dictionary.ResourceDbf(StiImageSize.Small);
            }

            switch (service.GroupCategory)
            {
                case "Word":
                    return StiReportImages.Dictionary.ResourceWord(StiImageSize.Small);

                case "Excel":
                    return StiReportImages.Dictionary.ResourceExcel(StiImageSize.Small);

                case "Web":
                    return StiReportImages.Dictionary.ResourceHtml(StiImageSize.Small);

                case "Image":
                    return StiReportImages.Dictionary.ResourceImage(StiImageSize.Small);

                default:
                    return StiReportImages.Dictionary.ResourceData(StiImageSize.Small);
            }
        }

        /// <summary>
        /// Returns new settings of the service's export: of the settings classes that belong to it,
        /// the one the others derive from (the data export's settings, not the CSV ones).
        /// </summary>
        public static StiExportSettings GetSettingsFromService(StiExportService service)
        {
            var matches = typeof(StiExportSettings).Assembly.GetTypes()
                .Where(t => typeof(StiExportSettings).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => (StiExportSettings)Activator.CreateInstance(t))
                .Where(s => StiExportSettingsList.IsEqualExport(s, service))
                .ToList();

            return matches.FirstOrDefault(s => !matches.Any(o => o != s && s.GetType().IsSubclassOf(o.GetType())));
        }
        #endregion
    }
}
