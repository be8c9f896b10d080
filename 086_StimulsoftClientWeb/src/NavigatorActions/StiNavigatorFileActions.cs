/*
 * Serves file-related navigator requests over classic ASP.NET. Commands go to the server through
 * StiCommandToServer, the ResultResource bytes are pulled out of the reply, and those bytes are
 * either streamed to the browser or returned as JSON text. Download and View name the file with
 * GetFullFileName, which adds a missing extension based on the file type and sometimes on the
 * leading bytes; View also picks a MIME type from that name. ResponseBuffer is the shared writer,
 * and because it ends the response, callers treat ThreadAbortException as normal completion and
 * return a stack trace only for other failures.
 */
namespace Stimulsoft.Client.Web.NavigatorActions
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Web;
    using System.Web.SessionState;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base;
    using Newtonsoft.Json;
    using Stimulsoft.Client.Web.Helper;
    using Stimulsoft.Report;
    using Stimulsoft.Report.SaveLoad;
    using Stimulsoft.Server;
    using Stimulsoft.Server.Connect;
    using Stimulsoft.Server.Objects;
    using static Stimulsoft.Server.Objects.StiItemCommands;

    internal static class StiNavigatorFileActions
    {
        /// <summary>
        /// Sends the bytes as PNG through ResponseBuffer. Response.End inside it raises
        /// ThreadAbortException, which ResponseBuffer's empty catch does not stop, so reaching this
        /// catch is the usual path and yields null; any other exception returns its stack trace.
        /// </summary>
        internal static string GetImage(HttpContext context, byte[] data)
        {
            try
            {
                StiNavigatorFileActions.ResponseBuffer(context, data, "", "image/png");
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                    return ex.StackTrace;
            }
            return null;
        }


        /// <summary>
        /// Builds the failure JSON that Duplicate returns by concatenating the message into a fixed
        /// shape; for example "boom" gives {"ResultSuccess": false, "Error": "boom"}.
        /// </summary>
        private static string ShowErrorMessage(string message)
        {
            return "{\"ResultSuccess\": false, \"Error\": \"" + message + "\"}";
        }


        #region Duplicate

        /// <summary>
        /// Copies a report template item and its stored resource. It first reads the source
        /// resource, then saves the item under a fresh key with "_Copy" appended to its name, and
        /// only after that save succeeds stores the resource under the new key. On success it
        /// returns the serialized item Save command; each failure returns ShowErrorMessage JSON
        /// built from the server notice or from the exception message.
        /// </summary>
        internal static string Duplicate(string data)
        {
            try
            {
                var dupParams = JsonConvert.DeserializeObject<DuplicateParams>(data);
                // Checks that the JSON named a source item; if deserialization returns null
                // itself, this access throws and the outer catch reports the message.
                if (dupParams.FromItem == null)
                    return ShowErrorMessage("An error occurred while parsing JSON!");

                var getResourceCommand = new Stimulsoft.Server.Objects.StiItemResourceCommands.Get { ItemKey = dupParams.FromItem.Key, SessionKey = dupParams.SessionKey };
                getResourceCommand = StiCommandToServer.RunCommand(getResourceCommand) as Stimulsoft.Server.Objects.StiItemResourceCommands.Get;
                // An absent or zero-length resource skips the copy entirely, so no new item is
                // saved.
                if (getResourceCommand.ResultResource != null && getResourceCommand.ResultResource.Length > 0)
                {
                    try
                    {
                        // The item is changed in place, so the new key must be set before ToItems
                        // builds the save payload, and the same key is reused for the resource
                        // save below. Example: "Sales" becomes "Sales_Copy".
                        dupParams.FromItem.Key = StiGuidUtils.NewGuid();
                        dupParams.FromItem.Name += "_Copy";
                        var saveItemCommand = new Save { AllowSignalsReturn = true, Items = dupParams.FromItem.ToItems(), SessionKey = dupParams.SessionKey };
                        saveItemCommand = StiCommandToServer.RunCommand(saveItemCommand) as Save;
                        if (saveItemCommand.ResultSuccess)
                        {
                            var saveResourceCommand = new Stimulsoft.Server.Objects.StiItemResourceCommands.Save { ItemKey = dupParams.FromItem.Key, SessionKey = dupParams.SessionKey, Resource = getResourceCommand.ResultResource };
                            saveResourceCommand = StiCommandToServer.RunCommand(saveResourceCommand) as Stimulsoft.Server.Objects.StiItemResourceCommands.Save;
                            if (saveResourceCommand.ResultSuccess)
                                return JsonConvert.SerializeObject(saveItemCommand, Formatting.Indented, StiJsonHelper.DefaultSerializerSettings);
                            return ShowErrorMessage(StiNoticeConverter.Convert(saveResourceCommand.ResultNotice));
                        }
                        return ShowErrorMessage(StiNoticeConverter.Convert(saveItemCommand.ResultNotice));
                    }
                    catch (Exception ex)
                    {
                        return ShowErrorMessage(ex.Message);
                    }
                }
                return ShowErrorMessage("The requested resource is null!");
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Request shape that JsonConvert fills from the text posted to Duplicate.
        /// </summary>
        private class DuplicateParams
        {
            public StiReportTemplateItem FromItem { get; set; }
            public string SessionKey { get; set; }
        }
        #endregion

        #region Download

        /// <summary>
        /// Replaces whatever the response holds with the given bytes and ends the request. A
        /// non-null name makes it an attachment download; a null name means inline content with
        /// caching disabled and UTF-8 encoding. Content-Type falls back to generic binary when none
        /// is passed, and a null buffer sends Content-Length 0 with no body.
        /// </summary>
        public static void ResponseBuffer(HttpContext context, byte[] buffer, string fileName, string contentType = null)
        {
            // Buffering, then clearing content and headers, drops anything written earlier so that
            // only this payload and its headers are sent.
            context.Response.Buffer = true;
            context.Response.ClearContent();
            context.Response.ClearHeaders();
            context.Response.AddHeader("Content-Length", buffer != null ? buffer.Length.ToString() : "0");

            if (fileName != null)
            {
                var userAgent = context.Request.Headers["user-agent"];
                // When the user agent contains either substring, the name is URI-escaped; for
                // example "my report.pdf" becomes "my%20report.pdf".
                if (userAgent != null && (userAgent.IndexOf("MSIE") >= 0 || userAgent.IndexOf("like Gecko") >= 0))
                    fileName = Uri.EscapeUriString(fileName);

                context.Response.AddHeader("Content-Disposition", $"attachment;filename=\"{fileName}\"");
            }
            else
            {
                context.Response.Cache.SetExpires(DateTime.MinValue);
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                context.Response.ContentEncoding = Encoding.UTF8;
            }

            context.Response.ContentType = contentType ?? "application/octet-stream; charset=utf-8";

            if (buffer != null)
                context.Response.BinaryWrite(buffer);

            // Response.End stops the request by throwing ThreadAbortException, which the runtime
            // raises again after this empty catch, so callers still see it; other flush or end
            // errors are dropped here.
            try
            {
                if (StiOptions.Web.AllowUseResponseFlush)
                    context.Response.Flush();

                context.Response.End();
            }
            catch { }
        }

        /// <summary>
        /// Turns a server notice into text and passes it to the string overload. If the notice
        /// can't be parsed, the text becomes a serialized system exception command that reports an
        /// incorrect command; other exception types propagate to the caller.
        /// </summary>
        internal static string ResponseError(HttpContext context, StiNotice notice, bool responseErrorForm)
        {
            var errorMessage = "Unknown error!";

            try
            {
                errorMessage = StiNoticeConverter.Convert(notice);
            }
            catch (StiCommandParserException)
            {
                errorMessage = new Stimulsoft.Server.Objects.StiSystemCommands.Exception(StiNotice.IsNotCorrect("Command")).SaveToString();
            }

            return ResponseError(context, errorMessage, responseErrorForm);
        }

        /// <summary>
        /// With responseErrorForm set, renders the message as a centred HTML box with an embedded
        /// error icon, writes it to the response and returns the HTML. Otherwise it returns the
        /// message unchanged and writes nothing.
        /// </summary>
        internal static string ResponseError(HttpContext context, string errorMsg, bool responseErrorForm)
        {
            if (responseErrorForm)
            {
                var assembly = typeof(StiCloudReportsWebClient).Assembly;
                var base64Image = string.Empty;
                // The icon is an embedded resource in the assembly that holds
                // StiCloudReportsWebClient; if it is missing, the img tag gets an empty src and
                // the box still renders.
                var errorImage = assembly.GetManifestResourceStream("Stimulsoft.Client.Web.Images.Office2013.MsgFormError.png");
                if (errorImage != null)
                {
                    var ms = new MemoryStream();
                    errorImage.CopyTo(ms);
                    var imageArray = ms.ToArray();
                    ms.Dispose();
                    errorImage.Dispose();
                    // Inlining the icon as a data URI keeps the page self-contained, with no
                    // second request for the image.
                    base64Image = $"data:image/png;base64,{Convert.ToBase64String(imageArray)}";
                }

                var errorMessage = "<div style='width: 350px; margin-left: -175px; margin-top: -20px; top: 50%; left: 50%; position: absolute; ";
                errorMessage += "border: 1px solid #c6c6c6; -moz-box-shadow: 0px 0px 7px rgba(0,0,0,0.6); -webkit-box-shadow: 0px 0px 7px rgba(0,0,0,0.6); ";
                errorMessage += "box-shadow: 0 0 7px rgba(0,0,0,0.3); padding: 20px; 50px 20px; 50px' >";
                errorMessage += "<table><tr><td><img src=\"" + base64Image + "\" /></td><td style='font-family: Arial; padding-left: 10px;'>" + errorMsg + "</td></tr></table>";
                errorMessage += "</div>";

                // ResponseBuffer ends the response, so when Response.End aborts the thread,
                // control leaves by that exception and the return below is not reached.
                var buffer = Encoding.Default.GetBytes(errorMessage);

                ResponseBuffer(context, buffer, null, "text/html");

                return errorMessage;
            }
            else
            {
                return errorMsg;
            }
        }

        /// <summary>
        /// Identifies an image by comparing its first bytes with a fixed list of signatures, in
        /// order, and returns the matching extension label, or an empty string when none match.
        /// Take never reads past the array, so a resource shorter than a signature simply fails to
        /// match it.
        /// </summary>
        private static string GetImageFormat(byte[] fileResource)
        {
            var bmp = Encoding.ASCII.GetBytes("BM");
            var gif = Encoding.ASCII.GetBytes("GIF");
            var png = new byte[] { 137, 80, 78, 71 };
            var tif = new byte[] { 73, 73, 42 };
            var tif2 = new byte[] { 77, 77, 42 };
            var jpg = new byte[] { 255, 216, 255, 224 };
            var jpeg = new byte[] { 255, 216, 255, 225 };

            if (bmp.SequenceEqual(fileResource.Take(bmp.Length)))
                return "bmp";

            if (gif.SequenceEqual(fileResource.Take(gif.Length)))
                return "gif";

            if (png.SequenceEqual(fileResource.Take(png.Length)))
                return "png";

            if (tif.SequenceEqual(fileResource.Take(tif.Length)) || tif2.SequenceEqual(fileResource.Take(tif2.Length)))
                return "tiff";

            // Two four-byte variants both map to "jpg".
            if (jpg.SequenceEqual(fileResource.Take(jpg.Length)) || jpeg.SequenceEqual(fileResource.Take(jpeg.Length)))
                return "jpg";

            return "";
        }

        /// <summary>
        /// Returns the name unchanged when it already ends, ignoring case, with one of the listed
        /// extensions; otherwise it appends an extension chosen by fileType. Example: ("Invoice",
        /// "Pdf") gives "Invoice.pdf", while "Invoice.PDF" is returned as is. A fileType that is
        /// not recognised leaves the name unchanged.
        /// </summary>
        private static string GetFullFileName(string fileName_, string fileType, byte[] fileResource)
        {
            var fileNameLower = fileName_.ToLowerInvariant();
            var extensions = new string[] { "pdf", "xps", "pptx", "ppt", "html", "htm", "txt", "rtf", "docx", "odt", "xls", "xlsx", "ods", "csv", "dbf", "dif", "slk", "bmp", "emf", "gif", "jpeg", "jpg", "pcx", "png", "svg", "svgz", "tiff", "xml", "xsd", "mrt", "mrz", "mrx", "mdc", "mdz", "mdx" };

            foreach (var extension in extensions)
            {
                if (fileNameLower.EndsWith(("." + extension)))
                    return fileName_;
            }

            // Example: "Deck" with fileType "PowerPoint" gets ".pptx" when its first four bytes
            // match the fixed sequence, and ".ppt" otherwise; Word and Excel choose the same way,
            // and reading four bytes throws on a shorter resource. "Image" appends whatever
            // GetImageFormat reports, so an image it does not recognise yields a name ending in a
            // bare dot.
            if (fileType == "ReportTemplateItem")
                fileName_ += ".mrt";

            else if (fileType == "ReportSnapshotItem")
                fileName_ += ".mdz";

            else if (fileType == "Pdf")
                fileName_ += ".pdf";

            else if (fileType == "Xps")
                fileName_ += ".xps";

            else if (fileType == "PowerPoint")
                fileName_ += fileResource[0] == 0x50 && fileResource[1] == 0x4b && fileResource[2] == 0x03 && fileResource[3] == 0x04 ? ".pptx" : ".ppt";

            else if (fileType == "Html")
                fileName_ += ".html";

            else if (fileType == "Text")
                fileName_ += ".txt";

            else if (fileType == "RichText")
                fileName_ += ".rtf";

            else if (fileType == "Word")
                fileName_ += fileResource[0] == 0x50 && fileResource[1] == 0x4b && fileResource[2] == 0x03 && fileResource[3] == 0x04 ? ".docx" : ".doc";

            else if (fileType == "OpenDocumentWriter")
                fileName_ += ".odt";

            else if (fileType == "Excel")
                fileName_ += fileResource[0] == 0x50 && fileResource[1] == 0x4b && fileResource[2] == 0x03 && fileResource[3] == 0x04 ? ".xlsx" : ".xls";

            else if (fileType == "OpenDocumentCalc")
                fileName_ += ".ods";

            else if (fileType == "Data")
                fileName_ += ".dat";

            else if (fileType == "Csv")
                fileName_ += ".csv";

            else if (fileType == "Dbf")
                fileName_ += ".dbf";

            else if (fileType == "Sylk")
                fileName_ += ".sylk";

            else if (fileType == "Dif")
                fileName_ += ".dif";

            else if (fileType == "Image")
                fileName_ += "." + GetImageFormat(fileResource);

            else if (fileType == "Xml")
                fileName_ += ".xml";

            else if (fileType == "Xsd")
                fileName_ += ".xsd";

            return fileName_;
        }

        /// <summary>
        /// Runs the posted command and, if the reply carries a resource, streams it as an
        /// attachment named by GetFullFileName; with isTest set it only reports that a resource
        /// exists. A report template can first be re-saved as JSON, XML or the default format, as
        /// chosen by reportContentType. Without a resource, the reply is returned as text, with a
        /// custom notice put in its place if it has none.
        /// </summary>
        internal static string Download(HttpContext context, string data, bool isTest)
        {
            try
            {
                var fileName = context.Request.Form["fileName"];
                var fileType = context.Request.Form["fileType"];
                var reportContentType = context.Request.Form["reportContentType"];
                // A missing fileName falls back to "file", so a PDF, for example, downloads as
                // "file.pdf".
                if (fileName == null)
                    fileName = "file";

                var result = StiCommandToServer.RunCommand(data);
                var fileResource = StiPreviewHelper.ExtractResource(result, "ResultResource");
                if (fileResource != null)
                {
                    if (isTest)
                        return "{\"ResultSuccess\": \"true\"}";

                    if (fileType == "ReportTemplateItem" && !string.IsNullOrEmpty(reportContentType))
                    {
                        var report = new StiReport();
                        // Loading and then saving through StiReport converts the template; any
                        // other reportContentType value uses the report's default Save format.
                        report.Load(fileResource);

                        var ms = new MemoryStream();

                        if (reportContentType == "json")
                            report.Save(new StiJsonReportSLService(), ms);
                        else if (reportContentType == "xml")
                            report.Save(new StiXmlReportSLService(), ms);
                        else
                            report.Save(ms);

                        fileResource = ms.ToArray();
                    }

                    // ResponseBuffer ends the response, so on success control normally leaves by
                    // ThreadAbortException, which the catch below turns into null; the
                    // ResponseError call is then skipped.
                    StiNavigatorFileActions.ResponseBuffer(context, fileResource, StiNavigatorFileActions.GetFullFileName(fileName, fileType, fileResource));
                }
                else if (!result.Contains("ResultNotice"))
                    result = "{\"ResultNotice\": {\"Ident\": \"CustomMessage\", \"CustomMessage\": \"The requested resource is null!\"}}";

                // With responseErrorForm false, this only returns the reply text and writes no
                // HTML.
                return StiNavigatorFileActions.ResponseError(context, result, false);
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                    return ex.StackTrace;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Makes a 100 by 100 JPEG thumbnail of an uploaded image and returns it as Base64. Uploads
        /// over 5,000,000 bytes and images that fail to decode both return an empty string.
        /// </summary>
        internal static string ImageToBase64(HttpPostedFile file)
        {
            if (file.ContentLength > 5000000)
                return string.Empty;

            try
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the bitmap no longer depends
                // on the upload stream afterwards.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = file.InputStream;
                // With both decode sizes set, the image is scaled to exactly 100 by 100 whatever
                // its aspect ratio.
                image.DecodePixelHeight = 100;
                image.DecodePixelWidth = 100;
                image.EndInit();

                var imageArray = new byte[] { };
                var jpgEncoder = new JpegBitmapEncoder();
                jpgEncoder.Frames.Add(BitmapFrame.Create(image));

                using (var ms = new MemoryStream())
                {
                    jpgEncoder.Save(ms);
                    imageArray = ms.ToArray();
                }

                return Convert.ToBase64String(imageArray);
            }
            catch (Exception)
            {
                return "";
            }
        }

        #region View
        /// <summary>
        /// Maps a fileType to a MIME type. For "Image" it checks the extension of the lower-cased
        /// name, so it needs the completed name from GetFullFileName. Anything unmatched, including
        /// unknown image extensions, gets generic binary.
        /// </summary>
        private static string GetContentType(string fileType, string fileName)
        {
            fileName = fileName.ToLowerInvariant();

            if (fileType == "Pdf") return "application/pdf";
            if (fileType == "Xps") return "application/vnd.ms-xpsdocument";
            if (fileType == "PowerPoint") return "application/mspowerpoint";
            if (fileType == "Html") return "text/html";
            if (fileType == "Text") return "text/plain";
            if (fileType == "RichText") return "text/richtext";
            if (fileType == "Word") return "application/msword";
            if (fileType == "OpenDocumentWriter") return "application/vnd.oasis.opendocument.text";
            if (fileType == "Excel") return "application/excel";
            if (fileType == "OpenDocumentCalc") return "application/vnd.oasis.opendocument.spreadsheet";
            if (fileType == "Xml" || fileType == "Xsd") return "text/xml";
            if (fileType == "Csv") return "application/excel";
            if (fileType == "Dbf") return "application/dbf";
            if (fileType == "Sylk" || fileType == "Dif") return "application/mixed";
            if (fileType == "Data") return "application/octet-stream";

            if (fileType == "Image")
            {
                if (fileName.EndsWith(".bmp")) return "image/bmp";
                if (fileName.EndsWith(".gif")) return "image/gif";
                if (fileName.EndsWith(".jpeg") || fileName.EndsWith(".jpg")) return "image/jpeg";
                if (fileName.EndsWith(".png")) return "image/png";
                if (fileName.EndsWith(".pcx")) return "image/pcx";
                if (fileName.EndsWith(".tiff")) return "image/tiff";
                if (fileName.EndsWith(".emf")) return "image/x-emf";
                if (fileName.EndsWith(".svg") || fileName.EndsWith(".svgz")) return "application/mixed";
            }

            return "application/octet-stream";
        }

        /// <summary>
        /// Works like Download but shows the file inline. It reads the name, the type and the
        /// command from query or form values, runs the command, and writes the resource with
        /// headers based on the completed name. Without a resource, it returns the server's notice
        /// as text.
        /// </summary>
        internal static string View(HttpContext context, string data)
        {
            try
            {
                var fileName = context.Request.Params["fileName"];
                var fileType = context.Request.Params["fileType"];
                if (fileName == null)
                    fileName = "file";

                var result = StiCommandToServer.RunCommand(context.Request.Params["param"]);
                var fileResource = StiPreviewHelper.ExtractResource(result, "ResultResource");
                if (fileResource != null)
                {
                    var fullFileName = GetFullFileName(fileName, fileType, fileResource);
                    var contentType = GetContentType(fileType, fullFileName);
                    // Removing quotes, CR and LF keeps the name inside the quoted filename value
                    // and on a single header line.
                    var headerFileName = fullFileName.Replace("\"", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);

                    context.Response.Buffer = true;
                    context.Response.ClearContent();
                    context.Response.ClearHeaders();
                    context.Response.ContentType = contentType;
                    context.Response.ContentEncoding = System.Text.Encoding.UTF8;
                    context.Response.AddHeader("Content-Length", fileResource.Length.ToString());
                    context.Response.AddHeader("Content-Disposition", $"inline;filename=\"{headerFileName}\"");
                    // nosniff holds browsers to the declared type, and the sandbox policy runs
                    // HTML or XML content in a sandbox while still letting scripts run.
                    context.Response.AddHeader("X-Content-Type-Options", "nosniff");
                    if (contentType == "text/html" || contentType == "text/xml")
                        context.Response.AddHeader("Content-Security-Policy", "sandbox allow-scripts");

                    context.Response.BinaryWrite(fileResource);

                    // Ends the response the same way ResponseBuffer does: a ThreadAbortException
                    // from End is not returned as a stack trace.
                    try
                    {
                        if (StiOptions.Web.AllowUseResponseFlush)
                            context.Response.Flush();

                        context.Response.End();
                    }
                    catch (Exception ex)
                    {
                        if (!(ex is ThreadAbortException))
                            return ex.StackTrace;
                    }
                }

                // Reached when the reply has no resource; the reply is parsed so that its notice
                // can be taken.
                return StiNavigatorFileActions.ResponseError(context, StiCommandParserHelper.Load(result).ResultNotice, false);
            }
            catch (Exception ex)
            {
                if (!(ex is ThreadAbortException))
                    return ex.StackTrace;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Puts the uploaded file into a command: the bytes are Base64-encoded and replace the
        /// "{0}" placeholder of the Resource field, written with or without a space after the
        /// colon, and the command is then sent to the server. Failures return a notice JSON whose
        /// Ident holds the exception message.
        /// </summary>
        internal static string Upload(string data, HttpPostedFile file)
        {
            try
            {
                var buffer = new byte[file.ContentLength];
                file.InputStream.Read(buffer, 0, file.ContentLength);
                var resource = Convert.ToBase64String(buffer);

                data = data
                    .Replace("\"Resource\":\"{0}\"", "\"Resource\":\"" + resource + "\"")
                    .Replace("\"Resource\": \"{0}\"", "\"Resource\": \"" + resource + "\"");

                return StiCommandToServer.RunCommand(data);
            }
            catch (Exception e)
            {
                return string.Format("{{\"ResultNotice\": {{\"Ident\": \"{0}\"}}}}", e.Message);
            }
        }
    }
}
