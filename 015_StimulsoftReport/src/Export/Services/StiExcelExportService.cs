#region Using directives
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to Excel: the pages laid out on the rows and columns of the
    /// edges of their components (StiExportSheet), each text a cell with its font, colors, borders
    /// and alignment, a number where it shows one, the other components pictures. The settings'
    /// ExcelType chooses the file format; this service writes the binary workbook of Excel 97 to
    /// 2003 (BIFF8 in a compound file), the services of the other formats derive from it.
    /// </summary>
    public class StiExcelExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Excel;

        public override string DefaultExtension => "xls";

        public override string GroupCategory => "Excel";

        public override int Position => 40;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeExcelFile");

        public override string GetFilter()
        {
            return GetFileFilter("ExcelFiles", "*.xls");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportExcel(report, stream, settings as StiExcelExportSettings ?? CreateSettings());
        }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// Returns the settings that an export without settings takes.
        /// </summary>
        protected virtual StiExcelExportSettings CreateSettings()
        {
            return new StiExcelExportSettings();
        }

        /// <summary>
        /// Returns the file format to write: the one of the settings; a service of a single format
        /// writes its own.
        /// </summary>
        protected virtual StiExcelType GetExcelType(StiExcelExportSettings settings)
        {
            return settings.ExcelType;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream in the Excel format.
        /// </summary>
        public void ExportExcel(StiReport report, Stream stream, StiExcelExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 2, 1, 1);
                var sheets = GetSheets(report, pages, settings);
                InvokeExporting(2, 2, 1, 1);

                switch (GetExcelType(settings))
                {
                    case StiExcelType.Excel2007:
                        StiExcel2007ExportService.WriteWorkbook(report, sheets, stream, settings);
                        break;

                    case StiExcelType.ExcelXml:
                        StiExcelXmlExportService.WriteWorkbook(report, sheets, stream, settings);
                        break;

                    default:
                        StiExcelBiffWriter.Write(report, sheets, stream, settings);
                        break;
                }
            }
            finally
            {
                FinishExport(report);
            }
        }

        /// <summary>
        /// Returns the sheets of the pages as the settings lay them out.
        /// </summary>
        internal static List<StiExportSheet> GetSheets(StiReport report, List<StiPage> pages, StiExcelExportSettings settings)
        {
            return StiExportSheet.Create(pages, settings.DataExportMode, settings.ExportEachPageToSheet, settings.UseOnePageHeaderAndFooter,
                settings.ImageResolution, index => settings.ExportEachPageToSheet ? $"Page {index + 1}" : GetSheetName(report));
        }

        /// <summary>
        /// Returns the name of the report as a name of a sheet (at most 31 characters, none of
        /// those that Excel refuses).
        /// </summary>
        internal static string GetSheetName(StiReport report)
        {
            var name = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            if (string.IsNullOrWhiteSpace(name)) name = "Sheet1";
            foreach (var ch in new[] { '\\', '/', '?', '*', '[', ']', ':' })
                name = name.Replace(ch, '_');
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }
        #endregion
    }
}
