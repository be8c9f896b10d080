using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Exports the report of a Flash component's request, and sends it by e-mail.
    /// </summary>
    public class StiExportsHelper
    {
        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            switch (requestParams.ExportFormat)
            {
                case StiExportFormat.Pdf: return new StiPdfExportSettings();
                case StiExportFormat.Html: return new StiHtmlExportSettings();
                case StiExportFormat.Excel2007: return new StiExcelExportSettings { ExcelType = StiExcelType.Excel2007 };
                case StiExportFormat.Word2007: return new StiWord2007ExportSettings();
                case StiExportFormat.Csv: return new StiDataExportSettings { DataType = StiDataType.Csv };
                case StiExportFormat.Text: return new StiTxtExportSettings();
                case StiExportFormat.Rtf: return new StiRtfExportSettings();
                case StiExportFormat.ImagePng: return new StiImageExportSettings { ImageType = StiImageType.Png };
                default: return null;
            }
        }

        public static DorlaRelActionResult ExportReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null) return new DorlaRelActionResult();

            try
            {
                var format = settings?.GetExportFormat() ?? StiExportFormat.Document;
                return new DorlaRelActionResult(ExportReport(report, format, settings), GetContentType(format), GetFileName(report, format));
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.StringResult(requestParams, "ServerError:" + e.Message);
            }
        }

        public static DorlaRelActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings, StiEmailOptions options)
        {
            if (report == null) return new DorlaRelActionResult();

            try
            {
                var format = settings?.GetExportFormat() ?? StiExportFormat.Document;
                var fileName = GetFileName(report, format);

                using (var stream = new MemoryStream(ExportReport(report, format, settings)))
                using (var message = new MailMessage(options.AddressFrom, options.AddressTo))
                {
                    message.Subject = options.Subject;
                    message.Body = string.IsNullOrEmpty(options.Body) ? fileName : options.Body;
                    message.Attachments.Add(new Attachment(stream, fileName, GetContentType(format)));

                    using (var client = new SmtpClient(options.Host, options.Port))
                    {
                        if (!string.IsNullOrEmpty(options.UserName)) client.Credentials = new NetworkCredential(options.UserName, options.Password);
                        client.Send(message);
                    }
                }

                return DorlaRelActionResult.StringResult(requestParams, "0");
            }
            catch (Exception e)
            {
                return DorlaRelActionResult.StringResult(requestParams, "ServerError:" + e.Message);
            }
        }

        private static byte[] ExportReport(StiReport report, StiExportFormat format, StiExportSettings settings)
        {
            if (!report.IsRendered) report.Render(false);

            using (var stream = new MemoryStream())
            {
                if (format == StiExportFormat.Document) report.SaveDocument(stream);
                else report.ExportDocument(format, stream, settings);
                return stream.ToArray();
            }
        }

        private static string GetFileName(StiReport report, StiExportFormat format)
        {
            var name = string.IsNullOrEmpty(report.ReportName) ? "Report" : report.ReportName;
            var extension = format == StiExportFormat.Document ? "mdc" : format == StiExportFormat.Excel2007 ? "xlsx" :
                format == StiExportFormat.Word2007 ? "docx" : format == StiExportFormat.Text ? "txt" : format.ToString().Replace("Image", string.Empty).ToLowerInvariant();
            return name + "." + extension;
        }

        private static string GetContentType(StiExportFormat format)
        {
            switch (format)
            {
                case StiExportFormat.Pdf: return "application/pdf";
                case StiExportFormat.Html: return "text/html";
                case StiExportFormat.Csv: return "text/csv";
                case StiExportFormat.Text: return "text/plain";
                case StiExportFormat.ImagePng: return "image/png";
                default: return "application/octet-stream";
            }
        }
    }
}
