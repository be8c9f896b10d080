/*
 * Serves the shared item named by the shareKey request parameter. It resolves the key, reads the
 * item's share level, gets a session key that fits that level, and then redirects reports, gives a
 * report to the share viewer control, or writes the item's stored bytes as the response. Each
 * failure ends the response with a small HTML error box. Page_Load does this only on the first
 * load. StiCloudReportsShareViewer_GetReport checks the item again, using the session and item
 * keys sent back in the viewer's form values. All ResponseBuffer overloads lead to one method,
 * which writes a buffer and ends the response.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Web;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web;

namespace Navigator.Web
{
    public partial class Share : System.Web.UI.Page
    {
        #region Methods
        /// <summary>
        /// The query string is checked first. Params also searches form fields, cookies and server
        /// variables, so the value can come from any of them. The result is null when the key is
        /// found nowhere.
        /// </summary>
        private string GetRequestParam(string key)
        {
            return this.Page.Request.QueryString[key] ?? this.Page.Request.Params[key];
        }

        /// <summary>
        /// Builds a centered HTML box with an error icon and the encoded message, then ends the
        /// response with it. The icon is inlined as a base64 data URL. If the embedded image is
        /// missing, the img src stays empty. It always returns true, and no caller reads the value.
        /// </summary>
        private bool ResponseSharedResourceNotFoundError(string message)
        {
            var assembly = typeof(DorlaRelViewer).Assembly;
            var imageUrl = string.Empty;
            var imgStream = assembly.GetManifestResourceStream("Stimulsoft.Report.Web.Viewer.Images.MsgFormError.png");
            if (imgStream != null)
            {
                // The manifest stream is copied into memory so its bytes can be base64-encoded in
                // one call.
                var ms = new MemoryStream();
                imgStream.CopyTo(ms);
                var image = ms.ToArray();
                ms.Dispose();
                imgStream.Dispose();
                imageUrl = string.Format("data:image/png;base64,{0}", Convert.ToBase64String(image));
            }

            // MessageForm
            var error = "<div style='";
            error += "width: 380px; margin-left: -175px; margin-top: -20px; top: 50%; left: 50%; position: absolute; ";
            error += "border: 1px solid #c6c6c6; -moz-box-shadow: 0px 0px 7px rgba(0,0,0,0.6); -webkit-box-shadow: 0px 0px 7px rgba(0,0,0,0.6); ";
            error += "box-shadow: 0 0 7px rgba(0,0,0,0.3); padding: 20px; 50px 20px; 50px' >";
            error += "<table><tr><td><img src=\"" + imageUrl + "\" /></td>";
            error += "<td style='font-family: Arial; font-size: 14px; padding-left: 10px;'>An error occurred while loading the shared resource. ";
            // Encoding stops exception text from being read as markup.
            error += HttpUtility.HtmlEncode(message) + "</td></tr></table>";
            error += "</div>";

            var buffer = Encoding.Default.GetBytes(error);
            // No file name and no cache flag are passed, so the error is sent with no-cache,
            // no-store headers.
            this.ResponseBuffer(buffer, contentType: "text/html");

            return true;
        }

        /// <summary>
        /// Text goes out as UTF-8 and, unlike the error box, with year-long public caching.
        /// </summary>
        private void ResponseString(string message, string contentType)
        {
            var buffer = Encoding.UTF8.GetBytes(message);
            this.ResponseBuffer(buffer, enableBrowserCache: true, contentType: contentType);
        }

        /// <summary>
        /// Inline form: with no file name, the cache headers depend on enableBrowserCache.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, bool enableBrowserCache = false, string contentType = null)
        {
            this.ResponseBuffer(buffer, fileName: null, enableBrowserCache: enableBrowserCache, contentType: contentType);
        }

        /// <summary>
        /// Attachment form: because a file name is given, the cache flag passed here is never read.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, string fileName, string contentType = null)
        {
            this.ResponseBuffer(buffer, fileName, enableBrowserCache: false, contentType: contentType);
        }

        /// <summary>
        /// Writes the whole buffer as the only body of the response and ends it. With a file name
        /// it is sent as an attachment and no cache headers are added. Without one it is cached
        /// publicly for a year or not stored at all. Any exception from flushing or ending is
        /// swallowed, but for the abort with which End ends the page.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, string fileName, bool enableBrowserCache = false, string contentType = null)
        {
            this.Page.Response.Buffer = true;
            this.Page.Response.ClearContent();
            this.Page.Response.ClearHeaders();
            // Headers were just cleared, so this length is the only one sent, and it counts bytes,
            // for example 2048 for a 2 KB buffer.
            this.Page.Response.AddHeader("Content-Length", buffer.Length.ToString());
            // A null content type falls back to a generic binary type.
            this.Page.Response.ContentType = contentType ?? "application/octet-stream";
            this.Page.Response.ContentEncoding = Encoding.UTF8;

            if (fileName != null)
            {
                this.Page.Response.AddHeader("Content-Disposition", string.Format("attachment;filename=\"{0}\"", fileName));
            }
            else
            {
                // 31536000 seconds is 365 days, the same span as the one-year Expires set below.
                this.Page.Response.AddHeader("Cache-Control", enableBrowserCache ? "public, max-age=31536000" : "no-cache, no-store");
                if (enableBrowserCache)
                {
                    Page.Response.Cache.SetExpires(DateTime.Now.AddYears(1));
                    Page.Response.Cache.SetCacheability(HttpCacheability.Public);
                }
                else
                {
                    Page.Response.Cache.SetAllowResponseInBrowserHistory(false);
                    Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    Page.Response.Cache.SetNoStore();
                    Page.Response.Cache.SetExpires(DateTime.Now);
                }
            }

            this.Page.Response.BinaryWrite(buffer);
            try
            {
                // Flushing depends on a global option, but End runs either way.
                if (StiOptions.Web.AllowUseResponseFlush) Page.Response.Flush();
                Page.Response.End();
            }
            // End ends the page by aborting its thread; under Mono the catch-all below can stop that abort.
            catch (System.Threading.ThreadAbortException) { throw; }
            catch { }
        }

        /// <summary>
        /// Takes the first comma-separated key and trims it, so " a1 ,b2" gives "a1". Null or empty
        /// input gives an empty string.
        /// </summary>
        private string CorrectShareKey(string shareKey)
        {
            var keys = string.IsNullOrEmpty(shareKey) ? new string[0] : shareKey.Split(',');
            if (keys.Length == 0) return string.Empty;

            return keys[0].Trim();
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip all of this and are left to the viewer control.
            if (this.Page != null && !this.Page.IsPostBack)
            {
                // With no shareKey nothing is written, and the page renders as it is.
                var itemKey = GetRequestParam("shareKey");
                string sessionKey = null;

                if (!string.IsNullOrEmpty(itemKey))
                {
                    // The first part is the key and the optional second part is the action. For
                    // example, "abc/download" gives the key "abc" and the action "download".
                    var keys = string.IsNullOrEmpty(itemKey) ? new string[0] : itemKey.Split('/');
                    if (keys.Length == 0)
                    {
                        this.ResponseSharedResourceNotFoundError("The share key is empty.");
                        return;
                    }

                    // A key part such as "abc,def" becomes "abc".
                    var shareKey = CorrectShareKey(keys[0]);

                    // The length test uses the whole parameter, action included. For example,
                    // "abc/download" is 12 characters, so its key is expanded as a short key.
                    if (!string.IsNullOrEmpty(itemKey) && itemKey.Length < 32)
                    {
                        try
                        {
                            // The server's settings (the site's web configuration) before the tiny key reaches its storage.
                            StiServerConfigFromWebLoader.Load();
                            shareKey = TinyKey.GetFullKeyFromShortKey(shareKey);
                        }
                        catch (Exception ex)
                        {
                            // Failures while loading settings or expanding the key are shown as
                            // the error text.
                            this.ResponseSharedResourceNotFoundError(ex.Message);
                            return;
                        }

                        // An expanded key that is empty is rejected before any item lookup.
                        if (StiKeyHelper.IsEmptyKey(shareKey))
                        {
                            this.ResponseSharedResourceNotFoundError("The item key is empty.");
                            return;
                        }
                    }

                    // Only "download" is ever tested, so any other second part behaves like
                    // "show".
                    var shareAction = keys.Length > 1 ? keys[1] : "show";

                    var commandGetShareInfo = new StiItemCommands.GetShareInfo
                    {
                        ItemKey = shareKey
                    };
                    // The share level is read from the command object that RunCommand returns.
                    // Null means sharing is not set up for the item.
                    commandGetShareInfo = (StiItemCommands.GetShareInfo)StiCommandToServer.RunCommand(commandGetShareInfo);

                    if (commandGetShareInfo.ResultShareLevel == null)
                    {
                        this.ResponseSharedResourceNotFoundError("The specified item is not using sharing.");
                        return;
                    }

                    // Private is rejected. Registered and Team levels reuse the caller's own
                    // session key. Public logs in as a guest to obtain a session key.
                    if (commandGetShareInfo.ResultShareLevel == StiShareLevel.Private)
                    {
                        this.ResponseSharedResourceNotFoundError("The specified item is not shared.");
                        return;
                    }
                    else if (commandGetShareInfo.ResultShareLevel == StiShareLevel.Registered ||
                             commandGetShareInfo.ResultShareLevel == StiShareLevel.Team)
                    {
                        // The caller's own session key is used, so a caller without one gets null
                        // here.
                        sessionKey = StiRequestParamsHelper.Get()?.GetString("sessionkey");
                    }
                    else if (commandGetShareInfo.ResultShareLevel == StiShareLevel.Public)
                    {
                        // Logs in anonymously with the encoded guest key, which is created if it
                        // does not exist yet. If the result is not a Login command, the session
                        // key is null.
                        sessionKey = (StiCommandToServer.RunCommand(new StiUserCommands.Login
                        {
                            AuthType = StiServerAuthType.Anonymous,
                            OAuthId = StiGuestKeyHelper.EncodeKey(StiServerFile.GuestKey.GetOrCreateGuestKey())
                        }) as StiUserCommands.Login)?.ResultSessionKey;
                    }

                    // An empty session key skips everything below, including for share levels not
                    // handled above, so the page renders with no item and no error.
                    if (!string.IsNullOrEmpty(sessionKey))
                    {
                        var commandGetItem = new StiItemCommands.Get
                        {
                            ItemKey = shareKey,
                            SessionKey = sessionKey
                        };
                        commandGetItem = (StiItemCommands.Get)StiCommandToServer.RunCommand(commandGetItem);
                        // A null item ends the page with an error before any type checks.
                        if (commandGetItem.ResultItem == null)
                        {
                            this.ResponseSharedResourceNotFoundError("The item is empty.");
                            return;
                        }

                        if (commandGetItem.ResultItem is StiReportTemplateItem || commandGetItem.ResultItem is StiReportSnapshotItem)
                        {
                            if (shareAction != "download")
                            {
                                // Reports are redirected to the same path with "/s/" replaced by
                                // "/ss/". From the "share" position, the query loses everything up
                                // to and including the next '&', or up to its end when none follows.
                                // For example, "?shareKey=x&a=1" becomes "?a=1". The query is
                                // appended only when both "share" and "&" are present.
                                var newAbsPath = this.Page.Request.Url.AbsolutePath.Replace("/s/", "/ss/");
                                var query = this.Page.Request.Url.Query;

                                var shareIndex = query.IndexOf("share");
                                if (shareIndex >= 0 && query.IndexOf("&") >= 0)
                                {
                                    // For "?a=1&shareKey=x" the only '&' comes before "share", so
                                    // the tail from "share" onward is cut and "?a=1&" is appended.
                                    var ampIndex = query.IndexOf("&", shareIndex);
                                    newAbsPath += query.Remove(shareIndex, (ampIndex >= 0 ? ampIndex + 1 : query.Length) - shareIndex);
                                }

                                // Snapshots always redirect. Templates redirect only when they
                                // hold no dashboards, so dashboard templates stay on this page.
                                if (commandGetItem.ResultItem is StiReportSnapshotItem)
                                {
                                    this.Page.Response.Redirect(newAbsPath);
                                    return;
                                }
                                else
                                {
                                    var commandGetReportInfo = new StiReportCommands.GetReportInfo()
                                    {
                                        ReportTemplateItemKey = shareKey,
                                        SessionKey = sessionKey
                                    };
                                    // Only the dashboard flag of the report info is used.
                                    if (!((StiReportCommands.GetReportInfo)StiCommandToServer.RunCommand(commandGetReportInfo)).ResultContainsDashboards)
                                    {
                                        this.Page.Response.Redirect(newAbsPath);
                                        return;
                                    }                                    
                                }
                            }
                        }

                        // Checked after the redirects, so only file items and report items get
                        // past this point.
                        if (!(commandGetItem.ResultItem is StiFileItem) && !(commandGetItem.ResultItem is StiReportTemplateItem) && !(commandGetItem.ResultItem is StiReportSnapshotItem))
                        {
                            this.ResponseSharedResourceNotFoundError("The specified item is not intended for sharing.");
                            return;
                        }

                        // For example, an item named "Sales" gives the title "Sales - Viewer".
                        if (!string.IsNullOrEmpty(commandGetItem.ResultItem.Name))
                            this.Page.Title = commandGetItem.ResultItem.Name + " - Viewer";

                        // Snapshots and templates without dashboards were already redirected, so
                        // this is true only for dashboard templates that are being shown.
                        var isReportOrSnapshot =
                            shareAction != "download" && 
                            (commandGetItem.ResultItem is StiReportTemplateItem || commandGetItem.ResultItem is StiReportSnapshotItem);

                        // For Registered or Team shares, the viewer control renders the report
                        // itself. The report is supplied later by the GetReport handler, using the
                        // client's parameters.
                        if ((commandGetShareInfo.ResultShareLevel == StiShareLevel.Registered ||
                             commandGetShareInfo.ResultShareLevel == StiShareLevel.Team) &&
                            isReportOrSnapshot)
                        {
                            return;
                        }

                        var commandGetResource = new StiItemResourceCommands.Get
                        {
                            ItemKey = shareKey,
                            SessionKey = sessionKey
                        };
                        // The item's stored bytes are fetched with the same session key.
                        commandGetResource = (StiItemResourceCommands.Get)StiCommandToServer.RunCommand(commandGetResource);

                        // Only null is rejected. An empty array passes this check and is written
                        // below as an empty body.
                        if (commandGetResource.ResultResource == null)
                        {
                            this.ResponseSharedResourceNotFoundError("The specified resource was not found.");
                            return;
                        }

                        if (isReportOrSnapshot && commandGetResource.ResultResource != null && commandGetResource.ResultResource.Length > 0)
                        {
                            // Public dashboard templates are set on the viewer here, while
                            // Registered and Team shares are left to the GetReport handler.
                            StiCloudReportsShareViewer.Report = this.GetReportFromResource(commandGetResource.ResultResource, commandGetItem.ResultItem, sessionKey);
                            // see StiCloudReportsShareViewer_GetReport
                            return;
                        }

                        // Items that are not files keep text/xml with no extension. File types map
                        // to a MIME type and an extension, for example Pdf gives "application/pdf"
                        // and "pdf". Unmapped types get a binary type and no extension.
                        var contentType = "text/xml";
                        var fileExt = "";
                        var fileItem = commandGetItem.ResultItem as Stimulsoft.Server.Objects.StiFileItem;
                        if (fileItem != null)
                        {
                            switch (fileItem.FileType)
                            {
                                case StiFileType.Pdf: contentType = "application/pdf"; fileExt = "pdf"; break;
                                case StiFileType.Xps: contentType = "application/vnd.ms-xpsdocument"; fileExt = "xps"; break;
                                case StiFileType.Pptx: contentType = "application/vnd.ms-powerpoint"; fileExt = "ppt"; break;
                                case StiFileType.Html: contentType = "text/html"; fileExt = "html"; break;
                                case StiFileType.Text: contentType = "text/plain"; fileExt = "txt"; break;
                                case StiFileType.Rtf: contentType = "application/msword"; fileExt = "rtf"; break;
                                case StiFileType.Csv: contentType = "application/vnd.ms-excel"; fileExt = "csv"; break;
                                case StiFileType.Excel2007: contentType = "application/vnd.ms-excel"; fileExt = "xlsx"; break;
                                case StiFileType.ImagePng: contentType = "image/png"; fileExt = "png"; break;
                                case StiFileType.Docx: contentType = "application/msword"; fileExt = "docx"; break;
                                case StiFileType.Json: contentType = "application/json"; fileExt = "json"; break;
                                case StiFileType.Xml: contentType = "text/xml"; fileExt = "xml"; break;
                                case StiFileType.Xsd: contentType = "text/xml"; fileExt = "xsd"; break;
                                default: contentType = "application/octet-stream"; break;
                            }
                        }

                        if (shareAction != "download")
                        {
                            // ResponseBuffer ends the response, so the download code below runs
                            // only for the "download" action.
                            ResponseBuffer(commandGetResource.ResultResource, contentType: contentType);
                        }

                        // Extensions add up: a template named "Sales" downloads as "Sales.mrt",
                        // and a Pdf file named "Report" downloads as "Report.pdf".
                        var name = commandGetItem.ResultItem.Name;
                        if (commandGetItem.ResultItem is Stimulsoft.Server.Objects.StiReportTemplateItem) name += ".mrt";
                        if (commandGetItem.ResultItem is Stimulsoft.Server.Objects.StiReportSnapshotItem) name += ".mdc";

                        // The file name makes the response an attachment, so the browser saves it
                        // instead of showing it.
                        ResponseBuffer(commandGetResource.ResultResource, !string.IsNullOrEmpty(fileExt) ? name + "." + fileExt : name, contentType);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the base64-encoded JSON in the "dorlarel_parameters" form value. It uses its
        /// sessionkey and itemkey to get the item again before loading it into e.Report. If the
        /// form value, either key or the item is missing, or the item is not a report, e.Report is
        /// left unset.
        /// </summary>
        protected void StiCloudReportsShareViewer_GetReport(object sender, StiReportDataEventArgs e)
        {
            // The plan is "Trial" when StiVersionX.IsSvr is true, and null otherwise.
            e.RequestParams.CloudPlanIdent = StiVersionX.IsSvr ? "Trial" : null;

            var hash = e.RequestParams.FormValues;
            if (hash != null && hash["dorlarel_parameters"] != null)
            {
                // The value is decoded from base64 to UTF-8 text, then parsed as JSON into a
                // Hashtable. For example, encoded {"sessionkey":"s","itemkey":"i"} gives both
                // keys. Malformed base64 or JSON throws out of this handler.
                var paramsValue = Newtonsoft.Json.JsonConvert.DeserializeObject<Hashtable>(Encoding.UTF8.GetString(Convert.FromBase64String((string)hash["dorlarel_parameters"])));
                // The as cast gives null for a missing or non-string value, which skips the
                // lookup.
                var sessionKey = paramsValue["sessionkey"] as string;
                var itemKey = paramsValue["itemkey"] as string;
                if (sessionKey != null && itemKey != null)
                {
                    //Check permissions
                    var commandGetItem = new StiItemCommands.Get
                    {
                        ItemKey = itemKey,
                        SessionKey = sessionKey
                    };
                    // Reading the item with the sent session key serves as the permission check. A
                    // null item leaves e.Report unset.
                    commandGetItem = (StiItemCommands.Get)StiCommandToServer.RunCommand(commandGetItem);
                    if (commandGetItem.ResultItem != null)
                    {
                        if (commandGetItem.ResultItem is StiReportTemplateItem || commandGetItem.ResultItem is StiReportSnapshotItem)
                        {
                            var commandGetResource = new StiItemResourceCommands.Get
                            {
                                ItemKey = itemKey,
                                SessionKey = sessionKey
                            };
                            commandGetResource = (StiItemResourceCommands.Get)StiCommandToServer.RunCommand(commandGetResource);

                            if (commandGetResource.ResultResource != null && commandGetResource.ResultResource.Length > 0)
                            {
                                e.Report = this.GetReportFromResource(commandGetResource.ResultResource, commandGetItem.ResultItem, sessionKey);
                            }
                            else
                            {
                                // A missing or empty resource sends a plain-text error instead of
                                // a report and ends the response.
                                ResponseString("ServerError: The specified resource was not found.", "text/plain");
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Templates are loaded as report definitions, and their data is registered when they have
        /// attached items. Any other item is loaded as a rendered document. In both callers that
        /// other item is a snapshot.
        /// </summary>
        private StiReport GetReportFromResource(byte[] resourceContent, StiItem item, string sessionKey)
        {
            var report = new StiReport();

            if (item is StiReportTemplateItem)
            {
                report.Load(resourceContent);
                var tepmlateItem = item as StiReportTemplateItem;
                if (tepmlateItem.AttachedItems != null && tepmlateItem.AttachedItems.Count > 0)
                {
                    // The shared template's attached items give their data, as the server's own render registers them.
                    StiDataWorker.Report.RegisterData(report, tepmlateItem.AttachedItems, SessionKey.Do(sessionKey).UserKey);
                }

                return report;
            }

            report.LoadDocument(resourceContent);
            return report;
        }
    }
}
