namespace Stimulsoft.Client.Web.NavigatorActions
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Web;
    using Newtonsoft.Json;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Client.Web.Helper;
    using Stimulsoft.Report;
    using Stimulsoft.Report.BarCodes;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Server;
    using Stimulsoft.Server.Connect;
    using Stimulsoft.Server.Objects;

    /// <summary>
    /// The service actions of the navigator (ActionsHandler, "service/..."): the reports' thumbnails, QR codes,
    /// tiny keys, sessions, exports and variables, each through the server's commands. The posted data is the JSON
    /// of the command (or of the action's parameters); the answer is the command's JSON or the action's text.
    /// </summary>
    internal static class StiNavigatorServiceActions
    {
        #region Thumbnails
        /// <summary>
        /// The big thumbnail of a report (posted: ItemKey, SessionKey), answered as the preview of its first page
        /// (SVG) or, for an item with its own image, the image as a data URI.
        /// </summary>
        internal static string ReportThumbnail(HttpContext context, string data)
        {
            try
            {
                var command = new StiReportCommands.GetThumbnail { Type = StiThumbnailType.Big };
                JsonConvert.PopulateObject(data, command);

                var content = GetThumbnailContent(command);
                if (content == null)
                    return ShowErrorMessage(StiNoticeConverter.Convert(command.ResultNotice));

                return StiPreviewHelper.GetSnapshotPreview(content);
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// The small thumbnail of the report whose key is the third segment of the command; the session key is
        /// the query's "sessionKey". Answers the image itself.
        /// </summary>
        internal static string ReportSmallThumbnail(HttpContext context, string itemKey)
        {
            return ReportThumbnailImage(context, itemKey, StiThumbnailType.Small);
        }

        /// <summary>
        /// The very big thumbnail of the report whose key is the third segment of the command.
        /// </summary>
        internal static string ReportVeryBigThumbnail(HttpContext context, string itemKey)
        {
            return ReportThumbnailImage(context, itemKey, StiThumbnailType.VeryBig);
        }

        private static string ReportThumbnailImage(HttpContext context, string itemKey, StiThumbnailType type)
        {
            try
            {
                var command = new StiReportCommands.GetThumbnail
                {
                    Type = type,
                    ItemKey = itemKey,
                    SessionKey = context.Request.QueryString["sessionKey"]
                };

                var content = GetThumbnailContent(command);
                if (content == null)
                    return ShowErrorMessage(StiNoticeConverter.Convert(command.ResultNotice));

                // A thumbnail kept as a page is answered as its preview (SVG); an image as it is.
                if (StiImageHelper.IsImage(content))
                    return StiNavigatorFileActions.GetImage(context, content);

                return StiPreviewHelper.GetSnapshotPreview(content);
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }

        private static byte[] GetThumbnailContent(StiReportCommands.GetThumbnail command)
        {
            var result = StiCommandToServer.RunCommand(command) as StiReportCommands.GetThumbnail;
            if (result != null)
                command.ResultNotice = result.ResultNotice;

            return result?.ResultThumbnail?.Content;
        }

        /// <summary>
        /// Saves the thumbnail of a report (posted: the command's ItemKey, SessionKey, Type and Content, Base64).
        /// </summary>
        internal static string SaveReportThumbnail(string data)
        {
            return RunCommand(new StiReportCommands.SaveThumbnail(), data);
        }
        #endregion

        #region QR code
        /// <summary>
        /// The QR code of the posted text, as a PNG data URI.
        /// </summary>
        internal static string GetQRCode(string data)
        {
            try
            {
                // 200 hundredths of an inch: a code of two inches.
                var report = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
                var barCode = new StiBarCode(new RectangleD(0, 0, 200, 200))
                {
                    BarCodeType = new StiQRCodeBarCodeType(),
                    Code = new StiBarCodeExpression(data ?? string.Empty)
                };
                report.Pages[0].Components.Add(barCode);

                var zoom = 1f;
                using (var image = barCode.GetImage(ref zoom))
                using (var stream = new MemoryStream())
                {
                    image.Save(stream, ImageFormat.Png);
                    return "data:image/png;base64," + Convert.ToBase64String(stream.ToArray());
                }
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }
        #endregion

        #region Keys and sessions
        /// <summary>
        /// The short (tiny) key of the posted full key of a report item, made the first time it is asked.
        /// </summary>
        internal static string GetTinyKeyFromFullKey(string data)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(data))
                    return ShowErrorMessage("The key is not specified!");

                return TinyKey.GetOrGenerateShortKeyFromFullKey(data.Trim(), StiTinyKeyDocType.ReportsItem);
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Signs in anonymously (the posted data may add the login's fields, such as the device).
        /// </summary>
        internal static string GetAnonymousSession(string data)
        {
            var command = new StiUserCommands.Login();
            if (!string.IsNullOrEmpty(data))
                JsonConvert.PopulateObject(data, command);

            command.AuthType = StiServerAuthType.Anonymous;
            return RunCommand(command, null);
        }

        /// <summary>
        /// Signs in with the posted login (user name and password, or a token).
        /// </summary>
        internal static string Login(string data)
        {
            return RunCommand(new StiUserCommands.Login(), data);
        }

        /// <summary>
        /// The posted text as Base64 of its UTF-8 bytes.
        /// </summary>
        internal static string GetEncodingString(string data)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(data ?? string.Empty));
        }
        #endregion

        #region Reports
        /// <summary>
        /// Exports a report on the server (posted: the export command).
        /// </summary>
        internal static string CloudExport(string data)
        {
            return RunCommand(new StiReportCommands.Export(), data);
        }

        /// <summary>
        /// The variables (parameters) of a report template (posted: ReportTemplateItemKey, SessionKey).
        /// </summary>
        internal static string Variables(string data)
        {
            return RunCommand(new StiReportCommands.GetParameterInfos(), data);
        }
        #endregion

        #region Helpers
        private static string RunCommand(StiCommand command, string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                    JsonConvert.PopulateObject(data, command);

                return StiCommandToServer.RunCommand(command).SaveToString();
            }
            catch (Exception ex)
            {
                return ShowErrorMessage(ex.Message);
            }
        }

        private static string ShowErrorMessage(string message)
        {
            return "{\"ResultSuccess\": false, \"Error\": " + JsonConvert.ToString(message ?? string.Empty) + "}";
        }
        #endregion
    }
}
