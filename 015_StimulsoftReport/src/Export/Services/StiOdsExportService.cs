#region Using directives
using System.IO;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to the OpenDocument spreadsheet (ods): the pages laid out one
    /// under the other on the rows and columns of the edges of their components (StiExportSheet),
    /// each text a cell with its font, colors, borders and alignment, a float where it shows a
    /// number, the other components pictures anchored to their cells.
    /// </summary>
    public class StiOdsExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Ods;

        public override string DefaultExtension => "ods";

        public override string GroupCategory => "Excel";

        public override int Position => 43;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeCalcFile");

        public override string GetFilter()
        {
            return GetFileFilter("OdsFiles", "*.ods");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportOds(report, stream, settings as StiOdsExportSettings ?? new StiOdsExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as an ods spreadsheet.
        /// </summary>
        public void ExportOds(StiReport report, Stream stream, StiOdsExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var document = new StiOdfDocument(settings.ImageQuality);
                var sheet = StiExportSheet.Create(pages, StiDataExportMode.AllBands, false, false, settings.ImageResolution, i => StiExcelExportService.GetSheetName(report))[0];

                var sb = new StringBuilder("<office:spreadsheet>");
                sb.Append(document.GetTable(sheet, sheet.Name, true, 0));
                sb.Append("</office:spreadsheet>");
                document.Save(stream, "application/vnd.oasis.opendocument.spreadsheet", report, sb.ToString(), pages.Count > 0 ? pages[0] : null, null, null);
            }
            finally
            {
                FinishExport(report);
            }
        }
        #endregion
    }
}
