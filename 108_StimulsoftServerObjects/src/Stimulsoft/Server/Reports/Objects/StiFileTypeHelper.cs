/*
 * Maps between StiFileType and StiExportFormat values with two switch statements. The mappings are
 * not inverses: several formats collapse into one file type, and ConvertToExportFormat gives back
 * only one format per file type, so a round trip can change the format. For example, ImagePng
 * becomes Image and then ImageBmp, and Mht becomes Html and then Html5. Any value that a switch
 * does not list falls to its default: None for export formats, Unknown for file types.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiFileTypeHelper
    {

        #region Methods

        /// <summary>
        /// Each file type maps to exactly one export format; where several formats would fit, the
        /// newer or more general one is returned, such as Ppt2007, Html5, Word2007 and Excel2007.
        /// </summary>
        public static StiExportFormat ConvertToExportFormat(StiFileType fileType)
        {
            switch (fileType)
            {
                case StiFileType.Pdf:
                    return StiExportFormat.Pdf;

                case StiFileType.Xps:
                    return StiExportFormat.Xps;

                case StiFileType.PowerPoint:
                    return StiExportFormat.Ppt2007;

                case StiFileType.Html:
                    return StiExportFormat.Html5;

                case StiFileType.Text:
                    return StiExportFormat.Text;

                case StiFileType.RichText:
                    return StiExportFormat.Rtf;

                case StiFileType.Word:
                    return StiExportFormat.Word2007;

                case StiFileType.OpenDocumentWriter:
                    return StiExportFormat.Odt;

                case StiFileType.Excel:
                    return StiExportFormat.Excel2007;

                case StiFileType.OpenDocumentCalc:
                    return StiExportFormat.Ods;

                // Data and Csv both export as Csv, and Csv converts back to the Csv file type, so
                // Data does not survive a round trip.
                case StiFileType.Data:
                    return StiExportFormat.Csv;

                case StiFileType.Csv:
                    return StiExportFormat.Csv;

                case StiFileType.Xml:
                    return StiExportFormat.Xml;

                // Xsd likewise exports as Xml, which converts back to the Xml file type rather
                // than Xsd.
                case StiFileType.Xsd:
                    return StiExportFormat.Xml;

                case StiFileType.Dbf:
                    return StiExportFormat.Dbf;

                case StiFileType.Dif:
                    return StiExportFormat.Dif;

                case StiFileType.Sylk:
                    return StiExportFormat.Sylk;

                // Only ImageBmp comes out of this method for images, while ConvertToFileType
                // accepts nine image formats and collapses them all to Image.
                case StiFileType.Image:
                    return StiExportFormat.ImageBmp;

                // Any file type not listed above, including Unknown, yields None.
                // ConvertToFileType in turn sends None to Unknown through its own default.
                default:
                    return StiExportFormat.None;
            }
        }

        /// <summary>
        /// Several export formats can share one case label and so return the same file type, which
        /// is why this switch has more inputs than ConvertToExportFormat has outputs.
        /// </summary>
        public static StiFileType ConvertToFileType(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf:
                    return StiFileType.Pdf;

                case StiExportFormat.Xps:
                    return StiFileType.Xps;

                case StiExportFormat.Ppt2007:
                    return StiFileType.PowerPoint;

                // Three HTML variants collapse to Html, which ConvertToExportFormat maps to Html5.
                case StiExportFormat.Mht:
                case StiExportFormat.Html:
                case StiExportFormat.Html5:
                    return StiFileType.Html;

                case StiExportFormat.Text:
                    return StiFileType.Text;

                case StiExportFormat.Rtf:
                    return StiFileType.RichText;

                case StiExportFormat.Word2007:
                    return StiFileType.Word;

                case StiExportFormat.Odt:
                    return StiFileType.OpenDocumentWriter;

                // Excel, ExcelXml and Excel2007 all become Excel; converting back gives Excel2007.
                case StiExportFormat.Excel:
                case StiExportFormat.ExcelXml:
                case StiExportFormat.Excel2007:
                    return StiFileType.Excel;

                case StiExportFormat.Ods:
                    return StiFileType.OpenDocumentCalc;

                case StiExportFormat.Csv:
                    return StiFileType.Csv;

                case StiExportFormat.Dbf:
                    return StiFileType.Dbf;

                case StiExportFormat.Xml:
                    return StiFileType.Xml;

                case StiExportFormat.Dif:
                    return StiFileType.Dif;

                case StiExportFormat.Sylk:
                    return StiFileType.Sylk;

                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImagePng:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                    return StiFileType.Image;

                // Formats not listed here, None among them, return Unknown instead of throwing.
                default:
                    return StiFileType.Unknown;
            }
        }

        #endregion
    }
}
