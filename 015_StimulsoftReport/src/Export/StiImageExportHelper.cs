#region Using directives
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Images;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The small pictures of the kinds of export, as the export settings lists show them.
    /// </summary>
    public static class StiImageExportHelper
    {
        #region Methods
        /// <summary>
        /// Returns the small picture of the export that the settings belong to.
        /// </summary>
        public static Image GetImageFromSettings(StiExportSettings settings)
        {
            return GetImage(settings.GetExportFormat());
        }

        /// <summary>
        /// Returns the small picture of the kind of export of the format.
        /// </summary>
        internal static Image GetImage(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf:
                case StiExportFormat.Xps:
                case StiExportFormat.Document:
                    return StiReportImages.Dictionary.ResourcePdf(StiImageSize.Small);

                case StiExportFormat.Rtf:
                case StiExportFormat.Text:
                    return StiReportImages.Dictionary.ResourceRtf(StiImageSize.Small);

                case StiExportFormat.Word:
                case StiExportFormat.Word2007:
                case StiExportFormat.Odt:
                case StiExportFormat.PowerPoint:
                case StiExportFormat.Ppt2007:
                    return StiReportImages.Dictionary.ResourceWord(StiImageSize.Small);

                case StiExportFormat.Excel:
                case StiExportFormat.ExcelXml:
                case StiExportFormat.ExcelBinary:
                case StiExportFormat.Excel2007:
                case StiExportFormat.Ods:
                    return StiReportImages.Dictionary.ResourceExcel(StiImageSize.Small);

                case StiExportFormat.Html:
                case StiExportFormat.HtmlTable:
                case StiExportFormat.HtmlSpan:
                case StiExportFormat.HtmlDiv:
                case StiExportFormat.Html5:
                case StiExportFormat.Html4:
                case StiExportFormat.Mht:
                    return StiReportImages.Dictionary.ResourceHtml(StiImageSize.Small);

                case StiExportFormat.Image:
                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImagePng:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                    return StiReportImages.Dictionary.ResourceImage(StiImageSize.Small);

                case StiExportFormat.Xml:
                    return StiReportImages.Dictionary.ResourceXml(StiImageSize.Small);

                case StiExportFormat.Json:
                    return StiReportImages.Dictionary.ResourceJson(StiImageSize.Small);

                case StiExportFormat.Csv:
                    return StiReportImages.Dictionary.ResourceCsv(StiImageSize.Small);

                case StiExportFormat.Dbf:
                    return StiReportImages.Dictionary.ResourceDbf(StiImageSize.Small);

                default:
                    return StiReportImages.Dictionary.ResourceData(StiImageSize.Small);
            }
        }
        #endregion
    }
}
