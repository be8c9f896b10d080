using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Sends a report exported to a format, or other data, as the response of the current request.
    /// </summary>
    public static class StiReportResponse
    {
        #region Methods.Documents
        public static void ResponseAsPdf(Page page, StiReport report, bool saveFileDialog, StiPdfExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Pdf, settings, "application/pdf", "pdf", saveFileDialog);
        }

        public static void ResponseAsXps(Page page, StiReport report, bool saveFileDialog, StiXpsExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Xps, settings, "application/vnd.ms-xpsdocument", "xps", saveFileDialog);
        }

        public static void ResponseAsPpt(Page page, StiReport report, bool saveFileDialog, StiPpt2007ExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Ppt2007, settings,
                "application/vnd.openxmlformats-officedocument.presentationml.presentation", "pptx", saveFileDialog);
        }

        /// <summary>
        /// Sends the report as HTML; its images are given by the image host (embedded in the page when null).
        /// </summary>
        public static void ResponseAsHtml(Page page, StiReport report, bool saveFileDialog, StiHtmlExportSettings settings, StiHtmlImageHost imageHost)
        {
            if (!report.IsRendered) report.Render(false);

            using (var stream = new MemoryStream())
            {
                var service = new StiHtmlExportService { ImageHost = imageHost };
                service.ExportHtml(report, stream, settings ?? new StiHtmlExportSettings());
                ResponseBuffer(page.Response, stream.ToArray(), "text/html", false, GetFileName(report, "html"), saveFileDialog);
            }
        }

        public static void ResponseAsHtml5(Page page, StiReport report, bool saveFileDialog, StiHtmlExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Html5, settings, "text/html", "html", saveFileDialog);
        }

        public static void ResponseAsMht(Page page, StiReport report, bool saveFileDialog, StiHtmlExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Mht, settings, "message/rfc822", "mht", saveFileDialog);
        }

        public static void ResponseAsText(Page page, StiReport report, StiTxtExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Text, settings, "text/plain", "txt", true);
        }

        public static void ResponseAsRtf(Page page, StiReport report, bool saveFileDialog, StiRtfExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Rtf, settings, "application/rtf", "rtf", saveFileDialog);
        }

        public static void ResponseAsWord2007(Page page, StiReport report, StiWord2007ExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Word2007, settings,
                "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "docx", true);
        }

        public static void ResponseAsOdt(Page page, StiReport report, StiOdtExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Odt, settings, "application/vnd.oasis.opendocument.text", "odt", true);
        }
        #endregion

        #region Methods.Tables
        public static void ResponseAsXls(Page page, StiReport report, StiExcelExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Excel, settings, "application/vnd.ms-excel", "xls", true);
        }

        public static void ResponseAsXlsXml(Page page, StiReport report, StiExcelExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ExcelXml, settings, "application/vnd.ms-excel", "xml", true);
        }

        public static void ResponseAsExcel2007(Page page, StiReport report, StiExcelExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Excel2007, settings,
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "xlsx", true);
        }

        public static void ResponseAsOds(Page page, StiReport report, StiOdsExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Ods, settings, "application/vnd.oasis.opendocument.spreadsheet", "ods", true);
        }
        #endregion

        #region Methods.Data
        public static void ResponseAsCsv(Page page, StiReport report, StiDataExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Csv, settings, "text/csv", "csv", true);
        }

        public static void ResponseAsDbf(Page page, StiReport report, bool saveFileDialog, StiDataExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Dbf, settings, "application/dbf", "dbf", saveFileDialog);
        }

        public static void ResponseAsXml(Page page, StiReport report)
        {
            ResponseAs(page, report, StiExportFormat.Xml, null, "application/xml", "xml", true);
        }

        public static void ResponseAsDif(Page page, StiReport report, bool saveFileDialog, StiDataExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Dif, settings, "text/plain", "dif", saveFileDialog);
        }

        public static void ResponseAsSylk(Page page, StiReport report, bool saveFileDialog, StiDataExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.Sylk, settings, "text/plain", "slk", saveFileDialog);
        }
        #endregion

        #region Methods.Images
        public static void ResponseAsBmp(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageBmp, settings, "image/bmp", "bmp", true);
        }

        public static void ResponseAsGif(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageGif, settings, "image/gif", "gif", true);
        }

        public static void ResponseAsJpeg(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageJpeg, settings, "image/jpeg", "jpg", true);
        }

        public static void ResponseAsPcx(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImagePcx, settings, "image/x-pcx", "pcx", true);
        }

        public static void ResponseAsPng(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImagePng, settings, "image/png", "png", true);
        }

        public static void ResponseAsTiff(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageTiff, settings, "image/tiff", "tiff", true);
        }

        public static void ResponseAsMetafile(Page page, StiReport report, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageEmf, settings, "image/x-emf", "emf", true);
        }

        public static void ResponseAsSvg(Page page, StiReport report, bool saveFileDialog, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageSvg, settings, "image/svg+xml", "svg", saveFileDialog);
        }

        public static void ResponseAsSvgz(Page page, StiReport report, bool saveFileDialog, StiImageExportSettings settings)
        {
            ResponseAs(page, report, StiExportFormat.ImageSvgz, settings, "application/x-gzip", "svgz", saveFileDialog);
        }
        #endregion

        #region Methods.Response
        /// <summary>
        /// Sends the data as the response of the current request; with a file name the data is sent as an attachment
        /// (showSaveFileDialog) or inline.
        /// </summary>
        public static void ResponseBuffer(byte[] buffer, string contentType, bool enableBrowserCache, string fileName, bool showSaveFileDialog)
        {
            ResponseBuffer(HttpContext.Current.Response, buffer, contentType, enableBrowserCache, fileName, showSaveFileDialog);
        }

        /// <summary>
        /// Sends the text (UTF-8) as the response of the current request.
        /// </summary>
        public static void ResponseString(string data, string contentType, bool enableBrowserCache, string fileName, bool showSaveFileDialog)
        {
            ResponseBuffer(Encoding.UTF8.GetBytes(data ?? string.Empty), contentType, enableBrowserCache, fileName, showSaveFileDialog);
        }

        /// <summary>
        /// Collects the memory that the exports leave.
        /// </summary>
        public static void CollectGarbage()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private static void ResponseAs(Page page, StiReport report, StiExportFormat format, StiExportSettings settings,
            string contentType, string extension, bool saveFileDialog)
        {
            if (!report.IsRendered) report.Render(false);

            using (var stream = new MemoryStream())
            {
                report.ExportDocument(format, stream, settings);
                ResponseBuffer(page.Response, stream.ToArray(), contentType, false, GetFileName(report, extension), saveFileDialog);
            }
        }

        private static string GetFileName(StiReport report, string extension)
        {
            var name = !string.IsNullOrWhiteSpace(report.ReportAlias) ? report.ReportAlias : report.ReportName;
            if (string.IsNullOrWhiteSpace(name)) name = "Report";

            return $"{name}.{extension}";
        }

        private static void ResponseBuffer(HttpResponse response, byte[] buffer, string contentType, bool enableBrowserCache,
            string fileName, bool showSaveFileDialog)
        {
            response.Buffer = true;
            response.ClearContent();
            response.StatusCode = 200;

            if (StiOptions.Web.ClearResponseHeaders)
                response.ClearHeaders();

            response.ContentType = contentType;
            response.ContentEncoding = Encoding.UTF8;

            if (!string.IsNullOrEmpty(fileName))
            {
                var disposition = showSaveFileDialog ? "attachment" : "inline";
                response.AddHeader("Content-Disposition",
                    $"{disposition};filename=\"{fileName}\";filename*=UTF-8''{HttpUtility.UrlEncode(fileName).Replace("+", "%20")}");
            }

            if (enableBrowserCache)
            {
                response.Cache.SetExpires(DateTime.Now.AddYears(1));
                response.Cache.SetCacheability(HttpCacheability.Public);
            }
            else
            {
                response.Cache.SetExpires(DateTime.MinValue);
                response.Cache.SetCacheability(HttpCacheability.NoCache);
            }

            response.AddHeader("Content-Length", buffer.Length.ToString());
            response.BinaryWrite(buffer);

            if (StiOptions.Web.AllowGCCollect)
                CollectGarbage();

            try
            {
                if (StiOptions.Web.AllowUseResponseFlush)
                    response.Flush();

                if (StiOptions.Web.AllowUseResponseEnd)
                {
                    response.End();
                }
                else
                {
                    response.SuppressContent = true;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
