/*
 * Maps a requested file type and an optional export set to the export service and the export
 * settings used to produce output, as extension methods on StiFileType. For Html, Excel and Image,
 * an export set of the matching set type chooses a sub-format; otherwise a fixed default is used.
 * Settings come from the export set when it supplies them, and from per-type defaults only
 * otherwise. Unlisted file types and unlisted sub-format values end in StiNotSupportedException
 * naming the file type.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiReportExportHelper
    {
        /// <summary>
        /// Each call returns a new service instance. Example: Image with a StiImageExportSet whose
        /// ImageType is Png yields StiPngExportService, while Image with no set, or with a set of
        /// another type, yields StiBmpExportService.
        /// </summary>
        internal static StiExportService GetExportService(this StiFileType fileType, StiExportSet exportSet)
        {
            switch (fileType)
            {
                case StiFileType.Pdf: return new StiPdfExportService();
                case StiFileType.Xps: return new StiXpsExportService();
                case StiFileType.Pptx: return new StiPpt2007ExportService();
                case StiFileType.Html:
                    {
                        // The as cast gives null both for a missing set and for a set of another
                        // type, so both fall back to plain Html.
                        var htmlSet = exportSet as StiHtmlExportSet;
                        if (htmlSet == null) return new StiHtmlExportService();

                        switch (htmlSet.HtmlType)
                        {
                            case StiHtmlType.Html: return new StiHtmlExportService();
                            case StiHtmlType.Html5: return new StiHtml5ExportService();
                            case StiHtmlType.Mht: return new StiMhtExportService();
                        }
                        // An HtmlType value with no case breaks out of the outer switch and
                        // reaches the exception below.
                        break;
                    }
                case StiFileType.Text: return new StiTxtExportService();
                case StiFileType.Rtf: return new StiRtfExportService();
                case StiFileType.Docx: return new StiWord2007ExportService();
                case StiFileType.Odt: return new StiOdtExportService();
                case StiFileType.Excel:
                    {
                        var excelSet = exportSet as StiExcelExportSet;
                        // Without a matching Excel set, the default is the 2007 format, not the
                        // binary one.
                        if (excelSet == null) return new StiExcel2007ExportService();

                        switch (excelSet.ExcelType)
                        {
                            case StiExcelType.Excel2007: return new StiExcel2007ExportService();
                            case StiExcelType.ExcelBinary: return new StiExcelExportService();
                            case StiExcelType.ExcelXml: return new StiExcelXmlExportService();
                        }
                        // As with Html, an unlisted ExcelType falls through to the exception.
                        break;
                    }
                case StiFileType.Ods: return new StiOdsExportService();
                case StiFileType.Csv: return new StiCsvExportService();
                case StiFileType.Dif: return new StiDifExportService();
                case StiFileType.Dbf: return new StiDbfExportService();
                case StiFileType.Sylk: return new StiSylkExportService();
                case StiFileType.Xml: return new StiXmlExportService();
                case StiFileType.Image:
                    {
                        var imageSet = exportSet as StiImageExportSet;
                        if (imageSet == null) return new StiBmpExportService();

                        switch (imageSet.ImageType)
                        {
                            case StiImageType.Bmp: return new StiBmpExportService();
                            case StiImageType.Emf: return new StiEmfExportService();
                            case StiImageType.Gif: return new StiGifExportService();
                            case StiImageType.Jpeg: return new StiJpegExportService();
                            case StiImageType.Pcx: return new StiPcxExportService();
                            case StiImageType.Png: return new StiPngExportService();
                            case StiImageType.Svg: return new StiSvgExportService();
                            case StiImageType.Svgz: return new StiSvgzExportService();
                            case StiImageType.Tiff: return new StiTiffExportService();
                        }
                        // Unlisted ImageType values also reach the exception.
                        break;
                    }
            }
            // Example: an Excel set whose ExcelType is not listed above produces a message ending
            // in "FileType.Excel format."
            throw new StiNotSupportedException($"A report can't be exported to FileType.{fileType} format.");
        }

        /// <summary>
        /// The defaults here depend on the file type alone, and the set's sub-format is not
        /// consulted. So when a set returns no settings, Image gets Bmp settings whatever ImageType
        /// the set holds.
        /// </summary>
        internal static StiExportSettings GetExportSettings(this StiFileType fileType, StiExportSet exportSet)
        {
            // The null-conditional call lets a null set through, and a set whose GetSettings
            // returns null also falls back to the defaults.
            var result = exportSet?.GetSettings();
            if (result != null) return result;

            switch (fileType)
            {
                case StiFileType.Pdf: return new StiPdfExportSettings();
                case StiFileType.Xps: return new StiXpsExportSettings();
                case StiFileType.Pptx: return new StiPpt2007ExportSettings();
                case StiFileType.Html: return new StiHtmlExportSettings();
                case StiFileType.Text: return new StiTxtExportSettings();
                case StiFileType.Rtf: return new StiRtfExportSettings();
                case StiFileType.Docx: return new StiWord2007ExportSettings();
                case StiFileType.Odt: return new StiOdtExportSettings();
                case StiFileType.Excel: return new StiExcelExportSettings();
                case StiFileType.Ods: return new StiOdsExportSettings();
                // The five plain-data formats share one settings class and differ only in
                // DataType.
                case StiFileType.Csv: return new StiDataExportSettings { DataType = StiDataType.Csv };
                case StiFileType.Dif: return new StiDataExportSettings { DataType = StiDataType.Dif };
                case StiFileType.Dbf: return new StiDataExportSettings { DataType = StiDataType.Dbf };
                case StiFileType.Sylk: return new StiDataExportSettings { DataType = StiDataType.Sylk };
                case StiFileType.Xml: return new StiDataExportSettings { DataType = StiDataType.Xml };
                case StiFileType.Image: return new StiBmpExportSettings();
            }

            // Reached for file types without a default, even when a set was given, as long as that
            // set supplied no settings.
            throw new StiNotSupportedException($"A report can't be exported to FileType.{fileType} format.");
        }
    }
}
