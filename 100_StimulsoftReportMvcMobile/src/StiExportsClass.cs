/*
 * Turns a finished StiReport into a file in one of many export formats, or sends that file by
 * email. Settings arrive either as an XML node, which ToHashtable turns into a possibly nested
 * Hashtable, or as such a Hashtable directly. All ExportReport overloads end in one dispatcher
 * that picks a per-format ExportAs method from the StiExportFormat value. Each per-format method
 * reads its values through GetSettingsValue, which turns the stored strings into typed objects,
 * and then runs the matching export service. If the caller supplies a stream, output is written
 * there and null is returned; if the stream is null, output goes into a new MemoryStream that is
 * returned inside a StiFileResult named after the report.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using System.Web.Mvc;
using System.Net.Mail;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Web;



namespace Stimulsoft.Report.MvcMobile
{
	/// <summary>
	/// Contains methods for export to different formats.
	/// </summary>
    internal class StiExportsClass
    {
        #region Methods
        /// <summary>
        /// Walks the direct children of the settings node and stores each under its element name. A
        /// child with no children, or whose first child is text, becomes a string. Any other child
        /// becomes a nested Hashtable built by recursion. For example,
        /// &lt;PagesRange&gt;All&lt;/PagesRange&gt; gives the string "All", while
        /// &lt;DocumentSecurity&gt;&lt;UserPassword&gt;x&lt;/UserPassword&gt;&lt;/DocumentSecurity&gt;
        /// gives a Hashtable holding "UserPassword" mapped to "x". If two children share a name,
        /// the later one overwrites the earlier.
        /// </summary>
        private static Hashtable ToHashtable(XmlNode settings)
        {
            Hashtable settingsObject = new Hashtable();

            // A null node yields an empty table, so GetSettingsValue will later find no keys in
            // it.
            if (settings == null) return settingsObject;

            foreach (XmlNode setting in settings)
            {
                // An empty element has no FirstChild, so it is stored as the empty string from
                // InnerText rather than as an empty table.
                if ((setting.FirstChild == null) || (setting.FirstChild.NodeType == XmlNodeType.Text))
                {
                    settingsObject[setting.Name] = setting.InnerText;
                }
                else
                {
                    // The nested tables built here are what the DocumentSecurity and
                    // DigitalSignature lookups in ExportAsPdf cast to Hashtable.
                    settingsObject[setting.Name] = ToHashtable(setting);
                }
            }

            return settingsObject;
        }


        /// <summary>
        /// Uses ReportAlias when it has at least one non-whitespace character; otherwise it falls
        /// back to ReportName. The alias is returned untrimmed, because the Trim only serves the
        /// emptiness test. The result carries no extension: each export method appends its own, and
        /// EmailReport uses it as is.
        /// </summary>
        private static string GetReportFileName(StiReport report)
        {
            return ((report.ReportAlias != null) && (report.ReportAlias.Trim().Length > 0)) ? report.ReportAlias : report.ReportName;
        }

        /// <summary>
        /// Writes the export into the caller's stream after converting the XML settings. Whatever
        /// result the dispatcher returns is dropped.
        /// </summary>
        public static void ExportReport(StiReport report, StiExportFormat exportFormat, XmlNode settings, Stream stream)
        {
            Hashtable settingsObject = ToHashtable(settings);

            ExportReport(report, exportFormat, settingsObject, stream);
        }

        /// <summary>
        /// Passes saveFileDialog as false. That flag only affects the StiFileResult built when the
        /// stream is null, so it has no effect on output written to a supplied stream.
        /// </summary>
        public static void ExportReport(StiReport report, StiExportFormat exportFormat, Hashtable settingsObject, Stream stream)
        {
            ExportReport(report, exportFormat, settingsObject, stream, false);
        }

        /// <summary>
        /// Converts the XML settings, then returns the export as a downloadable result built over a
        /// new in-memory stream.
        /// </summary>
        public static FileResult ExportReport(StiReport report, StiExportFormat exportFormat, XmlNode settings, bool saveFileDialog)
        {
            Hashtable settingsObject = ToHashtable(settings);

            return ExportReport(report, exportFormat, settingsObject, saveFileDialog);
        }

        /// <summary>
        /// Passes a null stream, so the per-format method creates a MemoryStream and wraps it in a
        /// StiFileResult instead of returning null.
        /// </summary>
        public static FileResult ExportReport(StiReport report, StiExportFormat exportFormat, Hashtable settingsObject, bool saveFileDialog)
        {
            return ExportReport(report, exportFormat, settingsObject, null, saveFileDialog);
        }

        public static FileResult ExportReport(StiReport report, StiExportFormat exportFormat, Hashtable settingsObject)
        {
            // The dialog flag is the inverse of the OpenAfterExport setting. For example, the
            // string "true" gives saveFileDialog false. The setting must be present as
            // "OpenAfterExport" or "openAfterExport", and its text must parse as a Boolean.
            return ExportReport(report, exportFormat, settingsObject, null, !((bool)GetSettingsValue(settingsObject, "OpenAfterExport")));
        }

        /// <summary>
        /// Central dispatcher. Only the Pdf, Xps, Html and Html5 branches pass saveFileDialog on to
        /// the result. Every branch returns null when stream is non-null and a StiFileResult when
        /// it is null.
        /// </summary>
        public static FileResult ExportReport(StiReport report, StiExportFormat exportFormat, Hashtable settingsObject, Stream stream, bool saveFileDialog)
        {
            switch (exportFormat)
            {
                case StiExportFormat.Pdf:
                    return ExportAsPdf(report, settingsObject, stream, saveFileDialog);

                case StiExportFormat.Xps:
                    return ExportAsXps(report, settingsObject, stream, saveFileDialog);

                case StiExportFormat.Ppt2007:
                    return ExportAsPpt2007(report, settingsObject, stream);

                case StiExportFormat.Html:
                    return ExportAsHtml(report, settingsObject, stream, saveFileDialog);

                case StiExportFormat.Html5:
                    return ExportAsHtml5(report, settingsObject, stream, saveFileDialog);

                case StiExportFormat.Mht:
                    return ExportAsMht(report, settingsObject, stream);

                case StiExportFormat.Text:
                    return ExportAsText(report, settingsObject, stream);

                case StiExportFormat.Rtf:
                    return ExportAsRtf(report, settingsObject, stream);

                case StiExportFormat.Word2007:
                    return ExportAsWord2007(report, settingsObject, stream);

                case StiExportFormat.Odt:
                    return ExportAsOdt(report, settingsObject, stream);

                case StiExportFormat.Excel:
                    return ExportAsExcel(report, settingsObject, stream);

                case StiExportFormat.ExcelXml:
                    return ExportAsExcelXml(report, settingsObject, stream);

                case StiExportFormat.Excel2007:
                    return ExportAsExcel2007(report, settingsObject, stream);

                case StiExportFormat.Ods:
                    return ExportAsOds(report, settingsObject, stream);

                case StiExportFormat.Csv:
                    return ExportAsCsv(report, settingsObject, stream);

                case StiExportFormat.Dbf:
                    return ExportAsDbf(report, settingsObject, stream);

                case StiExportFormat.Xml:
                    // XML export takes no settings, so the settings table is not read at all for
                    // this format.
                    return ExportAsXml(report, stream);

                case StiExportFormat.Dif:
                    return ExportAsDif(report, settingsObject, stream);

                case StiExportFormat.Sylk:
                    return ExportAsSylk(report, settingsObject, stream);

                case StiExportFormat.ImageBmp:
                    return ExportAsBmp(report, settingsObject, stream);

                case StiExportFormat.ImageGif:
                    return ExportAsGif(report, settingsObject, stream);

                case StiExportFormat.ImageJpeg:
                    return ExportAsJpeg(report, settingsObject, stream);

                case StiExportFormat.ImagePcx:
                    return ExportAsPcx(report, settingsObject, stream);

                case StiExportFormat.ImagePng:
                    return ExportAsPng(report, settingsObject, stream);

                case StiExportFormat.ImageTiff:
                    return ExportAsTiff(report, settingsObject, stream);

                case StiExportFormat.ImageEmf:
                    return ExportAsEmf(report, settingsObject, stream);

                case StiExportFormat.ImageSvg:
                    return ExportAsSvg(report, settingsObject, stream);

                case StiExportFormat.ImageSvgz:
                    return ExportAsSvgz(report, settingsObject, stream);

                case StiExportFormat.Document:
                    // The Document case saves the report document itself rather than running an
                    // export service.
                    return SaveDocumentFile(report, stream);
            }
            
            // A format with no case above falls through to an empty StiFileResult, and nothing is
            // written to the stream.
            return new StiFileResult();
        }

        /// <summary>
        /// Converts the XML settings, then defers to the Hashtable overload, which exports and
        /// sends the mail.
        /// </summary>
        public static ActionResult EmailReport(StiReport report, StiExportFormat exportFormat, XmlNode settings, StiEmailOptions mail)
        {
            Hashtable settingsObject = ToHashtable(settings);

            return EmailReport(report, exportFormat, settingsObject, mail);
        }

        /// <summary>
        /// Exports into memory, attaches the bytes to a mail message and sends it synchronously
        /// over SMTP. Any failure in the export or in sending propagates to the caller.
        /// </summary>
        public static ActionResult EmailReport(StiReport report, StiExportFormat exportFormat, Hashtable settingsObject, StiEmailOptions mail)
        {
            string reportFileName = GetReportFileName(report);
            
            // Passing a real stream makes ExportReport write into it and skip building a
            // FileResult.
            Stream stream = new MemoryStream();
            ExportReport(report, exportFormat, settingsObject, stream);
            // The export leaves the position at the end of the written data. Rewinding lets the
            // Attachment read the content from the first byte.
            stream.Position = 0;

            // The attachment name is GetReportFileName's result, which carries no file extension.
            Attachment data = new Attachment(stream, reportFileName);

            // The sender and recipient strings are passed straight to MailMessage, so it parses
            // them as addresses.
            MailMessage message = new MailMessage(mail.AddressFrom, mail.AddressTo);
            message.Attachments.Add(data);

            message.Subject = mail.Subject;

            // An empty or null body is replaced with a line naming the report, so the message body
            // is never blank.
            if (!string.IsNullOrEmpty(mail.Body))
                message.Body = mail.Body;
            else
                message.Body = "Report name: " + reportFileName;

            // Host, port and credentials all come from the options object for every send, and no
            // client is kept between calls.
            SmtpClient client = new SmtpClient(mail.Host, mail.Port);
            client.Credentials = new System.Net.NetworkCredential(mail.UserName, mail.Password);
            client.Send(message);

            // The fixed "-1" result is returned after Send completes without throwing.
            return new StiActionResult("-1");
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Looks up a setting by name and returns it converted to the type its callers unbox to,
        /// such as StiPagesRange, float, double, bool, an enum, an Encoding, a nested Hashtable or
        /// a string. The callers use unboxing casts, so the type returned for each name must match
        /// exactly. For example, changing ImageQuality to return a double would make every (float)
        /// cast of it throw.
        /// </summary>
        private static object GetSettingsValue(Hashtable settings, string name)
        {
            object settingObj = null;

            // Tries the exact key first, then the same key with a lowercase first letter. For
            // example, "PagesRange" falls back to "pagesRange". Hashtable keys here are
            // case-sensitive, so any other casing is not found.
            if (settings.Contains(name))
                settingObj = settings[name];
            else
                settingObj = settings[name.Substring(0, 1).ToLower() + name.Substring(1)];

            // If the key is missing in both spellings, settingObj is null and this call throws, so
            // every name a caller reads must be present.
            string value = settingObj.ToString();

            // The switch is on the setting name, not its value, so each name always converts the
            // same way.
            switch (name)
            {
                case "PagesRange":
                    return new StiPagesRange(value);

                // Only the exact strings "Gif", "Bmp" and "Png" are recognised. Any other text,
                // including a different case, gives Jpeg.
                case "ImageFormat":
                    switch (value)
                    {
                        case "Gif":
                            return ImageFormat.Gif;

                        case "Bmp":
                            return ImageFormat.Bmp;

                        case "Png":
                            return ImageFormat.Png;
                    }
                    return ImageFormat.Jpeg;

                case "ImageQuality":
                case "ImageResolution":
                case "ZoomX":
                case "ZoomY":
                    // Both "." and "," become the current culture's decimal separator before
                    // parsing. For example, with a "," culture, "0.75" becomes "0,75" and parses
                    // as 0.75; with a "." culture, "0,75" becomes "0.75". The result is boxed as
                    // float for the (float) casts in the export methods.
                    return Convert.ToSingle(value.Replace(".", ",").Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator));

                case "Zoom":
                    // Zoom uses the same separator rewrite but is boxed as double, matching the
                    // (double) casts for Zoom and ImageZoom.
                    return Convert.ToDouble(value.Replace(".", ",").Replace(",", Application.CurrentCulture.NumberFormat.NumberDecimalSeparator));

                case "AddPageBreaks":
                case "AllowAddOrModifyTextAnnotations":
                case "AllowCopyTextAndGraphics":
                case "AllowModifyContents":
                case "AllowPrintDocument":
                case "Compressed":
                case "ContinuousPages":
                case "EmbeddedFonts":
                case "ExportDataOnly":
                case "ExportEachPageToSheet":
                case "ExportObjectFormatting":
                case "ExportPageBreaks":
                case "ExportRtfTextAsImage":
                case "GetCertificateFromCryptoUI":
                case "ImageCutEdges":
                case "MultipleFiles":
                case "OpenAfterExport":
                case "SkipColumnHeaders":
                case "StandardPDFFonts":
                case "TxtCutLongLines":
                case "TxtDrawBorder":
                case "TxtKillSpaceLines":
                case "TxtPutFeedPageCode":
                case "UseDefaultSystemEncoding":
                case "UseDigitalSignature":
                case "UseOnePageHeaderAndFooter":
                case "UsePageHeadersAndFooters":
                case "UseUnicode":
                    // Convert.ToBoolean accepts "True" or "False" in any case. Other text throws
                    // FormatException.
                    return Convert.ToBoolean(value);

                case "CodePage":
                    // Enum.Parse here and in the cases below takes a member name or a numeric
                    // string and is case-sensitive. An unknown name throws ArgumentException.
                    return (StiDbfCodePages)Enum.Parse(typeof(StiDbfCodePages), value);

                case "Encoding":
                    // Takes an encoding name. The EncodingValue case below takes a numeric code
                    // page instead.
                    return Encoding.GetEncoding(value);

                case "EncodingValue":
                    // The text must be an integer code page number. For example, "65001" resolves
                    // to UTF-8.
                    return Encoding.GetEncoding(Convert.ToInt32(value));

                case "EncryptionKeyLength":
                    return (StiPdfEncryptionKeyLength)Enum.Parse(typeof(StiPdfEncryptionKeyLength), value);

                case "ExportMode":
                    return (StiHtmlExportMode)Enum.Parse(typeof(StiHtmlExportMode), value);

                case "ImageCompressionMethod":
                    return (StiPdfImageCompressionMethod)Enum.Parse(typeof(StiPdfImageCompressionMethod), value);

                case "ImageType":
                    return (StiImageFormat)Enum.Parse(typeof(StiImageFormat), value);

                case "RtfExportMode":
                    return (StiRtfExportMode)Enum.Parse(typeof(StiRtfExportMode), value);

                case "TxtBorderType":
                    return (StiTxtBorderType)Enum.Parse(typeof(StiTxtBorderType), value);


                // These two settings are nested groups, so the raw Hashtable from ToHashtable is
                // returned. The ToString above has no effect on what is returned.
                case "DocumentSecurity":
                case "DigitalSignature":
                    return settingObj;
            }

            // Any name not listed, such as UserPassword, OwnerPassword, Separator or
            // SubjectNameString, is returned as its raw string.
            return value;
        }

        #endregion 

        #region Export documents
        /// <summary>
        /// Saves the report document itself. If the caller gives no stream, the bytes are returned
        /// as a StiFileResult with the "mdc" extension and an XML content type; otherwise they go
        /// into the caller's stream and null is returned.
        /// </summary>
        public static FileResult SaveDocumentFile(StiReport report, Stream stream)
        {
            const string extension = "mdc";
            
            // The flag records whether this method owns the stream, so only a stream created here
            // is cast to MemoryStream and returned.
            bool newStream = false;
            if (stream == null)
            {
                newStream = true;
                stream = new MemoryStream();
            }

            report.SaveDocument(stream);

            if (newStream)
                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + "." + extension, "application/xml");

            return null;
        }
        #endregion

        #region Export by format

        /// <summary>
        /// Builds PDF settings from the top-level table and from two nested tables,
        /// DocumentSecurity and DigitalSignature, then runs the PDF service. Every key read here
        /// and in those nested tables must be present, or GetSettingsValue throws before any output
        /// is written.
        /// </summary>
        private static FileResult ExportAsPdf(StiReport report, Hashtable settingsObject, Stream stream, bool saveFileDialog)
        {
            #region Unpack settings

            StiPdfExportSettings settings = new StiPdfExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageCompressionMethod = (StiPdfImageCompressionMethod)GetSettingsValue(settingsObject, "ImageCompressionMethod");
            // The setting arrives as a percentage and is divided by 100. For example, "75" becomes
            // 0.75. The same scaling is used by most of the other exports.
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.StandardPdfFonts = (bool)GetSettingsValue(settingsObject, "StandardPDFFonts");
            settings.EmbeddedFonts = (bool)GetSettingsValue(settingsObject, "EmbeddedFonts");
            settings.UseUnicode = (bool)GetSettingsValue(settingsObject, "UseUnicode");
            settings.Compressed = (bool)GetSettingsValue(settingsObject, "Compressed");
            settings.ExportRtfTextAsImage = (bool)GetSettingsValue(settingsObject, "ExportRtfTextAsImage");

            // The security group must have been sent as a nested element, so ToHashtable produced
            // a Hashtable for it. A plain string value would make this cast throw.
            Hashtable security = (Hashtable)GetSettingsValue(settingsObject, "DocumentSecurity");
            settings.PasswordInputUser = (string)GetSettingsValue(security, "UserPassword");
            settings.PasswordInputOwner = (string)GetSettingsValue(security, "OwnerPassword");
            // Privileges start with no flags set, and each true Allow setting below adds one flag
            // with a bitwise OR. For example, AllowPrintDocument true and AllowCopyTextAndGraphics
            // true, with the other two false, gives PrintDocument | CopyTextAndGraphics.
            settings.UserAccessPrivileges = 0;

            if ((bool)GetSettingsValue(security, "AllowPrintDocument"))
            {
                settings.UserAccessPrivileges |= StiUserAccessPrivileges.PrintDocument;
            }

            if ((bool)GetSettingsValue(security, "AllowModifyContents"))
            {
                settings.UserAccessPrivileges |= StiUserAccessPrivileges.ModifyContents;
            }

            if ((bool)GetSettingsValue(security, "AllowCopyTextAndGraphics"))
            {
                settings.UserAccessPrivileges |= StiUserAccessPrivileges.CopyTextAndGraphics;
            }

            if ((bool)GetSettingsValue(security, "AllowAddOrModifyTextAnnotations"))
            {
                settings.UserAccessPrivileges |= StiUserAccessPrivileges.AddOrModifyTextAnnotations;
            }

            // The key length is read from the security group, not the top level, and must name a
            // StiPdfEncryptionKeyLength member.
            settings.KeyLength = (StiPdfEncryptionKeyLength)GetSettingsValue(security, "EncryptionKeyLength");

            // The signature group follows the same nested-table rule as DocumentSecurity.
            // SubjectNameString falls to the default case and stays a string.
            Hashtable signature = (Hashtable)GetSettingsValue(settingsObject, "DigitalSignature");
            settings.UseDigitalSignature = (bool)GetSettingsValue(signature, "UseDigitalSignature");
            settings.GetCertificateFromCryptoUI = (bool)GetSettingsValue(signature, "GetCertificateFromCryptoUI");
            settings.SubjectNameString = (string)GetSettingsValue(signature, "SubjectNameString");
            
            #endregion

            StiPdfExportService service = new StiPdfExportService();

            // With no caller stream, the output goes into a new MemoryStream that is returned with
            // a ".pdf" name and the dialog flag. The branch returns at once, so the export runs
            // only once.
            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportPdf(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".pdf", "application/pdf", saveFileDialog);
            }

            // With a caller stream, output is written there and the caller keeps ownership of the
            // stream.
            service.ExportPdf(report, stream, settings);

            return null;
        }

        /// <summary>
        /// XPS export reads page range, image resolution, image quality (divided by 100) and the
        /// RTF-as-image flag, and follows the same stream-or-result pattern as PDF, including the
        /// dialog flag.
        /// </summary>
        private static FileResult ExportAsXps(StiReport report, Hashtable settingsObject, Stream stream, bool saveFileDialog)
        {
            StiXpsExportSettings settings = new StiXpsExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.ExportRtfTextAsImage = (bool)GetSettingsValue(settingsObject, "ExportRtfTextAsImage");

            StiXpsExportService service = new StiXpsExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportXps(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".xps", "application/vnd.ms-xpsdocument", saveFileDialog);
            }

            service.ExportXps(report, stream, settings);

            return null;
        }

        /// <summary>
        /// PowerPoint export reads only page range and image settings. Its result is built without
        /// a dialog flag, so the saveFileDialog value given to the dispatcher is not used for this
        /// format.
        /// </summary>
        private static FileResult ExportAsPpt2007(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiPpt2007ExportSettings settings = new StiPpt2007ExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;

            StiPpt2007ExportService service = new StiPpt2007ExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportPowerPoint(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            }

            service.ExportPowerPoint(report, stream, settings);

            return null;
        }

        /// <summary>
        /// HTML export takes zoom as a double and the image format from the Gif, Bmp or Png
        /// mapping, where anything else means Jpeg. ExportMode must name a StiHtmlExportMode
        /// member.
        /// </summary>
        private static FileResult ExportAsHtml(StiReport report, Hashtable settingsObject, Stream stream, bool saveFileDialog)
        {
            StiHtmlExportSettings settings = new StiHtmlExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.Zoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.ImageFormat = (ImageFormat)GetSettingsValue(settingsObject, "ImageFormat");
            settings.ExportMode = (StiHtmlExportMode)GetSettingsValue(settingsObject, "ExportMode");
            settings.AddPageBreaks = (bool)GetSettingsValue(settingsObject, "AddPageBreaks");

            StiHtmlExportService service = new StiHtmlExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportHtml(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".html", "text/html", saveFileDialog);
            }

            service.ExportHtml(report, stream, settings);

            return null;
        }

        /// <summary>
        /// HTML5 export reads continuous-page output and image settings, and uses the same service
        /// method name and ".html" naming as the HTML export.
        /// </summary>
        private static FileResult ExportAsHtml5(StiReport report, Hashtable settingsObject, Stream stream, bool saveFileDialog)
        {
            StiHtml5ExportSettings settings = new StiHtml5ExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageFormat = (ImageFormat)GetSettingsValue(settingsObject, "ImageFormat");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            // Unlike most other exports in this class, this quality value is passed on exactly as
            // parsed, with no division by 100.
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality");
            settings.ContinuousPages = (bool)GetSettingsValue(settingsObject, "ContinuousPages");

            StiHtml5ExportService service = new StiHtml5ExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportHtml(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".html", "text/html", saveFileDialog);
            }

            service.ExportHtml(report, stream, settings);

            return null;
        }

        /// <summary>
        /// MHT export reads the same five settings as HTML, but its result carries no dialog flag.
        /// </summary>
        private static FileResult ExportAsMht(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiMhtExportSettings settings = new StiMhtExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.Zoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.ImageFormat = (ImageFormat)GetSettingsValue(settingsObject, "ImageFormat");
            settings.ExportMode = (StiHtmlExportMode)GetSettingsValue(settingsObject, "ExportMode");
            settings.AddPageBreaks = (bool)GetSettingsValue(settingsObject, "AddPageBreaks");

            StiMhtExportService service = new StiMhtExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportMht(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".mht", "application/mht");
            }

            service.ExportMht(report, stream, settings);

            return null;
        }

        /// <summary>
        /// Plain-text export reads line and border options, separate horizontal and vertical zoom
        /// factors, and a named encoding. All of its boolean keys use the "Txt" prefix.
        /// </summary>
        private static FileResult ExportAsText(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiTxtExportSettings settings = new StiTxtExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.KillSpaceLines = (bool)GetSettingsValue(settingsObject, "TxtKillSpaceLines");
            settings.PutFeedPageCode = (bool)GetSettingsValue(settingsObject, "TxtPutFeedPageCode");
            settings.DrawBorder = (bool)GetSettingsValue(settingsObject, "TxtDrawBorder");
            settings.CutLongLines = (bool)GetSettingsValue(settingsObject, "TxtCutLongLines");
            settings.BorderType = (StiTxtBorderType)GetSettingsValue(settingsObject, "TxtBorderType");
            // ZoomX and ZoomY come back from GetSettingsValue as boxed floats, so they are unboxed
            // as float, not double.
            settings.ZoomX = (float)GetSettingsValue(settingsObject, "ZoomX");
            settings.ZoomY = (float)GetSettingsValue(settingsObject, "ZoomY");
            // The encoding comes from its name, which the Encoding case passes to
            // Encoding.GetEncoding. An unknown name throws there.
            settings.Encoding = (Encoding)GetSettingsValue(settingsObject, "Encoding");

            StiTxtExportService service = new StiTxtExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportTxt(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".txt", "application/text");
            }

            service.ExportTxt(report, stream, settings);

            return null;
        }

        /// <summary>
        /// RTF export reads its mode from the "RtfExportMode" key, not the "ExportMode" key that
        /// HTML uses, so the two can differ in one settings table.
        /// </summary>
        private static FileResult ExportAsRtf(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiRtfExportSettings settings = new StiRtfExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.ExportMode = (StiRtfExportMode)GetSettingsValue(settingsObject, "RtfExportMode");
            settings.UsePageHeadersAndFooters = (bool)GetSettingsValue(settingsObject, "UsePageHeadersAndFooters");

            StiRtfExportService service = new StiRtfExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportRtf(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".rtf", "application/msword");
            }

            service.ExportRtf(report, stream, settings);

            return null;
        }

        /// <summary>
        /// Word export reads the same image and header/footer settings as ODT, and its result has
        /// the ".docx" extension.
        /// </summary>
        private static FileResult ExportAsWord2007(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiWord2007ExportSettings settings = new StiWord2007ExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.UsePageHeadersAndFooters = (bool)GetSettingsValue(settingsObject, "UsePageHeadersAndFooters");

            StiWord2007ExportService service = new StiWord2007ExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportWord(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".docx", "application/msword");
            }

            service.ExportWord(report, stream, settings);

            return null;
        }

        /// <summary>
        /// ODT export reads page range, image resolution, quality divided by 100 and the page
        /// header/footer flag.
        /// </summary>
        public static FileResult ExportAsOdt(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiOdtExportSettings settings = new StiOdtExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.UsePageHeadersAndFooters = (bool)GetSettingsValue(settingsObject, "UsePageHeadersAndFooters");

            StiOdtExportService service = new StiOdtExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportOdt(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".odt", "application/vnd.oasis.opendocument.text");
            }

            service.ExportOdt(report, stream, settings);

            return null;
        }

        /// <summary>
        /// Excel export reads five layout flags on top of the page range and image settings. All
        /// five must be present in the table, even though only one sheet layout is in effect at a
        /// time.
        /// </summary>
        public static FileResult ExportAsExcel(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiExcelExportSettings settings = new StiExcelExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.ExportDataOnly = (bool)GetSettingsValue(settingsObject, "ExportDataOnly");
            settings.ExportObjectFormatting = (bool)GetSettingsValue(settingsObject, "ExportObjectFormatting");
            settings.UseOnePageHeaderAndFooter = (bool)GetSettingsValue(settingsObject, "UseOnePageHeaderAndFooter");
            settings.ExportEachPageToSheet = (bool)GetSettingsValue(settingsObject, "ExportEachPageToSheet");
            settings.ExportPageBreaks = (bool)GetSettingsValue(settingsObject, "ExportPageBreaks");

            StiExcelExportService service = new StiExcelExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportExcel(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".xls", "application/excel");
            }

            service.ExportExcel(report, stream, settings);

            return null;
        }

        /// <summary>
        /// The Excel XML export reads only the page range. Its result shares the ".xls" extension
        /// and content type with the binary Excel export.
        /// </summary>
        public static FileResult ExportAsExcelXml(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiExcelXmlExportSettings settings = new StiExcelXmlExportSettings();
            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");

            StiExcelXmlExportService service = new StiExcelXmlExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportExcel(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".xls", "application/excel");
            }

            service.ExportExcel(report, stream, settings);

            return null;
        }

        /// <summary>
        /// Reads the same eight settings as ExportAsExcel, but runs the 2007 service and names the
        /// result ".xlsx".
        /// </summary>
        public static FileResult ExportAsExcel2007(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiExcel2007ExportSettings settings = new StiExcel2007ExportSettings();
            
            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;
            settings.ExportDataOnly = (bool)GetSettingsValue(settingsObject, "ExportDataOnly");
            settings.ExportObjectFormatting = (bool)GetSettingsValue(settingsObject, "ExportObjectFormatting");
            settings.UseOnePageHeaderAndFooter = (bool)GetSettingsValue(settingsObject, "UseOnePageHeaderAndFooter");
            settings.ExportEachPageToSheet = (bool)GetSettingsValue(settingsObject, "ExportEachPageToSheet");
            settings.ExportPageBreaks = (bool)GetSettingsValue(settingsObject, "ExportPageBreaks");

            StiExcel2007ExportService service = new StiExcel2007ExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportExcel(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".xlsx", "application/excel");
            }

            service.ExportExcel(report, stream, settings);

            return null;
        }

        /// <summary>
        /// ODS export reads only page range, image resolution and quality divided by 100.
        /// </summary>
        public static FileResult ExportAsOds(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiOdsExportSettings settings = new StiOdsExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageResolution = (float)GetSettingsValue(settingsObject, "ImageResolution");
            settings.ImageQuality = (float)GetSettingsValue(settingsObject, "ImageQuality") / 100;

            StiOdsExportService service = new StiOdsExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportOds(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".ods", "application/vnd.oasis.opendocument.spreadsheet");
            }

            service.ExportOds(report, stream, settings);

            return null;
        }

        /// <summary>
        /// CSV export reads a named encoding, a separator and whether to skip column headers.
        /// </summary>
        public static FileResult ExportAsCsv(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiCsvExportSettings settings = new StiCsvExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.Encoding = (Encoding)GetSettingsValue(settingsObject, "Encoding");
            // The separator has no case in GetSettingsValue, so its raw string is used. An empty
            // element gives an empty separator.
            settings.Separator = (string)GetSettingsValue(settingsObject, "Separator");
            settings.SkipColumnHeaders = (bool)GetSettingsValue(settingsObject, "SkipColumnHeaders");

            StiCsvExportService service = new StiCsvExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportCsv(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".csv", "application/excel");
            }

            service.ExportCsv(report, stream, settings);

            return null;
        }

        /// <summary>
        /// DBF export reads only the page range and a code page.
        /// </summary>
        public static FileResult ExportAsDbf(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiDbfExportSettings settings = new StiDbfExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            // The code page must be a StiDbfCodePages member name or number, parsed by Enum.Parse.
            settings.CodePage = (StiDbfCodePages)GetSettingsValue(settingsObject, "CodePage");

            StiDbfExportService service = new StiDbfExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportDbf(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".dbf", "application/dbf");
            }

            service.ExportDbf(report, stream, settings);

            return null;
        }

        /// <summary>
        /// XML export takes no settings table, and the dispatcher calls it without one.
        /// </summary>
        public static FileResult ExportAsXml(StiReport report, Stream stream)
        {
            StiXmlExportService service = new StiXmlExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportXml(report, stream);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".xml", "application/xml");
            }

            service.ExportXml(report, stream);

            return null;
        }

        /// <summary>
        /// DIF export takes its encoding from "EncodingValue", a numeric code page, rather than
        /// from the named "Encoding" used by Text and CSV.
        /// </summary>
        public static FileResult ExportAsDif(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiDifExportSettings settings = new StiDifExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ExportDataOnly = (bool)GetSettingsValue(settingsObject, "ExportDataOnly");
            settings.UseDefaultSystemEncoding = (bool)GetSettingsValue(settingsObject, "UseDefaultSystemEncoding");
            // This lookup still runs when UseDefaultSystemEncoding is true, so EncodingValue must
            // be present and numeric either way.
            settings.Encoding = (Encoding)GetSettingsValue(settingsObject, "EncodingValue");

            StiDifExportService service = new StiDifExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportDif(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".dif", "application/mixed");
            }

            service.ExportDif(report, stream, settings);

            return null;
        }

        /// <summary>
        /// SYLK export reads the same four settings as DIF, including the numeric EncodingValue,
        /// and names its result ".sylk".
        /// </summary>
        public static FileResult ExportAsSylk(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiSylkExportSettings settings = new StiSylkExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ExportDataOnly = (bool)GetSettingsValue(settingsObject, "ExportDataOnly");
            settings.UseDefaultSystemEncoding = (bool)GetSettingsValue(settingsObject, "UseDefaultSystemEncoding");
            settings.Encoding = (Encoding)GetSettingsValue(settingsObject, "EncodingValue");

            StiSylkExportService service = new StiSylkExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportSylk(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".sylk", "application/mixed");
            }

            service.ExportSylk(report, stream, settings);

            return null;
        }

        /// <summary>
        /// The raster image exports share one settings pattern: page range, zoom as a double, edge
        /// cutting, a multiple-files flag and an image type. Only the settings class, the service,
        /// the extension and the content type differ between them.
        /// </summary>
        public static FileResult ExportAsBmp(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiBmpExportSettings settings = new StiBmpExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            // The image type is read from the "ImageType" key as a StiImageFormat. The
            // "ImageFormat" key is a different setting that maps to System.Drawing ImageFormat for
            // HTML.
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiBmpExportService service = new StiBmpExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".bmp", "application/bmp");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// GIF export reads the same five settings as the BMP export and differs only in its
        /// settings class, service, extension and content type.
        /// </summary>
        public static FileResult ExportAsGif(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiGifExportSettings settings = new StiGifExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiGifExportService service = new StiGifExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".gif", "application/gif");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// JPEG export reads the same five settings as BMP, and its result file uses the ".jpg"
        /// extension.
        /// </summary>
        public static FileResult ExportAsJpeg(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiJpegExportSettings settings = new StiJpegExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiJpegExportService service = new StiJpegExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".jpg", "application/jpeg");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// PCX export reads the same five settings as the other raster image exports.
        /// </summary>
        public static FileResult ExportAsPcx(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiPcxExportSettings settings = new StiPcxExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiPcxExportService service = new StiPcxExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".pcx", "application/pcx");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// PNG export reads the same five settings as the other raster image exports.
        /// </summary>
        public static FileResult ExportAsPng(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiPngExportSettings settings = new StiPngExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiPngExportService service = new StiPngExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".png", "application/png");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// TIFF export reads the same five settings as the other raster image exports, and its
        /// result uses the ".tiff" extension.
        /// </summary>
        public static FileResult ExportAsTiff(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiTiffExportSettings settings = new StiTiffExportSettings();

            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");
            settings.ImageZoom = (double)GetSettingsValue(settingsObject, "Zoom");
            settings.CutEdges = (bool)GetSettingsValue(settingsObject, "ImageCutEdges");
            settings.MultipleFiles = (bool)GetSettingsValue(settingsObject, "MultipleFiles");
            settings.ImageFormat = (StiImageFormat)GetSettingsValue(settingsObject, "ImageType");

            StiTiffExportService service = new StiTiffExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".tiff", "application/tiff");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// EMF export reads only the page range. The zoom and image keys the raster exports use are
        /// not looked up, so they need not be present for this format.
        /// </summary>
        public static FileResult ExportAsEmf(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiEmfExportSettings settings = new StiEmfExportSettings();
            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");

            StiEmfExportService service = new StiEmfExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".emf", "application/emf");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// SVG export reads only the page range, and its result uses a generic mixed content type.
        /// </summary>
        public static FileResult ExportAsSvg(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiSvgExportSettings settings = new StiSvgExportSettings();
            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");

            StiSvgExportService service = new StiSvgExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".svg", "application/mixed");
            }

            service.ExportImage(report, stream, settings);

            return null;
        }

        /// <summary>
        /// SVGZ export reads only the page range, like SVG, and its result uses the ".svgz"
        /// extension.
        /// </summary>
        public static FileResult ExportAsSvgz(StiReport report, Hashtable settingsObject, Stream stream)
        {
            StiSvgzExportSettings settings = new StiSvgzExportSettings();
            settings.PageRange = (StiPagesRange)GetSettingsValue(settingsObject, "PagesRange");

            StiSvgzExportService service = new StiSvgzExportService();

            if (stream == null)
            {
                stream = new MemoryStream();
                service.ExportImage(report, stream, settings);

                return new StiFileResult((MemoryStream)stream, GetReportFileName(report) + ".svgz", "application/mixed");
            }

            service.ExportImage(report, stream, settings);

            // As in every export method here, null means the output went into the caller's stream
            // and no FileResult was built.
            return null;
        }

        #endregion
    }
}
