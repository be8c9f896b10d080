using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using Newtonsoft.Json;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The exports of the web components' requests: the settings of the format that the request asks for, the
    /// exported report as a file, printing and sending by e-mail.
    /// </summary>
    public class StiExportsHelper
    {
        #region Methods.Settings
        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            return GetExportSettings(requestParams, null);
        }

        /// <summary>
        /// The settings of the export format of the request (the rendered document has none), with the values of the
        /// export settings that the request sends (by the names of the settings' properties).
        /// </summary>
        public static StiExportSettings GetExportSettings(StiRequestParams requestParams, StiReport report)
        {
            var settings = CreateExportSettings(requestParams.ExportFormat);
            if (settings != null && requestParams.ExportSettings != null)
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(requestParams.ExportSettings), settings);

            return settings;
        }

        /// <summary>
        /// The default settings of the formats that the viewer offers, by format name, each with the values that the
        /// application's default settings give it (by format name, then property name).
        /// </summary>
        public static Hashtable GetDefaultExportSettings(Hashtable defaultSettings)
        {
            var result = new Hashtable();
            foreach (StiExportFormat format in Enum.GetValues(typeof(StiExportFormat)))
            {
                var settings = CreateExportSettings(format);
                if (settings == null || result.ContainsKey(format.ToString())) continue;

                var values = defaultSettings?[format.ToString()];
                if (values != null)
                    JsonConvert.PopulateObject(JsonConvert.SerializeObject(values), settings);

                result[format.ToString()] = settings;
            }

            return result;
        }

        /// <summary>
        /// The export settings of dashboards come with the dashboards' export assembly, which is not loaded here: none.
        /// </summary>
        public static IStiDashboardExportSettings GetDashboardExportSettings(StiRequestParams requestParams, StiReport report)
        {
            return null;
        }

        private static StiExportSettings CreateExportSettings(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf: return new StiPdfExportSettings();
                case StiExportFormat.Xps: return new StiXpsExportSettings();
                case StiExportFormat.Ppt2007: return new StiPpt2007ExportSettings();
                case StiExportFormat.Html: return new StiHtmlExportSettings();
                case StiExportFormat.Mht: return new StiMhtExportSettings();
                case StiExportFormat.Text: return new StiTxtExportSettings();
                case StiExportFormat.Rtf: return new StiRtfExportSettings();
                case StiExportFormat.Word2007: return new StiWord2007ExportSettings();
                case StiExportFormat.Odt: return new StiOdtExportSettings();
                case StiExportFormat.Ods: return new StiOdsExportSettings();
                case StiExportFormat.Excel: return new StiExcelExportSettings { ExcelType = StiExcelType.ExcelBinary };
                case StiExportFormat.ExcelXml: return new StiExcelExportSettings { ExcelType = StiExcelType.ExcelXml };
                case StiExportFormat.Excel2007: return new StiExcelExportSettings { ExcelType = StiExcelType.Excel2007 };
                case StiExportFormat.Csv: return new StiDataExportSettings { DataType = StiDataType.Csv };
                case StiExportFormat.Dbf: return new StiDataExportSettings { DataType = StiDataType.Dbf };
                case StiExportFormat.Xml: return new StiDataExportSettings { DataType = StiDataType.Xml };
                case StiExportFormat.Dif: return new StiDataExportSettings { DataType = StiDataType.Dif };
                case StiExportFormat.Sylk: return new StiDataExportSettings { DataType = StiDataType.Sylk };
                case StiExportFormat.ImageBmp: return new StiImageExportSettings { ImageType = StiImageType.Bmp };
                case StiExportFormat.ImageGif: return new StiImageExportSettings { ImageType = StiImageType.Gif };
                case StiExportFormat.ImageJpeg: return new StiImageExportSettings { ImageType = StiImageType.Jpeg };
                case StiExportFormat.ImagePcx: return new StiImageExportSettings { ImageType = StiImageType.Pcx };
                case StiExportFormat.ImagePng: return new StiImageExportSettings { ImageType = StiImageType.Png };
                case StiExportFormat.ImageTiff: return new StiImageExportSettings { ImageType = StiImageType.Tiff };
                case StiExportFormat.ImageEmf: return new StiImageExportSettings { ImageType = StiImageType.Emf };
                case StiExportFormat.ImageSvg: return new StiImageExportSettings { ImageType = StiImageType.Svg };
                case StiExportFormat.ImageSvgz: return new StiImageExportSettings { ImageType = StiImageType.Svgz };
                default: return null;
            }
        }
        #endregion

        #region Methods.Results
        /// <summary>
        /// The report exported with the settings (their format; the rendered document .mdc without settings) as a
        /// file named after the report, which the browser saves.
        /// </summary>
        public static DorlaRelActionResult ExportReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null) return DorlaRelActionResult.EmptyReportResult();

            try
            {
                var format = settings?.GetExportFormat() ?? StiExportFormat.Document;
                var data = ExportReport(report, format, settings);
                var fileName = StiReportHelper.GetReportFileName(report) + "." + GetFileExtension(format, settings);
                return new DorlaRelActionResult(data, GetContentType(format, settings), fileName, true);
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.ErrorResult(requestParams, DorlaRelActionResult.GetErrorMessageText(e));
            }
        }

        /// <summary>
        /// The report to print: a PDF that opens the print dialog (PDF settings), else the report as an HTML page that
        /// prints itself; shown inline.
        /// </summary>
        public static DorlaRelActionResult PrintReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null) return DorlaRelActionResult.EmptyReportResult();

            if (settings is StiPdfExportSettings pdfSettings)
            {
                if (pdfSettings.AutoPrintMode == StiPdfAutoPrintMode.None) pdfSettings.AutoPrintMode = StiPdfAutoPrintMode.Dialog;
                return new DorlaRelActionResult(ExportReport(report, StiExportFormat.Pdf, pdfSettings), "application/pdf");
            }

            var html = Encoding.UTF8.GetString(ExportReport(report, StiExportFormat.Html, settings as StiHtmlExportSettings ?? new StiHtmlExportSettings()));
            html += "<script type=\"text/javascript\">window.print();</script>";
            return new DorlaRelActionResult(Encoding.UTF8.GetBytes(html), "text/html");
        }

        public static DorlaRelActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings, StiEmailOptions options)
        {
            return EmailReportResult(requestParams, report, settings, options, false);
        }

        /// <summary>
        /// Sends the exported report as the attachment of the e-mail of the options through their SMTP server; with
        /// preventDefault the application sends it itself and nothing is sent. The answer is "0", or the error.
        /// </summary>
        public static DorlaRelActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings,
            StiEmailOptions options, bool preventDefault)
        {
            if (report == null) return DorlaRelActionResult.EmptyReportResult();
            if (preventDefault) return DorlaRelActionResult.StringResult(requestParams, "0");

            try
            {
                var format = settings?.GetExportFormat() ?? StiExportFormat.Document;
                var fileName = StiReportHelper.GetReportFileName(report) + "." + GetFileExtension(format, settings);

                using (var stream = new MemoryStream(ExportReport(report, format, settings)))
                using (var message = new MailMessage(options.AddressFrom, options.AddressTo))
                {
                    message.Subject = options.Subject;
                    message.Body = string.IsNullOrEmpty(options.Body) ? fileName : options.Body;
                    message.Attachments.Add(new Attachment(stream, fileName, GetContentType(format, settings)));

                    using (var client = new SmtpClient(options.Host, options.Port))
                    {
                        if (!string.IsNullOrEmpty(options.UserName))
                            client.Credentials = new NetworkCredential(options.UserName, options.Password);
                        client.Send(message);
                    }
                }

                return DorlaRelActionResult.StringResult(requestParams, "0");
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.ErrorResult(requestParams, DorlaRelActionResult.GetErrorMessageText(e));
            }
        }

        /// <summary>
        /// Dashboards are exported by the dashboards' export assembly; without it the answer says that dashboards are not supported.
        /// </summary>
        public static DorlaRelActionResult ExportDashboardResult(StiRequestParams requestParams, StiReport report, IStiDashboardExportSettings settings)
        {
            return DorlaRelActionResult.DashboardNotSupportedResult(requestParams);
        }
        #endregion

        #region Methods.Helpers
        private static byte[] ExportReport(StiReport report, StiExportFormat format, StiExportSettings settings)
        {
            if (!report.IsRendered)
            {
                // A compiled template renders through its compiled report (Render of the template delegates to it).
                StiReportHelper.GetCompiledReport(report);
                report.Render(false);
            }

            using (var stream = new MemoryStream())
            {
                report.ExportDocument(format, stream, settings);
                return stream.ToArray();
            }
        }

        private static string GetFileExtension(StiExportFormat format, StiExportSettings settings)
        {
            switch (format)
            {
                case StiExportFormat.Document: return "mdc";
                case StiExportFormat.Ppt2007: return "pptx";
                case StiExportFormat.Html: return "html";
                case StiExportFormat.Text: return "txt";
                case StiExportFormat.Word2007: return "docx";
                case StiExportFormat.Excel: return "xls";
                case StiExportFormat.ExcelXml: return "xml";
                case StiExportFormat.Excel2007: return "xlsx";
                case StiExportFormat.Sylk: return "slk";
                case StiExportFormat.ImageJpeg: return "jpg";
                case StiExportFormat.ImageEmf: return "emf";
                default:
                    var name = format.ToString();
                    return (name.StartsWith("Image") ? name.Substring(5) : name).ToLowerInvariant();
            }
        }

        private static string GetContentType(StiExportFormat format, StiExportSettings settings)
        {
            switch (format)
            {
                case StiExportFormat.Pdf: return "application/pdf";
                case StiExportFormat.Xps: return "application/vnd.ms-xpsdocument";
                case StiExportFormat.Ppt2007: return "application/vnd.openxmlformats-officedocument.presentationml.presentation";
                case StiExportFormat.Html: return "text/html";
                case StiExportFormat.Mht: return "message/rfc822";
                case StiExportFormat.Text: return "text/plain";
                case StiExportFormat.Rtf: return "application/rtf";
                case StiExportFormat.Word2007: return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                case StiExportFormat.Odt: return "application/vnd.oasis.opendocument.text";
                case StiExportFormat.Ods: return "application/vnd.oasis.opendocument.spreadsheet";
                case StiExportFormat.Excel: return "application/vnd.ms-excel";
                case StiExportFormat.ExcelXml: return "application/xml";
                case StiExportFormat.Excel2007: return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                case StiExportFormat.Csv: return "text/csv";
                case StiExportFormat.Xml: return "application/xml";
                case StiExportFormat.ImageBmp: return "image/bmp";
                case StiExportFormat.ImageGif: return "image/gif";
                case StiExportFormat.ImageJpeg: return "image/jpeg";
                case StiExportFormat.ImagePng: return "image/png";
                case StiExportFormat.ImageTiff: return "image/tiff";
                case StiExportFormat.ImageSvg: return "image/svg+xml";
                default: return "application/octet-stream";
            }
        }
        #endregion
    }
}
