/*
 * Maps between StiFileType and StiExportFormat. The mapping is many-to-one in both directions, so
 * round trips lose detail: ImagePng becomes Image and comes back as ImageBmp. Unmatched file types
 * give StiExportFormat.None, while unmatched export formats give ReportSnapshot.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.Server.Objects
{
	public static class StiFileTypeHelper
	{
        /// <summary>
        /// Picks one export format per file type by sequential tests. The first match wins.
        /// </summary>
        public static StiExportFormat ConvertToExportFormat(StiFileType fileType)
        {
            if (fileType == StiFileType.Pdf) return StiExportFormat.Pdf;
            if (fileType == StiFileType.Xps) return StiExportFormat.Xps;
            // Office file types map to the 2007 formats: PowerPoint to Ppt2007, Word to Word2007
            // and Excel to Excel2007.
            if (fileType == StiFileType.PowerPoint) return StiExportFormat.Ppt2007;
            // Html goes to Html5, so a format that came in as Html or Mht returns as Html5 after a
            // round trip.
            if (fileType == StiFileType.Html) return StiExportFormat.Html5;
            if (fileType == StiFileType.Text) return StiExportFormat.Text;
            if (fileType == StiFileType.RichText) return StiExportFormat.Rtf;
            if (fileType == StiFileType.Word) return StiExportFormat.Word2007;
            if (fileType == StiFileType.OpenDocumentWriter) return StiExportFormat.Odt;
            if (fileType == StiFileType.Excel) return StiExportFormat.Excel2007;
            if (fileType == StiFileType.OpenDocumentCalc) return StiExportFormat.Ods;
            // Data and Csv share Csv, which converts back only to Csv, so Data is not recovered.
            if (fileType == StiFileType.Data) return StiExportFormat.Csv;
            if (fileType == StiFileType.Csv) return StiExportFormat.Csv;
            if (fileType == StiFileType.Xml) return StiExportFormat.Xml;
            // Xsd also maps to Xml, and the reverse method returns Xml for it.
            if (fileType == StiFileType.Xsd) return StiExportFormat.Xml;
            if (fileType == StiFileType.Json) return StiExportFormat.Json;
            if (fileType == StiFileType.Dbf) return StiExportFormat.Dbf;
            if (fileType == StiFileType.Dif) return StiExportFormat.Dif;
            if (fileType == StiFileType.Sylk) return StiExportFormat.Sylk;
            // Every image file type becomes ImageBmp, whatever image format produced it.
            if (fileType == StiFileType.Image) return StiExportFormat.ImageBmp;

            // ReportSnapshot, which the reverse method returns by default, is not tested here and
            // gives None.
            return StiExportFormat.None;
        }

        public static StiFileType ConvertToFileType(StiExportFormat format)
        {
            // Several export formats collapse into one file type per group. Formats listed nowhere
            // fall to the default.
            switch (format)
            {
                // Pdf
                case StiExportFormat.Pdf:
                    return StiFileType.Pdf;

                // Xps
                case StiExportFormat.Xps:
                    return StiFileType.Xps;

                // Powerpoint
                case StiExportFormat.Ppt2007:
                    return StiFileType.PowerPoint;

                // Html
                case StiExportFormat.Mht:
                case StiExportFormat.Html:
                case StiExportFormat.Html5:
                    return StiFileType.Html;

                // Text
                case StiExportFormat.Text:
                    return StiFileType.Text;

                // Rtf
                case StiExportFormat.Rtf:
                    return StiFileType.RichText;

                // Word
                case StiExportFormat.Word2007:
                    return StiFileType.Word;

                // Odt
                case StiExportFormat.Odt:
                    return StiFileType.OpenDocumentWriter;

                // Excel
                case StiExportFormat.Excel:
                // All three Excel variants become Excel, which maps back to Excel2007.
                case StiExportFormat.ExcelXml:
                case StiExportFormat.Excel2007:
                    return StiFileType.Excel;

                // Ods
                case StiExportFormat.Ods:
                    return StiFileType.OpenDocumentCalc;

                // Csv
                case StiExportFormat.Csv:
                    return StiFileType.Csv;

                // Dbf
                case StiExportFormat.Dbf:
                    return StiFileType.Dbf;

                // Xml
                case StiExportFormat.Xml:
                    return StiFileType.Xml;

                // Json
                case StiExportFormat.Json:
                    return StiFileType.Json;

                // Dif
                case StiExportFormat.Dif:
                    return StiFileType.Dif;

                // Sylk
                case StiExportFormat.Sylk:
                    return StiFileType.Sylk;

                // Image
                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImagePng:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                    // Every image format, from Gif to Svgz, becomes Image.
                    return StiFileType.Image;

                // Unlisted formats, None among them, are reported as ReportSnapshot rather than
                // failing. ConvertToExportFormat turns ReportSnapshot into None again.
                default:
                    return StiFileType.ReportSnapshot;
            }
        }
	}
}
