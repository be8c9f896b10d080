/*
 * Converts a report into an HTTP response, a caller-supplied stream or an email attachment, in one
 * of many export formats, and builds the typed settings for each format from XML. A caller first
 * gets a settings object from GetExportSettings, which sends the XML node to the parser for that
 * format family. It then passes the settings either to the page overload of ExportReport, which
 * hands them to a matching StiReportResponse method, or to SendEmail. SendEmail exports into
 * memory through the stream overload of ExportReport and mails the result using the
 * DorlaRelViewerFxOptions.Mail configuration. Both ExportReport overloads render the report first
 * if it is not yet rendered, so the report object carries that state between calls.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Web.UI;
using System.Net.Mail;
using System.Net;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.WebFx
{
    /// <summary>
    /// All members are static and the class has no fields. Calls share only the report and settings
    /// objects passed in, and each parser builds a new settings object on every call.
    /// </summary>
    internal class StiExportsClass
    {
        #region Methods
        /// <summary>
        /// Picks the base name of an emailed attachment. The alias is used when it has any
        /// non-whitespace character; otherwise the report name is used. For an alias of "   ", Trim
        /// gives length 0, so ReportName is returned.
        /// </summary>
        private static string GetReportFileName(StiReport report)
        {
            // The null test has to come first, because calling Trim on a null alias would throw.
            if (report.ReportAlias != null && report.ReportAlias.Trim().Length != 0)
                return report.ReportAlias;

            // The name is returned as is, even if it is null or empty. Concatenation then turns a
            // null name into a file name such as ".pdf".
            return report.ReportName;
        }

        /// <summary>
        /// Maps an export format to the file extension of the emailed attachment. The formats in
        /// the switch get a fixed extension, and every other format falls through to an extension
        /// derived from its enum name.
        /// </summary>
        private static string GetReportFileExtension(StiExportFormat exportFormat)
        {
            // These cases cover formats whose enum name does not reduce to the wanted extension
            // under the rule at the end of the method.
            switch (exportFormat)
            {
                case StiExportFormat.Excel:
                    return "xls";

                case StiExportFormat.Excel2007:
                    return "xlsx";

                case StiExportFormat.Ppt2007:
                    return "ppt";

                case StiExportFormat.Text:
                    return "txt";

                case StiExportFormat.Word2007:
                    return "docx";

                case StiExportFormat.Document:
                    return "mdc";
            }

            // Fallback: the enum name is lower-cased and "image" is removed. ImagePng becomes
            // "imagepng" and then "png", Pdf becomes "pdf", and Html5 stays "html5". Replace runs
            // after ToLower, so it matches the lower-case text.
            return exportFormat.ToString().ToLower().Replace("image", "");
        }

        /// <summary>
        /// Writes the report into the page's response in the format that the settings object
        /// reports. The settings must be the subclass each branch casts to, as GetExportSettings
        /// produces; otherwise the cast throws InvalidCastException. A format without a case here,
        /// such as Document, leaves the response untouched.
        /// </summary>
        public static void ExportReport(Page page, StiReport report, StiExportSettings settings, StiHtmlImageHost htmlImageHost, bool saveFileDialog, bool isPrinting)
        {
            // Rendering here means every branch below gets a rendered report. Render(false) runs
            // only when IsRendered is false, so a report that was rendered earlier is not rebuilt.
            if (!report.IsRendered)
                report.Render(false);

            // The branch comes from the settings object itself, not from a separate argument, so
            // the format travels inside the settings.
            switch (settings.GetExportFormat())
            {
                case StiExportFormat.Pdf:
                    // Printing sets silent auto-print on the caller's own settings object. The
                    // change stays on that object after the call, so reusing it later keeps the
                    // Silent mode.
                    if (isPrinting) ((StiPdfExportSettings)settings).AutoPrintMode = StiPdfAutoPrintMode.Silent;
                    // When isPrinting is true, false is passed in place of saveFileDialog. With
                    // both flags true, the PDF is therefore not sent with the save-dialog flag.
                    StiReportResponse.ResponseAsPdf(page, report, saveFileDialog && !isPrinting, (StiPdfExportSettings)settings);
                    break;

                case StiExportFormat.Xps:
                    StiReportResponse.ResponseAsXps(page, report, saveFileDialog, (StiXpsExportSettings)settings);
                    break;

                case StiExportFormat.Ppt2007:
                    // A fixed true is passed where Pdf, Xps and Html pass saveFileDialog, so the
                    // caller's flag has no effect for this format. The same holds for Mht, Rtf,
                    // Dbf, Dif, Sylk, Svg and Svgz below.
                    StiReportResponse.ResponseAsPpt(page, report, true, (StiPpt2007ExportSettings)settings);
                    break;

                case StiExportFormat.Html:
                    // Only the Html branch receives the image host, which is passed through
                    // unchanged; Html5 and Mht do not get it.
                    StiReportResponse.ResponseAsHtml(page, report, saveFileDialog, (StiHtmlExportSettings)settings, htmlImageHost);
                    break;

                case StiExportFormat.Html5:
                    StiReportResponse.ResponseAsHtml5(page, report, saveFileDialog, (StiHtmlExportSettings)settings);
                    break;

                case StiExportFormat.Mht:
                    StiReportResponse.ResponseAsMht(page, report, true, (StiHtmlExportSettings) settings);
                    break;

                case StiExportFormat.Text:
                    // Text, Word2007, Odt, the Excel variants, Ods, Csv and the raster image
                    // formats take no flag at all, so their response handling depends only on the
                    // report and the settings.
                    StiReportResponse.ResponseAsText(page, report, (StiTxtExportSettings)settings);
                    break;

                case StiExportFormat.Rtf:
                    StiReportResponse.ResponseAsRtf(page, report, true, (StiRtfExportSettings)settings);
                    break;

                case StiExportFormat.Word2007:
                    StiReportResponse.ResponseAsWord2007(page, report, (StiWord2007ExportSettings)settings);
                    break;

                case StiExportFormat.Odt:
                    StiReportResponse.ResponseAsOdt(page, report, (StiOdtExportSettings)settings);
                    break;

                case StiExportFormat.Excel:
                    StiReportResponse.ResponseAsXls(page, report, (StiExcelExportSettings)settings);
                    break;

                case StiExportFormat.ExcelXml:
                    StiReportResponse.ResponseAsXlsXml(page, report, (StiExcelExportSettings)settings);
                    break;

                case StiExportFormat.Excel2007:
                    StiReportResponse.ResponseAsExcel2007(page, report, (StiExcelExportSettings)settings);
                    break;

                case StiExportFormat.Ods:
                    StiReportResponse.ResponseAsOds(page, report, (StiOdsExportSettings)settings);
                    break;

                case StiExportFormat.Csv:
                    // Csv, Dbf, Dif and Sylk all cast to the same StiDataExportSettings type,
                    // which GetDataExportSettings returns for each of them.
                    StiReportResponse.ResponseAsCsv(page, report, (StiDataExportSettings)settings);
                    break;

                case StiExportFormat.Dbf:
                    StiReportResponse.ResponseAsDbf(page, report, true, (StiDataExportSettings)settings);
                    break;

                case StiExportFormat.Xml:
                    // Xml does not receive the settings argument, so anything parsed for Xml has
                    // no effect on this path.
                    StiReportResponse.ResponseAsXml(page, report);
                    break;

                case StiExportFormat.Dif:
                    StiReportResponse.ResponseAsDif(page, report, true, (StiDataExportSettings)settings);
                    break;

                case StiExportFormat.Sylk:
                    StiReportResponse.ResponseAsSylk(page, report, true, (StiDataExportSettings)settings);
                    break;

                case StiExportFormat.ImageBmp:
                    // The image formats share StiImageExportSettings but each has its own response
                    // method here. The stream path below sends all of them to one service instead.
                    StiReportResponse.ResponseAsBmp(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageGif:
                    StiReportResponse.ResponseAsGif(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageJpeg:
                    StiReportResponse.ResponseAsJpeg(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImagePcx:
                    StiReportResponse.ResponseAsPcx(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImagePng:
                    StiReportResponse.ResponseAsPng(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageTiff:
                    StiReportResponse.ResponseAsTiff(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageEmf:
                    // ImageEmf goes through the metafile response rather than through a method
                    // named after the format.
                    StiReportResponse.ResponseAsMetafile(page, report, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageSvg:
                    StiReportResponse.ResponseAsSvg(page, report, true, (StiImageExportSettings)settings);
                    break;

                case StiExportFormat.ImageSvgz:
                    StiReportResponse.ResponseAsSvgz(page, report, true, (StiImageExportSettings)settings);
                    break;
            }
        }

        /// <summary>
        /// Exports the report into memory and mails it as an attachment. Returns "0" on success, or
        /// an XML error document when sending fails. Blank fields of the given email settings are
        /// filled from DorlaRelViewerFxOptions.Mail, and the sender, SMTP host, port and
        /// credentials always come from there.
        /// </summary>
        public static string SendEmail(StiReport report, StiExportSettings settings, StiEmailSettings emailSettings)
        {
            // GetEmailSettings returns null when there was no settings node. This default object
            // lets the fallbacks below supply every field.
            if (emailSettings == null)
                emailSettings = new StiEmailSettings();

            // The literal text "NULL" is handled the same as null or an empty string, so any of
            // the three switches to the configured recipient.
            if (string.IsNullOrEmpty(emailSettings.Email) || emailSettings.Email == "NULL")
                emailSettings.Email = DorlaRelViewerFxOptions.Mail.AddressTo;

            if (string.IsNullOrEmpty(emailSettings.Subject))
                emailSettings.Subject = DorlaRelViewerFxOptions.Mail.Subject;

            // These assignments write into the caller's object, so the filled-in defaults remain
            // on it after the call.
            if (string.IsNullOrEmpty(emailSettings.Message))
                emailSettings.Message = DorlaRelViewerFxOptions.Mail.Body;

            // The base name is taken before exporting, and the extension comes later from the same
            // settings. For example, alias "Sales" with Excel2007 settings gives "Sales.xlsx".
            string fileName = GetReportFileName(report);
            // The whole export is held in a MemoryStream, which is handed to the attachment and is
            // not disposed in this method.
            Stream stream = new MemoryStream();
            // This calls the stream overload, so nothing is written to an HTTP response. That
            // overload also renders the report if needed.
            ExportReport(report, settings, stream);
            // Exporting leaves the stream position after the written data. Rewinding lets the
            // attachment read the content from the start instead of from the end.
            stream.Seek(0, SeekOrigin.Begin);

            // The attachment name joins the base name, a dot and the extension mapped from the
            // settings' format, e.g. "Report.pdf" for PDF settings.
            Attachment attachment = new Attachment(stream, fileName + "." + GetReportFileExtension(settings.GetExportFormat()));

            // The sender comes from configuration and the recipient from the settings. This line
            // is outside the try block, so an empty or malformed address reaches the caller as an
            // exception rather than as the XML error text.
            MailMessage mailMessage = new MailMessage(DorlaRelViewerFxOptions.Mail.AddressFrom, emailSettings.Email);
            mailMessage.Attachments.Add(attachment);
            mailMessage.Subject = emailSettings.Subject;
            // Message was already filled from Mail.Body when it was empty. This built-in text is
            // used only when the configured body is also null or empty.
            if (!string.IsNullOrEmpty(emailSettings.Message))
                mailMessage.Body = emailSettings.Message;
            else
                mailMessage.Body = string.Format("This Email contains the '{0}' report file.", fileName);

            // A new client is made on every call, using the host and port from the options.
            // Credentials are always assigned, even when the configured user name and password are
            // empty.
            var smtpClient = new SmtpClient(DorlaRelViewerFxOptions.Mail.Host, DorlaRelViewerFxOptions.Mail.Port);
            smtpClient.Credentials = new NetworkCredential(DorlaRelViewerFxOptions.Mail.UserName, DorlaRelViewerFxOptions.Mail.Password);

            // Only the Send call is guarded. Errors from rendering, exporting or building the
            // message propagate as exceptions.
            try
            {
                smtpClient.Send(mailMessage);
            }
            catch (Exception e)
            {
                // When an inner exception exists, its message is reported instead of the outer
                // one. The text is placed inside the ErrorDescription element of a fixed XML
                // envelope.
                return string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><SendEmail><ErrorCode>An error occurred while sending Email.</ErrorCode><ErrorDescription>{0}</ErrorDescription></SendEmail>", e.InnerException != null ? e.InnerException.Message : e.Message);
            }

            // "0" is the success marker that callers tell apart from the XML text returned on
            // failure.
            return "0";
        }

        /// <summary>
        /// Reads an optional recipient, subject and message from the children of the settings node.
        /// Returns null when the node is null. Otherwise it returns a new object in which only the
        /// elements present are set; SendEmail fills in the rest.
        /// </summary>
        public static StiEmailSettings GetEmailSettings(XmlNode settingsNode)
        {
            StiEmailSettings emailSettings = null;
            if (settingsNode != null)
            {
                emailSettings = new StiEmailSettings();
                // The loop visits every child node, including text and comment nodes. Their names,
                // such as "#text", match no case and are skipped. Names are compared
                // case-sensitively, so an element called "email" is ignored.
                foreach (XmlNode node in settingsNode)
                {
                    switch (node.Name)
                    {
                        case "Email":
                            // InnerText joins all the text inside the element. If an element
                            // appears twice, the later value overwrites the earlier one.
                            emailSettings.Email = node.InnerText;
                            break;

                        case "Subject":
                            emailSettings.Subject = node.InnerText;
                            break;

                        case "Message":
                            emailSettings.Message = node.InnerText;
                            break;
                    }
                }
            }

            return emailSettings;
        }

        /// <summary>
        /// Builds the typed settings object for a format by sending the node to the parser for that
        /// format family. A null node yields a settings object with the library defaults, and a
        /// format without a case yields null.
        /// </summary>
        public static StiExportSettings GetExportSettings(StiExportFormat exportFormat, XmlNode settingsNode)
        {
            switch (exportFormat)
            {
                case StiExportFormat.Pdf:
                    return GetPdfExportSettings(settingsNode);

                case StiExportFormat.Xps:
                    return GetXpsExportSettings(settingsNode);

                case StiExportFormat.Ppt2007:
                    return GetPpt2007ExportSettings(settingsNode);

                case StiExportFormat.Text:
                    return GetTextExportSettings(settingsNode);

                case StiExportFormat.Rtf:
                    return GetRtfExportSettings(settingsNode);

                case StiExportFormat.Word2007:
                    return GetWord2007ExportSettings(settingsNode);

                case StiExportFormat.Odt:
                    return GetOdtExportSettings(settingsNode);

                case StiExportFormat.Ods:
                    return GetOdsExportSettings(settingsNode);

                // The three HTML-based formats share one settings type and one parser, so fields
                // such as CompressToArchive are read for all three.
                case StiExportFormat.Html:
                case StiExportFormat.Html5:
                case StiExportFormat.Mht:
                    return GetHtmlExportSettings(settingsNode);

                case StiExportFormat.Excel:
                case StiExportFormat.ExcelXml:
                case StiExportFormat.Excel2007:
                    // This is the only parser that also receives the format.
                    return GetExcelExportSettings(settingsNode, exportFormat);

                case StiExportFormat.Xml:
                case StiExportFormat.Csv:
                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                case StiExportFormat.Dbf:
                    // Five data formats share one parser. Fields that concern only some of them,
                    // such as Separator or CodePage, are read whenever they are present.
                    return GetDataExportSettings(settingsNode);

                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                case StiExportFormat.ImagePng:
                    return GetImageExportSettings(settingsNode);
            }

            // A null result, e.g. for Document, cannot go to either ExportReport overload, because
            // both call GetExportFormat on the settings first.
            return null;
        }

        /// <summary>
        /// Accepts either a numeric code page or an encoding name. A value starting with a digit,
        /// such as "437", goes through Convert.ToInt32 to the integer overload; any other value,
        /// such as "utf-8", is looked up by name. The value must not be empty, because its first
        /// character is read. A value that starts with a digit but is not a whole number, such as
        /// "8bit", throws FormatException.
        /// </summary>
        private static Encoding GetEncoding(string value)
        {
            if (Char.IsDigit(value[0]))
                return Encoding.GetEncoding(Convert.ToInt32(value));
            else
                return Encoding.GetEncoding(value);
        }

        /// <summary>
        /// Starts from the library's default PDF settings and overwrites each property whose
        /// element appears among the node's children. Element order does not matter, except that a
        /// repeated element keeps its last value. Booleans go through Convert.ToBoolean, which
        /// accepts "true" or "false" in any letter case and throws FormatException for other text
        /// such as "1" or "yes".
        /// </summary>
        private static StiPdfExportSettings GetPdfExportSettings(XmlNode settingsNode)
        {
            var pdfExportSettings = new StiPdfExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            // The range text is passed to StiPagesRange unchanged, and its syntax
                            // is interpreted there.
                            pdfExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ImageQuality":
                            // The converter's double is narrowed to float, so digits beyond float
                            // precision are lost.
                            pdfExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageResolution":
                            pdfExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "EmbeddedFonts":
                            pdfExportSettings.EmbeddedFonts = Convert.ToBoolean(value);
                            break;

                        case "StandardPdfFonts":
                            pdfExportSettings.StandardPdfFonts = Convert.ToBoolean(value);
                            break;

                        case "Compressed":
                            pdfExportSettings.Compressed = Convert.ToBoolean(value);
                            break;

                        case "ExportRtfTextAsImage":
                            pdfExportSettings.ExportRtfTextAsImage = Convert.ToBoolean(value);
                            break;

                        case "PasswordInputUser":
                            // An empty element sets an empty string here. A missing element keeps
                            // the default instead.
                            pdfExportSettings.PasswordInputUser = value;
                            break;

                        case "PasswordInputOwner":
                            pdfExportSettings.PasswordInputOwner = value;
                            break;

                        case "UserAccessPrivileges":
                            // Enum.Parse is case-sensitive here and throws ArgumentException for
                            // an unknown name. It also accepts a numeric string, and it combines
                            // comma-separated names with a bitwise OR.
                            pdfExportSettings.UserAccessPrivileges = (StiUserAccessPrivileges)Enum.Parse(typeof(StiUserAccessPrivileges), value);
                            break;

                        case "KeyLength":
                            pdfExportSettings.KeyLength = (StiPdfEncryptionKeyLength)Enum.Parse(typeof(StiPdfEncryptionKeyLength), value);
                            break;

                        case "UseUnicode":
                            pdfExportSettings.UseUnicode = Convert.ToBoolean(value);
                            break;

                        case "UseDigitalSignature":
                            pdfExportSettings.UseDigitalSignature = Convert.ToBoolean(value);
                            break;

                        case "GetCertificateFromCryptoUI":
                            pdfExportSettings.GetCertificateFromCryptoUI = Convert.ToBoolean(value);
                            break;

                        case "SubjectNameString":
                            pdfExportSettings.SubjectNameString = value;
                            break;

                        case "UseLocalMachineCertificates":
                            pdfExportSettings.UseLocalMachineCertificates = Convert.ToBoolean(value);
                            break;

                        case "CreatorString":
                            pdfExportSettings.CreatorString = value;
                            break;

                        case "KeywordsString":
                            pdfExportSettings.KeywordsString = value;
                            break;

                        case "ImageCompressionMethod":
                            pdfExportSettings.ImageCompressionMethod = (StiPdfImageCompressionMethod)Enum.Parse(typeof(StiPdfImageCompressionMethod), value);
                            break;

                        case "ImageFormat":
                            pdfExportSettings.ImageFormat = (StiImageFormat)Enum.Parse(typeof(StiImageFormat), value);
                            break;

                        case "DitheringType":
                            pdfExportSettings.DitheringType = (StiMonochromeDitheringType)Enum.Parse(typeof(StiMonochromeDitheringType), value);
                            break;

                        case "PdfACompliance":
                            pdfExportSettings.PdfACompliance = Convert.ToBoolean(value);
                            break;

                        case "AutoPrintMode":
                            // In the page overload of ExportReport, any value read here is
                            // overwritten with Silent whenever isPrinting is true.
                            pdfExportSettings.AutoPrintMode = (StiPdfAutoPrintMode)Enum.Parse(typeof(StiPdfAutoPrintMode), value);
                            break;

                        case "AllowEditable":
                            pdfExportSettings.AllowEditable = (StiPdfAllowEditable)Enum.Parse(typeof(StiPdfAllowEditable), value);
                            break;
                    }
                }
            }

            return pdfExportSettings;
        }

        /// <summary>
        /// Follows the same child-element pattern with a smaller set of fields. Elements meant for
        /// other formats, such as EmbeddedFonts, match no case and are ignored.
        /// </summary>
        private static StiXpsExportSettings GetXpsExportSettings(XmlNode settingsNode)
        {
            var xpsExportSettings = new StiXpsExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            xpsExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ImageResolution":
                            xpsExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageQuality":
                            xpsExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ExportRtfTextAsImage":
                            xpsExportSettings.ExportRtfTextAsImage = Convert.ToBoolean(value);
                            break;
                    }
                }
            }

            return xpsExportSettings;
        }

        /// <summary>
        /// Reads only the page range and the two image fields. Any other element, including ones
        /// valid for PDF or Word, leaves the defaults in place.
        /// </summary>
        private static StiPpt2007ExportSettings GetPpt2007ExportSettings(XmlNode settingsNode)
        {
            var pptExportSettings = new StiPpt2007ExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            pptExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ImageResolution":
                            pptExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageQuality":
                            pptExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;
                    }
                }
            }

            return pptExportSettings;
        }



        /// <summary>
        /// The parser shared by Html, Html5 and Mht. It follows the same pattern, and adds an
        /// encoding lookup and a name-to-object mapping for the image format.
        /// </summary>
        private static StiHtmlExportSettings GetHtmlExportSettings(XmlNode settingsNode)
        {
            var htmlExportSettings = new StiHtmlExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            htmlExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "HtmlType":
                            htmlExportSettings.HtmlType = (StiHtmlType)Enum.Parse(typeof(StiHtmlType), value);
                            break;

                        case "ImageQuality":
                            htmlExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageResolution":
                            htmlExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "Encoding":
                            // Goes through GetEncoding, so both code page numbers and encoding
                            // names are accepted.
                            htmlExportSettings.Encoding = GetEncoding(value);
                            break;

                        case "Zoom":
                            // Zoom keeps full double precision, unlike the image quality and
                            // resolution fields, which are narrowed to float.
                            htmlExportSettings.Zoom = Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ExportMode":
                            htmlExportSettings.ExportMode = (StiHtmlExportMode)Enum.Parse(typeof(StiHtmlExportMode), value);
                            break;

                        case "ExportQuality":
                            htmlExportSettings.ExportQuality = (StiHtmlExportQuality)Enum.Parse(typeof(StiHtmlExportQuality), value);
                            break;

                        case "AddPageBreaks":
                            htmlExportSettings.AddPageBreaks = Convert.ToBoolean(value);
                            break;

                        case "BookmarksTreeWidth":
                            // Convert.ToInt32 needs a whole number, so "200.5" throws
                            // FormatException.
                            htmlExportSettings.BookmarksTreeWidth = Convert.ToInt32(value);
                            break;

                        case "ExportBookmarksMode":
                            htmlExportSettings.ExportBookmarksMode = (StiHtmlExportBookmarksMode)Enum.Parse(typeof(StiHtmlExportBookmarksMode), value);
                            break;

                        case "UseStylesTable":
                            htmlExportSettings.UseStylesTable = Convert.ToBoolean(value);
                            break;

                        case "RemoveEmptySpaceAtBottom":
                            htmlExportSettings.RemoveEmptySpaceAtBottom = Convert.ToBoolean(value);
                            break;

                        case "PageHorAlignment":
                            // The alignment enum lives in Stimulsoft.Base.Drawing, so it is
                            // written with its full namespace.
                            htmlExportSettings.PageHorAlignment = (Stimulsoft.Base.Drawing.StiHorAlignment)Enum.Parse(typeof(Stimulsoft.Base.Drawing.StiHorAlignment), value);
                            break;

                        case "CompressToArchive":
                            htmlExportSettings.CompressToArchive = Convert.ToBoolean(value);
                            break;

                        case "UseEmbeddedImages":
                            htmlExportSettings.UseEmbeddedImages = Convert.ToBoolean(value);
                            break;

                        case "ContinuousPages":
                            htmlExportSettings.ContinuousPages = Convert.ToBoolean(value);
                            break;

                        case "ImageFormat":
                            // Maps a format name to a System.Drawing ImageFormat instance. Only
                            // these six exact, case-sensitive names are recognized; any other
                            // value, such as "png" or "Wmf", leaves the default without an error.
                            // The PDF and image parsers read their ImageFormat element as the
                            // StiImageFormat enum instead.
                            switch (value)
                            {
                                case "Bmp":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                                    break;

                                case "Emf":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Emf;
                                    break;

                                case "Gif":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
                                    break;

                                case "Jpeg":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                                    break;

                                case "Png":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Png;
                                    break;

                                case "Tiff":
                                    htmlExportSettings.ImageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                                    break;
                            }
                            // This break ends the outer ImageFormat case, while the inner switch
                            // has its own breaks.
                            break;
                    }
                }
            }

            return htmlExportSettings;
        }

        /// <summary>
        /// Text settings parser. Besides the shared page range it reads encoding, border and
        /// spacing flags, the two zoom factors and escape-code options.
        /// </summary>
        private static StiTxtExportSettings GetTextExportSettings(XmlNode settingsNode)
        {
            var textExportSettings = new StiTxtExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            textExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "Encoding":
                            // Same GetEncoding rules as HTML: a leading digit selects a code page
                            // number, otherwise the value is treated as a name.
                            textExportSettings.Encoding = GetEncoding(value);
                            break;

                        case "DrawBorder":
                            textExportSettings.DrawBorder = Convert.ToBoolean(value);
                            break;

                        case "BorderType":
                            textExportSettings.BorderType = (StiTxtBorderType)Enum.Parse(typeof(StiTxtBorderType), value);
                            break;

                        case "KillSpaceLines":
                            textExportSettings.KillSpaceLines = Convert.ToBoolean(value);
                            break;

                        case "KillSpaceGraphLines":
                            textExportSettings.KillSpaceGraphLines = Convert.ToBoolean(value);
                            break;

                        case "PutFeedPageCode":
                            textExportSettings.PutFeedPageCode = Convert.ToBoolean(value);
                            break;

                        case "CutLongLines":
                            textExportSettings.CutLongLines = Convert.ToBoolean(value);
                            break;

                        case "ZoomX":
                            // ZoomX and ZoomY are read independently, so giving only one leaves
                            // the other at its default.
                            textExportSettings.ZoomX = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ZoomY":
                            textExportSettings.ZoomY = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "UseEscapeCodes":
                            textExportSettings.UseEscapeCodes = Convert.ToBoolean(value);
                            break;

                        case "EscapeCodesCollectionName":
                            // The collection name is stored exactly as given. Whether it matches a
                            // known collection is not checked here.
                            textExportSettings.EscapeCodesCollectionName = value;
                            break;
                    }
                }
            }

            return textExportSettings;
        }

        /// <summary>
        /// RTF settings parser, following the same pattern with a code page, an export mode and
        /// image options.
        /// </summary>
        private static StiRtfExportSettings GetRtfExportSettings(XmlNode settingsNode)
        {
            var rtfExportSettings = new StiRtfExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            rtfExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "CodePage":
                            // CodePage here is a plain integer, while the data parser reads its
                            // CodePage element as an StiDbfCodePages enum name. The same element
                            // name therefore expects different text depending on the format.
                            rtfExportSettings.CodePage = Convert.ToInt32(value);
                            break;

                        case "ExportMode":
                            rtfExportSettings.ExportMode = (StiRtfExportMode)Enum.Parse(typeof(StiRtfExportMode), value);
                            break;

                        case "UsePageHeadersAndFooters":
                            rtfExportSettings.UsePageHeadersAndFooters = Convert.ToBoolean(value);
                            break;

                        case "ImageResolution":
                            rtfExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageQuality":
                            rtfExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "RemoveEmptySpaceAtBottom":
                            rtfExportSettings.RemoveEmptySpaceAtBottom = Convert.ToBoolean(value);
                            break;

                        case "StoreImagesAsPng":
                            rtfExportSettings.StoreImagesAsPng = Convert.ToBoolean(value);
                            break;
                    }
                }
            }

            return rtfExportSettings;
        }

        /// <summary>
        /// Word 2007 settings parser. The document metadata strings and the restrict-editing enum
        /// are read along with the usual page and image fields.
        /// </summary>
        private static StiWord2007ExportSettings GetWord2007ExportSettings(XmlNode settingsNode)
        {
            var wordExportSettings = new StiWord2007ExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            wordExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "UsePageHeadersAndFooters":
                            wordExportSettings.UsePageHeadersAndFooters = Convert.ToBoolean(value);
                            break;

                        case "ImageQuality":
                            wordExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageResolution":
                            wordExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "RemoveEmptySpaceAtBottom":
                            wordExportSettings.RemoveEmptySpaceAtBottom = Convert.ToBoolean(value);
                            break;

                        case "CompanyString":
                            wordExportSettings.CompanyString = value;
                            break;

                        case "LastModifiedString":
                            // The text is stored as given and is not parsed as a date here.
                            wordExportSettings.LastModifiedString = value;
                            break;

                        case "RestrictEditing":
                            wordExportSettings.RestrictEditing = (StiWord2007RestrictEditing)Enum.Parse(typeof(StiWord2007RestrictEditing), value);
                            break;
                    }
                }
            }

            return wordExportSettings;
        }

        /// <summary>
        /// ODT settings parser. It reads the same layout and image fields as the Word parser,
        /// without the metadata or editing options.
        /// </summary>
        private static StiOdtExportSettings GetOdtExportSettings(XmlNode settingsNode)
        {
            var odtExportSettings = new StiOdtExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            odtExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "UsePageHeadersAndFooters":
                            odtExportSettings.UsePageHeadersAndFooters = Convert.ToBoolean(value);
                            break;

                        case "ImageResolution":
                            odtExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageQuality":
                            odtExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "RemoveEmptySpaceAtBottom":
                            odtExportSettings.RemoveEmptySpaceAtBottom = Convert.ToBoolean(value);
                            break;
                    }
                }
            }

            return odtExportSettings;
        }

        /// <summary>
        /// Builds the settings shared by Excel, ExcelXml and Excel2007. ExcelType is set only when
        /// an ExcelType element is present; otherwise the default stays.
        /// </summary>
        private static StiExcelExportSettings GetExcelExportSettings(XmlNode settingsNode, StiExportFormat exportFormat)
        {
            var excelExportSettings = new StiExcelExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            excelExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ExcelType":
                            excelExportSettings.ExcelType = (StiExcelType)Enum.Parse(typeof(StiExcelType), value);
                            break;

                        case "UseOnePageHeaderAndFooter":
                            excelExportSettings.UseOnePageHeaderAndFooter = Convert.ToBoolean(value);
                            break;

                        case "ExportDataOnly":
                            excelExportSettings.ExportDataOnly = Convert.ToBoolean(value);
                            break;

                        case "ExportPageBreaks":
                            excelExportSettings.ExportPageBreaks = Convert.ToBoolean(value);
                            break;

                        case "ExportObjectFormatting":
                            excelExportSettings.ExportObjectFormatting = Convert.ToBoolean(value);
                            break;

                        case "ExportEachPageToSheet":
                            excelExportSettings.ExportEachPageToSheet = Convert.ToBoolean(value);
                            break;

                        case "ImageQuality":
                            excelExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageResolution":
                            excelExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "CompanyString":
                            excelExportSettings.CompanyString = value;
                            break;

                        case "LastModifiedString":
                            excelExportSettings.LastModifiedString = value;
                            break;
                    }
                }
            }

            return excelExportSettings;
        }

        /// <summary>
        /// ODS settings parser. Only the page range and the two image fields are recognized.
        /// </summary>
        private static StiOdsExportSettings GetOdsExportSettings(XmlNode settingsNode)
        {
            var odsExportSettings = new StiOdsExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            odsExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ImageResolution":
                            odsExportSettings.ImageResolution = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageQuality":
                            odsExportSettings.ImageQuality = (float)Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;
                    }
                }
            }

            return odsExportSettings;
        }

        /// <summary>
        /// Builds the settings for the five data formats. Each element is optional, and the
        /// Encoding and CodePage elements use different parsing rules.
        /// </summary>
        private static StiDataExportSettings GetDataExportSettings(XmlNode settingsNode)
        {
            var dataExportSettings = new StiDataExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            dataExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "DataType":
                            dataExportSettings.DataType = (StiDataType)Enum.Parse(typeof(StiDataType), value);
                            break;

                        case "DataExportMode":
                            dataExportSettings.DataExportMode = (StiDataExportMode)Enum.Parse(typeof(StiDataExportMode), value);
                            break;

                        case "Encoding":
                            dataExportSettings.Encoding = GetEncoding(value);
                            break;

                        case "ExportDataOnly":
                            dataExportSettings.ExportDataOnly = Convert.ToBoolean(value);
                            break;

                        case "CodePage":
                            // The code page here must be an StiDbfCodePages name or a number
                            // accepted by Enum.Parse, not an encoding name.
                            dataExportSettings.CodePage = (StiDbfCodePages)Enum.Parse(typeof(StiDbfCodePages), value);
                            break;

                        case "Separator":
                            // The separator is stored exactly as the element's inner text, without
                            // trimming.
                            dataExportSettings.Separator = value;
                            break;

                        case "SkipColumnHeaders":
                            dataExportSettings.SkipColumnHeaders = Convert.ToBoolean(value);
                            break;

                        case "UseDefaultSystemEncoding":
                            dataExportSettings.UseDefaultSystemEncoding = Convert.ToBoolean(value);
                            break;
                    }
                }
            }

            return dataExportSettings;
        }

        /// <summary>
        /// Builds settings for all nine image formats. Only the enum and numeric fields listed are
        /// read.
        /// </summary>
        private static StiImageExportSettings GetImageExportSettings(XmlNode settingsNode)
        {
            var imageExportSettings = new StiImageExportSettings();
            if (settingsNode != null)
            {
                foreach (XmlNode node in settingsNode)
                {
                    string value = node.InnerText;

                    switch (node.Name)
                    {
                        case "PagesRange":
                            imageExportSettings.PageRange = new StiPagesRange(value);
                            break;

                        case "ImageType":
                            imageExportSettings.ImageType = (StiImageType)Enum.Parse(typeof(StiImageType), value);
                            break;

                        case "ImageZoom":
                            imageExportSettings.ImageZoom = Stimulsoft.Base.StiObjectConverter.ConvertToDouble(value);
                            break;

                        case "ImageResolution":
                            // Unlike the other parsers, ImageResolution is an integer here, so a
                            // fractional value such as "96.5" throws FormatException.
                            imageExportSettings.ImageResolution = Convert.ToInt32(value);
                            break;

                        case "CutEdges":
                            imageExportSettings.CutEdges = Convert.ToBoolean(value);
                            break;

                        case "ImageFormat":
                            // ImageFormat is the StiImageFormat enum here, parsed by name, unlike
                            // the HTML parser's mapping to System.Drawing objects.
                            imageExportSettings.ImageFormat = (StiImageFormat)Enum.Parse(typeof(StiImageFormat), value);
                            break;

                        case "MultipleFiles":
                            imageExportSettings.MultipleFiles = Convert.ToBoolean(value);
                            break;

                        case "DitheringType":
                            imageExportSettings.DitheringType = (StiMonochromeDitheringType)Enum.Parse(typeof(StiMonochromeDitheringType), value);
                            break;

                        case "TiffCompressionScheme":
                            imageExportSettings.TiffCompressionScheme = (StiTiffCompressionScheme)Enum.Parse(typeof(StiTiffCompressionScheme), value);
                            break;
                    }
                }
            }

            return imageExportSettings;
        }

        /// <summary>
        /// Writes the report into a caller-supplied stream in the format its settings report;
        /// SendEmail uses this overload. It renders the report first if needed. It neither rewinds
        /// nor closes the stream, so callers that read the result back must reset the position
        /// themselves. The casts carry the same matching-type requirement as the page overload, and
        /// a format without a case writes nothing.
        /// </summary>
        public static void ExportReport(StiReport report, StiExportSettings settings, Stream stream)
        {
            if (!report.IsRendered) report.Render(false);

            switch (settings.GetExportFormat())
            {
                case StiExportFormat.Pdf:
                    ExportAsPdf(report, (StiPdfExportSettings)settings, stream);
                    break;

                case StiExportFormat.Xps:
                    ExportAsXps(report, (StiXpsExportSettings)settings, stream);
                    break;

                case StiExportFormat.Ppt2007:
                    ExportAsPpt2007(report, (StiPpt2007ExportSettings)settings, stream);
                    break;

                case StiExportFormat.Text:
                    ExportAsText(report, (StiTxtExportSettings)settings, stream);
                    break;

                case StiExportFormat.Rtf:
                    ExportAsRtf(report, (StiRtfExportSettings)settings, stream);
                    break;

                case StiExportFormat.Word2007:
                    ExportAsWord2007(report, (StiWord2007ExportSettings)settings, stream);
                    break;

                case StiExportFormat.Odt:
                    ExportAsOdt(report, (StiOdtExportSettings)settings, stream);
                    break;

                case StiExportFormat.Ods:
                    ExportAsOds(report, (StiOdsExportSettings)settings, stream);
                    break;

                case StiExportFormat.Html:
                    ExportAsHtml(report, (StiHtmlExportSettings)settings, stream);
                    break;

                case StiExportFormat.Html5:
                    ExportAsHtml5(report, (StiHtmlExportSettings)settings, stream);
                    break;

                case StiExportFormat.Mht:
                    ExportAsMht(report, (StiHtmlExportSettings)settings, stream);
                    break;

                case StiExportFormat.Excel:
                    ExportAsExcel(report, (StiExcelExportSettings)settings, stream);
                    break;

                case StiExportFormat.ExcelXml:
                    ExportAsExcelXml(report, (StiExcelExportSettings)settings, stream);
                    break;

                case StiExportFormat.Excel2007:
                    ExportAsExcel2007(report, (StiExcelExportSettings)settings, stream);
                    break;

                // The five data formats go to one service that receives only the report, stream
                // and settings. The settings object therefore has to carry the concrete format.
                case StiExportFormat.Xml:
                case StiExportFormat.Csv:
                case StiExportFormat.Dif:
                case StiExportFormat.Sylk:
                case StiExportFormat.Dbf:
                    ExportAsData(report, (StiDataExportSettings)settings, stream);
                    break;

                // All image formats share one service, so the settings object likewise decides
                // which image type is produced.
                case StiExportFormat.ImageBmp:
                case StiExportFormat.ImageGif:
                case StiExportFormat.ImageJpeg:
                case StiExportFormat.ImageTiff:
                case StiExportFormat.ImagePcx:
                case StiExportFormat.ImageEmf:
                case StiExportFormat.ImageSvg:
                case StiExportFormat.ImageSvgz:
                case StiExportFormat.ImagePng:
                    ExportAsImage(report, (StiImageExportSettings)settings, stream);
                    break;
            }
        }

        /// <summary>
        /// Each helper creates a new service instance on every call and passes the report, stream
        /// and settings straight through. No service is kept between calls.
        /// </summary>
        private static void ExportAsPdf(StiReport report, StiPdfExportSettings settings, Stream stream)
        {
            var service = new StiPdfExportService();
            service.ExportPdf(report, stream, settings);
        }

        private static void ExportAsXps(StiReport report, StiXpsExportSettings settings, Stream stream)
        {
            var service = new StiXpsExportService();
            service.ExportXps(report, stream, settings);
        }

        private static void ExportAsPpt2007(StiReport report, StiPpt2007ExportSettings settings, Stream stream)
        {
            var service = new StiPpt2007ExportService();
            service.ExportPowerPoint(report, stream, settings);
        }


        private static void ExportAsHtml(StiReport report, StiHtmlExportSettings settings, Stream stream)
        {
            var service = new StiHtmlExportService();
            service.ExportHtml(report, stream, settings);
        }

        /// <summary>
        /// Html5 uses its own service class but the same settings type, and the same ExportHtml
        /// method name as Html.
        /// </summary>
        private static void ExportAsHtml5(StiReport report, StiHtmlExportSettings settings, Stream stream)
        {
            var service = new StiHtml5ExportService();
            service.ExportHtml(report, stream, settings);
        }

        /// <summary>
        /// Mht reuses the HTML settings type with a dedicated MHT service.
        /// </summary>
        private static void ExportAsMht(StiReport report, StiHtmlExportSettings settings, Stream stream)
        {
            var service = new StiMhtExportService();
            service.ExportMht(report, stream, settings);
        }

        private static void ExportAsText(StiReport report, StiTxtExportSettings settings, Stream stream)
        {
            var service = new StiTxtExportService();
            service.ExportTxt(report, stream, settings);
        }

        private static void ExportAsRtf(StiReport report, StiRtfExportSettings settings, Stream stream)
        {
            var service = new StiRtfExportService();
            service.ExportRtf(report, stream, settings);
        }

        private static void ExportAsWord2007(StiReport report, StiWord2007ExportSettings settings, Stream stream)
        {
            var service = new StiWord2007ExportService();
            service.ExportWord(report, stream, settings);
        }

        private static void ExportAsOdt(StiReport report, StiOdtExportSettings settings, Stream stream)
        {
            var service = new StiOdtExportService();
            service.ExportOdt(report, stream, settings);
        }

        private static void ExportAsOds(StiReport report, StiOdsExportSettings settings, Stream stream)
        {
            var service = new StiOdsExportService();
            service.ExportOds(report, stream, settings);
        }

        private static void ExportAsExcel(StiReport report, StiExcelExportSettings settings, Stream stream)
        {
            var service = new StiExcelExportService();
            service.ExportExcel(report, stream, settings);
        }

        /// <summary>
        /// The three Excel services take the same settings type, so picking the service class here
        /// is what separates the outputs.
        /// </summary>
        private static void ExportAsExcelXml(StiReport report, StiExcelExportSettings settings, Stream stream)
        {
            var service = new StiExcelXmlExportService();
            service.ExportExcel(report, stream, settings);
        }

        private static void ExportAsExcel2007(StiReport report, StiExcelExportSettings settings, Stream stream)
        {
            var service = new StiExcel2007ExportService();
            service.ExportExcel(report, stream, settings);
        }

        /// <summary>
        /// One service for Xml, Csv, Dif, Sylk and Dbf, driven by the settings passed in.
        /// </summary>
        private static void ExportAsData(StiReport report, StiDataExportSettings settings, Stream stream)
        {
            var service = new StiDataExportService();
            service.ExportData(report, stream, settings);
        }

        /// <summary>
        /// One service for every image format, driven by the settings passed in.
        /// </summary>
        private static void ExportAsImage(StiReport report, StiImageExportSettings settings, Stream stream)
        {
            var service = new StiImageExportService();
            service.ExportImage(report, stream, settings);
        }
        #endregion
    }
}
