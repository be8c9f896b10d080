/*
 * Turns export settings into indented JSON and rebuilds them from JSON, for both report and
 * dashboard exports. The JSON carries no type name, so loading needs the export format to pick the
 * concrete settings class. Each load method maps formats to classes with a switch and returns null
 * for any format it does not list.
 */
using Newtonsoft.Json;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;

namespace Stimulsoft.TaskScheduler.SaveLoad.Helpers
{
    internal static class StiExportSettingsHelper
    {
        #region Methods
        /// <summary>
        /// Serializes the public properties of the object's runtime type with indentation. The
        /// result can be loaded back only by passing the same format to the matching load method.
        /// </summary>
        public static string SaveToJson(StiExportSettings exportSettings)
        {
            var jsonString = JsonConvert.SerializeObject(exportSettings, Formatting.Indented);
            return jsonString;
        }

        /// <summary>
        /// Picks the concrete settings class from the format, so the caller must pass the format
        /// the settings were saved under. Otherwise the JSON is read into a different class.
        /// </summary>
        public static StiExportSettings LoadExportSettings(StiExportFormat exportFormat, string text)
        {
            switch (exportFormat)
            {
                case StiExportFormat.Pdf:
                    return JsonConvert.DeserializeObject<StiPdfExportSettings>(text);

                case StiExportFormat.Xps:
                    return JsonConvert.DeserializeObject<StiXpsExportSettings>(text);

                case StiExportFormat.PowerPoint:
                    return JsonConvert.DeserializeObject<StiPowerPointExportSettings>(text);

                // Html and Html4 share one settings class, so settings saved under either format
                // load identically.
                case StiExportFormat.Html:
                case StiExportFormat.Html4:
                    return JsonConvert.DeserializeObject<StiHtmlExportSettings>(text);

                case StiExportFormat.Html5:
                    return JsonConvert.DeserializeObject<StiHtml5ExportSettings>(text);

                case StiExportFormat.Text:
                    return JsonConvert.DeserializeObject<StiTxtExportSettings>(text);

                case StiExportFormat.Rtf:
                    return JsonConvert.DeserializeObject<StiRtfExportSettings>(text);

                case StiExportFormat.Word:
                    return JsonConvert.DeserializeObject<StiWordExportSettings>(text);

                case StiExportFormat.Odt:
                    return JsonConvert.DeserializeObject<StiOdtExportSettings>(text);

                // Excel, ExcelBinary and ExcelXml all deserialize to StiExcelExportSettings, so
                // the loaded object does not show which of the three formats was stored.
                case StiExportFormat.Excel:
                    return JsonConvert.DeserializeObject<StiExcelExportSettings>(text);

                case StiExportFormat.ExcelBinary:
                    return JsonConvert.DeserializeObject<StiExcelExportSettings>(text);

                case StiExportFormat.ExcelXml:
                    return JsonConvert.DeserializeObject<StiExcelExportSettings>(text);

                case StiExportFormat.Ods:
                    return JsonConvert.DeserializeObject<StiOdsExportSettings>(text);

                case StiExportFormat.Csv:
                    return JsonConvert.DeserializeObject<StiCsvExportSettings>(text);

                case StiExportFormat.Dbf:
                    return JsonConvert.DeserializeObject<StiDbfExportSettings>(text);

                case StiExportFormat.Xml:
                    return JsonConvert.DeserializeObject<StiXmlExportSettings>(text);

                case StiExportFormat.Json:
                    return JsonConvert.DeserializeObject<StiJsonExportSettings>(text);

                case StiExportFormat.Dif:
                    return JsonConvert.DeserializeObject<StiDifExportSettings>(text);

                case StiExportFormat.Sylk:
                    return JsonConvert.DeserializeObject<StiSylkExportSettings>(text);

                case StiExportFormat.Image:
                    return JsonConvert.DeserializeObject<StiImageExportSettings>(text);
            }

            // Reached for any report format without a case, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Dashboard counterpart that covers only Pdf, Image, Html5 and Excel. Html5 maps to
        /// StiHtmlDashboardExportSettings, and any other dashboard format returns null.
        /// </summary>
        public static StiDashboardExportSettings LoadDbsExportSettings(StiDashboardExportFormat exportFormat, string text)
        {
            switch (exportFormat)
            {
                case StiDashboardExportFormat.Pdf:
                    return JsonConvert.DeserializeObject<StiPdfDashboardExportSettings>(text);

                case StiDashboardExportFormat.Image:
                    return JsonConvert.DeserializeObject<StiImageDashboardExportSettings>(text);

                case StiDashboardExportFormat.Html5:
                    return JsonConvert.DeserializeObject<StiHtmlDashboardExportSettings>(text);

                case StiDashboardExportFormat.Excel:
                    return JsonConvert.DeserializeObject<StiExcelDashboardExportSettings>(text);
            }

            return null;
        }
        #endregion
    }
}
