using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The formats in which the designer saves a report, in the order of the filters of its save
    /// dialog, and the format proposed first.
    /// </summary>
    public static class StiReportSaveFormatHelper
    {
        #region Methods
        /// <summary>
        /// Returns the formats of templates that the designer may save a new report in by default.
        /// </summary>
        public static List<StiReportSaveFormat> GetAvailableDefaultFormats()
        {
            return new List<StiReportSaveFormat>
            {
                new StiReportSaveFormat(StiReportSaveFormatId.XmlTemplate, GetFilter("ReportFiles", "*.mrt")),
                new StiReportSaveFormat(StiReportSaveFormatId.JsonTemplate, GetFilter("ReportJsonFiles", "*.mrt")),
                new StiReportSaveFormat(StiReportSaveFormatId.PackedTemplate, GetFilter("PackedReportFiles", "*.mrz")),
                new StiReportSaveFormat(StiReportSaveFormatId.EncryptedTemplate, GetFilter("EncryptedReportFiles", "*.mrx"))
            };
        }

        /// <summary>
        /// Returns the formats the report can be saved in: the templates, then, as the designer's
        /// options allow, the template with its data, the compiled assembly, the source code, the
        /// source code for inherited reports and the standalone program.
        /// </summary>
        public static List<StiReportSaveFormat> GetAvailableFormats(StiReport report)
        {
            var formats = GetAvailableDefaultFormats();
            var language = report.Language;
            var extension = language.GetProvider().FileExtension;

            if (StiOptions.Designer.AllowSaveReportTemplateWithEmbededData)
                formats.Add(new StiReportSaveFormat(StiReportSaveFormatId.TemplateWithEmbeddedData,
                    GetFilter("ReportEmbededDataFiles", "*.mrt", language, extension)));

            if (StiOptions.Designer.AllowSaveToAssembly)
                formats.Add(new StiReportSaveFormat(StiReportSaveFormatId.DllFiles, GetFilter("DllFiles", "*.dll")));

            if (StiOptions.Designer.AllowSaveToSourceCode)
                formats.Add(new StiReportSaveFormat(StiReportSaveFormatId.SourceCode,
                    GetFilter("LanguageFiles", "*." + extension, language, extension)));

            if (StiOptions.Designer.AllowSaveSourceCodeForInheritedReports)
                formats.Add(new StiReportSaveFormat(StiReportSaveFormatId.SourceCodeForInheritedReports,
                    GetFilter("InheritedLanguageFiles", "*." + extension, language, extension)));

            if (StiOptions.Designer.AllowSaveStandaloneReport)
                formats.Add(new StiReportSaveFormat(StiReportSaveFormatId.StandaloneReport,
                    GetFilter("StandaloneReportFiles", "*.exe", language, extension)));

            return formats;
        }

        /// <summary>
        /// Returns the file-dialog filter of the key of the FileFilters category (formatted with the
        /// report's language and its file extension); where no language holds it, the filter is the key
        /// and the pattern, so the dialog still gets a valid filter whose text is what the save dialog
        /// compares with the key.
        /// </summary>
        internal static string GetFilter(string key, string pattern, object language = null, string extension = null)
        {
            var filter = StiLocalization.Get("FileFilters", key, false);
            return filter != null ? string.Format(filter, language, extension, extension) : $"{key}|{pattern}";
        }

        /// <summary>
        /// Returns the filter of a file dialog that offers the formats in their order.
        /// </summary>
        public static string ConvertToFileDialogFilter(List<StiReportSaveFormat> formats)
        {
            return string.Join("|", formats.Select(format => format.Filter));
        }

        /// <summary>
        /// Returns the format the save dialog proposes first: the one the report was opened or last
        /// saved in, the encrypted template when the designer holds a password, else the designer's
        /// default format.
        /// </summary>
        public static StiReportSaveFormatId GetDefaultFormatId(StiDesignerInfo info, StiReport report, bool hasReportKey)
        {
            if (report.SaveFormat != null)
                return report.SaveFormat.Value;

            return hasReportKey ? StiReportSaveFormatId.EncryptedTemplate : info.DefaultSaveFormat;
        }

        /// <summary>
        /// Returns the format of the file that the report was just loaded from.
        /// </summary>
        public static StiReportSaveFormatId GetSaveFormatOfFreshlyLoadedReport(StiReport report, bool isEncrypted)
        {
            if (isEncrypted)
                return StiReportSaveFormatId.EncryptedTemplate;

            var path = report.ReportFile;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return StiReportSaveFormatId.XmlTemplate;

            if (StiReport.IsPackedFile(path))
                return StiReportSaveFormatId.PackedTemplate;

            return StiReport.IsJsonFile(path) ? StiReportSaveFormatId.JsonTemplate : StiReportSaveFormatId.XmlTemplate;
        }
        #endregion
    }
}
