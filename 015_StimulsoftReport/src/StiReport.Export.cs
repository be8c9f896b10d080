#region Using directives
using System;
using System.IO;
using System.Text;
using Stimulsoft.Report.Export;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Exporting the rendered report through the export services.
    /// </summary>
    public partial class StiReport
    {
        #region Methods.Export
        /// <summary>
        /// Exports the rendered report to the file in the format, with the default settings of the
        /// format; a report not rendered yet is rendered first.
        /// </summary>
        public void ExportDocument(StiExportFormat exportFormat, string file)
        {
            ExportDocument(exportFormat, file, null);
        }

        /// <summary>
        /// Exports the rendered report to the file in the format with the settings (the default
        /// settings of the format when null).
        /// </summary>
        public void ExportDocument(StiExportFormat exportFormat, string file, StiExportSettings settings)
        {
            using (var stream = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                ExportDocument(exportFormat, stream, settings);
            }
        }

        /// <summary>
        /// Exports the rendered report to the stream in the format, with the default settings of
        /// the format.
        /// </summary>
        public void ExportDocument(StiExportFormat exportFormat, Stream stream)
        {
            ExportDocument(exportFormat, stream, null);
        }

        /// <summary>
        /// Exports the rendered report to the stream in the format with the settings (the default
        /// settings of the format when null); Document saves the rendered document.
        /// </summary>
        public void ExportDocument(StiExportFormat exportFormat, Stream stream, StiExportSettings settings)
        {
            if (exportFormat == StiExportFormat.Document)
            {
                if (!IsRendered) Render(false);
                SaveDocument(stream);
                return;
            }

            GetExportService(exportFormat).ExportTo(this, stream, settings);
        }

        /// <summary>
        /// Returns the service that exports to the format.
        /// </summary>
        private static StiExportService GetExportService(StiExportFormat exportFormat)
        {
            switch (exportFormat)
            {
                case StiExportFormat.Pdf: return new StiPdfExportService();
                case StiExportFormat.Xps: return new StiXpsExportService();
                case StiExportFormat.Rtf: return new StiRtfExportService();
                case StiExportFormat.Ppt2007: return new StiPpt2007ExportService();
                case StiExportFormat.PowerPoint: return new StiPowerPointExportService();
                case StiExportFormat.Word2007: return new StiWord2007ExportService();
                case StiExportFormat.Word: return new StiWordExportService();
                case StiExportFormat.Odt: return new StiOdtExportService();
                case StiExportFormat.Ods: return new StiOdsExportService();
                case StiExportFormat.Excel: return new StiExcelExportService();
                case StiExportFormat.ExcelXml: return new StiExcelXmlExportService();
                case StiExportFormat.Excel2007: return new StiExcel2007ExportService();
                case StiExportFormat.Html: return new StiHtmlExportService();
                case StiExportFormat.Html5: return new StiHtml5ExportService();
                case StiExportFormat.Mht: return new StiMhtExportService();
                case StiExportFormat.Text: return new StiTxtExportService();
                case StiExportFormat.Csv: return new StiCsvExportService();
                case StiExportFormat.Dbf: return new StiDbfExportService();
                case StiExportFormat.Dif: return new StiDifExportService();
                case StiExportFormat.Sylk: return new StiSylkExportService();
                case StiExportFormat.Xml: return new StiXmlExportService();
                case StiExportFormat.Json: return new StiJsonExportService();
                case StiExportFormat.Data: return new StiDataExportService();
                case StiExportFormat.Image: return new StiImageExportService();
                case StiExportFormat.ImageBmp: return new StiBmpExportService();
                case StiExportFormat.ImageGif: return new StiGifExportService();
                case StiExportFormat.ImageJpeg: return new StiJpegExportService();
                case StiExportFormat.ImagePcx: return new StiPcxExportService();
                case StiExportFormat.ImagePng: return new StiPngExportService();
                case StiExportFormat.ImageTiff: return new StiTiffExportService();
                case StiExportFormat.ImageEmf: return new StiEmfExportService();
                case StiExportFormat.ImageSvg: return new StiSvgExportService();
                case StiExportFormat.ImageSvgz: return new StiSvgzExportService();

                default:
                    throw new NotSupportedException($"The export to the {exportFormat} format is not available.");
            }
        }

        /// <summary>
        /// Returns the text of the pages of the range as the text export lays it out for a
        /// dot-matrix printer; the encoding (UTF-8 when null) is the one the text is to be sent in.
        /// </summary>
        public string GetReportForDotMatrixReport(Encoding encoding, bool drawBorder, StiTxtBorderType borderType,
            bool killSpaceLines, bool killSpaceGraphLines, bool putFeedPageCode, bool cutLongLines,
            float zoomX, float zoomY, StiPagesRange pagesRange)
        {
            var settings = new StiTxtExportSettings
            {
                Encoding = encoding ?? Encoding.UTF8,
                DrawBorder = drawBorder,
                BorderType = borderType,
                KillSpaceLines = killSpaceLines,
                KillSpaceGraphLines = killSpaceGraphLines,
                PutFeedPageCode = putFeedPageCode,
                CutLongLines = cutLongLines,
                ZoomX = zoomX,
                ZoomY = zoomY,
                PageRange = pagesRange ?? StiPagesRange.All
            };
            return new StiTxtExportService().GetText(this, settings);
        }
        #endregion
    }
}
