/*
 * Dispatches navigator web requests. The query's command value is split on slashes into command,
 * key and action, and the form field or raw body supplies the posted data. ProcessCommand matches
 * these case-insensitively to service, file, password-reset and activation handlers and returns
 * the handler's response string. Anything unmatched yields a serialized "not recognized"
 * exception.
 */
using System;
using System.Web;
using Stimulsoft.Base;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Connect;
using Stimulsoft.Client.Web.NavigatorActions;
using Stimulsoft.Client.Web.RestV1;
using Stimulsoft.Client.Web.Helper;

namespace Stimulsoft.Client.Web
{
    /// <summary>
    /// Provides methods to manage the navigator actions.
    /// </summary>
    public static class StiNavigatorActionsHelper
    {
        /// <summary>
        /// A handler's string result is returned directly; every path that breaks out of the switch
        /// falls through to the "not recognized" exception at the end.
        /// </summary>
        private static string ProcessCommand(HttpContext context, string command, string key, string action, string postData, HttpPostedFile file)
        {
            // The null-conditional call leaves a missing segment as null, and null matches no
            // case.
            var cmd = command?.ToLowerInvariant();
            var param = key?.ToLowerInvariant();
            var act = action?.ToLowerInvariant();

            switch (cmd)
            {
                case "service":
                    // Under "service" the key segment chooses the operation. Most handlers get the
                    // posted data, and a few get the context, the action segment or the uploaded
                    // file.
                    switch (param)
                    {
                        case "getexcelsheetnames":
                            return StiExcelImportHelper.GetExcelSheetNames(postData);

                        case "getexceldata":
                            return StiExcelImportHelper.GetExcelData(postData);

                        case "thumbnail":
                            return StiNavigatorServiceActions.ReportThumbnail(context, postData);

                        case "smallthumbnail":
                            // The small and very big thumbnails take their input from the action
                            // segment of the path, not from the posted data.
                            return StiNavigatorServiceActions.ReportSmallThumbnail(context, action);

                        case "verybigthumbnail":
                            return StiNavigatorServiceActions.ReportVeryBigThumbnail(context, action);

                        case "savereportthumbnail":
                            return StiNavigatorServiceActions.SaveReportThumbnail(postData);

                        case "qrcode":
                            return StiNavigatorServiceActions.GetQRCode(postData);

                        case "tinykey":
                            return StiNavigatorServiceActions.GetTinyKeyFromFullKey(postData);

                        case "anonymoussession":
                            return StiNavigatorServiceActions.GetAnonymousSession(postData);
                        case "cloudexport":
                            return StiNavigatorServiceActions.CloudExport(postData);

                        case "variables":
                            return StiNavigatorServiceActions.Variables(postData);

                        case "login":
                            return StiNavigatorServiceActions.Login(postData);

                        case "encodestring":
                            return StiNavigatorServiceActions.GetEncodingString(postData);

                        case "file":
                            // File operations need a third segment, e.g. service/file/upload.
                            // Download and testdownload share one handler and differ only in the
                            // boolean flag.
                            switch (act)
                            {
                                case "upload":
                                    return StiNavigatorFileActions.Upload(postData, file);

                                case "download":
                                    return StiNavigatorFileActions.Download(context, postData, false);

                                case "view":
                                    return StiNavigatorFileActions.View(context, postData);

                                case "duplicate":
                                    return StiNavigatorFileActions.Duplicate(postData);

                                case "testdownload":
                                    return StiNavigatorFileActions.Download(context, postData, true);

                                case "imgtobase64":
                                    return StiNavigatorFileActions.ImageToBase64(file);
                            }
                            break;
                    }
                    break;

                // The key segment goes both into the redirect query string and into the
                // password-reset call.
                case "resetpassword":
                    context.Response.Redirect("/Main.aspx?reset=" + key, true);
                    StiRestUserCommands.ResetPasswordComplete(HttpMethod.PUT, key, null);
                    break;

                case "activate":
                    // Activation for the key is completed before the browser is redirected to the
                    // site root.
                    StiRestUserCommands.ActivationComplete(HttpMethod.PUT, key);
                    context.Response.Redirect("/", true);
                    break;
            }

            // This is reached for an empty or unknown command, an unknown service key or file
            // action, and from the reset and activate branches if execution continues past them.
            return new StiSystemCommands.Exception(StiNotice.IsNotRecognized("Command")).SaveToString();
        }

        #region Methods
        /// <summary>
        /// Handles requests.
        /// </summary>
        /// <param name="context">Instance of the class that implements the IHttpHandler interface that process requests (for example HTTP).</param>
        /// <returns>Result of request processing in the format JSON or XML.</returns>
        public static string ProcessRequest(HttpContext context)
        {
            // The server's settings (the site's web configuration) before any action reaches its storage.
            StiServerConfigFromWebLoader.Load();
            // A command such as "service/file/upload" becomes three segments; any fourth or later
            // segment is ignored.
            string command = context.Request.QueryString["command"];
            // With no command the array is empty, so all three segments are passed as null and the
            // request ends in the not-recognized result.
            var commandParams = string.IsNullOrEmpty(command) ? new string[0] : command.Split('/');

            HttpPostedFile file = null;
            // Only the first uploaded file is forwarded.
            if (context.Request.Files.Count > 0)
                file = context.Request.Files.Get(0);

            string param = context.Request.Form["param"];
            // When the form field is absent or empty, the whole raw body is read and decoded with
            // the request's content encoding.
            if (string.IsNullOrEmpty(param))
            {
                byte[] data = context.Request.BinaryRead(context.Request.ContentLength);
                param = context.Request.ContentEncoding.GetString(data);
            }

            return ProcessCommand(context,
                commandParams.Length > 0 ? commandParams[0] : null,
                commandParams.Length > 1 ? commandParams[1] : null,
                commandParams.Length > 2 ? commandParams[2] : null,
                param,
                file);
        }
        #endregion
    }
}
