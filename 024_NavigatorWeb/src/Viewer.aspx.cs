/*
 * Serves a report viewer page that fetches a report template or rendered snapshot from the report
 * server, using keys posted in the form. It then either hands the report to the embedded viewer
 * control or exports it straight into the response. On a first load that posts a theme name,
 * Page_Load reads the form through GetViewerParameters, applies theme, localization and title, and
 * calls GetReportFromServer. When a view or export type is asked for, the report is rendered if
 * needed and written by the matching export service into a memory stream. ResponseAs then sends
 * that stream with headers that choose between download and inline display. Server errors end the
 * response with ServerError text in place of a report.
 */
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using Stimulsoft.Server;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;

namespace Navigator.Web
{
    public partial class Viewer : Page
    {
        #region Methods
        /// <summary>
        /// Copies every posted form field into a hashtable keyed by field name, so later code can
        /// test fields with Contains and read them by indexer; query string values are not
        /// included.
        /// </summary>
        private Hashtable GetViewerParameters()
        {
            Hashtable parameters = new Hashtable();
            var formData = Page.Request.Form.AllKeys;
            if (formData != null || formData.Length > 0)
                for (int i = 0; i < formData.Length; i++)
                    parameters[formData[i]] = Page.Request.Form[formData[i]];
            return parameters;
        }
        #endregion

        #region Event handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // Applies the server's configured viewer timeout on every load, postbacks included,
            // before any report work happens.
            StiCloudReportsWebViewer.RequestTimeout = StiServerConfig.System.RequestTimeoutViewer;

            // Setup runs only on the first request and only when the client posted a themeName
            // field; postbacks and requests without that field leave the viewer as the markup
            // declares it.
            if (Page != null && !Page.IsPostBack && Page.Request.Form.Get("themeName") != null)
            {
                var parameters = GetViewerParameters();

                // The client names its theme (Office2013WhiteBlue…); the viewer's theme is the one whose name begins it.
                if (parameters.Contains("themeName"))
                    foreach (DorlaRelViewerTheme theme in Enum.GetValues(typeof(DorlaRelViewerTheme)))
                        if ((parameters["themeName"] as string).StartsWith(theme.ToString())) StiCloudReportsWebViewer.Theme = theme;

                // The posted name becomes a path under Localization/, so a localizationName of en
                // gives Localization/en.xml.
                if (parameters.Contains("localizationName"))
                    StiCloudReportsWebViewer.Localization = "Localization/" + parameters["localizationName"]?.ToString() + ".xml";

                if (parameters.Contains("windowTitle"))
                    Page.Title = parameters["windowTitle"] as string;

                // dVers goes through Convert.ToBoolean, so it must be a true or false string;
                // other text throws here, where no handler in this page catches it.
                if (parameters.Contains("dVers"))
                {
                    if (Convert.ToBoolean(parameters["dVers"]))
                        Page.Title += " [Trial]";
                }

                // Request.Params also covers the query string, form, cookies and server variables,
                // and a viewType found there takes precedence over the posted exportType.
                string viewType = Page.Request.Params["viewType"];
                if (parameters.Contains("exportType") || !string.IsNullOrEmpty(viewType))
                {
                    // Lowercasing makes the switch below match regardless of case, so PDF becomes
                    // pdf.
                    viewType = (viewType ?? (parameters["exportType"] as string)).ToLower();
                    // A null report means keys or session were missing or the server returned no
                    // resource, and nothing is exported.
                    StiReport report = GetReportFromServer(parameters);

                    if (report != null)
                    {
                        // A template has to be rendered before it can be exported; snapshots
                        // loaded as documents and already rendered reports are exported as they
                        // are.
                        if (!report.IsRendered && !report.IsDocument)
                            report.Render(false);

                        MemoryStream stream = new MemoryStream();
                        StiExportService service = null;

                        string contentType = string.Empty;
                        string fileName = string.Empty;
                        StiExportSettings settings = null;

                        // Each supported type sets the export service, its default settings, the
                        // MIME type and the file extension; an unrecognised type leaves service
                        // null, so nothing is exported and the page is served without a report.
                        switch (viewType)
                        {
                            case "pdf":
                                service = new StiPdfExportService();
                                settings = new StiPdfExportSettings();
                                contentType = "application/pdf";
                                fileName = "pdf";
                                break;

                            case "xps":
                                service = new StiXpsExportService();
                                settings = new StiXpsExportSettings();
                                contentType = "application/vnd.ms-xpsdocument";
                                fileName = "xps";
                                break;

                            case "powerpoint":
                                service = new StiPpt2007ExportService();
                                settings = new StiPpt2007ExportSettings();
                                contentType = "application/vnd.ms-powerpoint";
                                fileName = "ppt";
                                break;

                            case "html":
                                service = new StiHtmlExportService();
                                settings = new StiHtmlExportSettings();
                                contentType = "text/html";
                                fileName = "html";
                                break;

                            case "text":
                                service = new StiTxtExportService();
                                settings = new StiTxtExportSettings();
                                contentType = "text/plain";
                                fileName = "txt";
                                break;

                            case "richtext":
                                service = new StiRtfExportService();
                                settings = new StiRtfExportSettings();
                                contentType = "application/msword";
                                fileName = "rtf";
                                break;

                            case "word":
                                service = new StiWord2007ExportService();
                                settings = new StiWord2007ExportSettings();
                                contentType = "application/msword";
                                fileName = "docx";
                                break;

                            case "opendocumentwriter":
                                service = new StiOdtExportService();
                                settings = new StiOdtExportSettings();
                                contentType = "application/vnd.oasis.opendocument.text";
                                fileName = "odt";
                                break;

                            case "excel":
                                service = new StiExcelExportService();
                                settings = new StiExcelExportSettings();
                                contentType = "application/vnd.ms-excel";
                                fileName = "xls";
                                break;

                            case "opendocumentcalc":
                                service = new StiOdsExportService();
                                settings = new StiOdsExportSettings();
                                contentType = "application/vnd.oasis.opendocument.spreadsheet";
                                fileName = "ods";
                                break;

                            case "data":
                                service = new StiDataExportService();
                                settings = new StiDataExportSettings();
                                contentType = "application/vnd.ms-excel";
                                fileName = "csv";
                                break;

                            case "image":
                                service = new StiImageExportService();
                                settings = new StiImageExportSettings();
                                contentType = "image/png";
                                fileName = "png";
                                break;
                        }

                        if (service != null)
                        {
                            service.ExportTo(report, stream, settings);
                            // The extension from the switch is appended to the report's file name,
                            // so a report aliased Sales Summary exported as pdf becomes
                            // SalesSummary.pdf once ResponseAs strips the spaces.
                            ResponseAs(Page, stream, contentType, GetReportFileName(report) + "." + fileName, viewType);
                        }
                    }
                }
                else
                    StiCloudReportsWebViewer.Report = GetReportFromServer(parameters);
            }
        }

        /// <summary>
        /// Prefers the alias unless it is null or only whitespace, then falls back to the report
        /// name, and finally to Report when that is empty too.
        /// </summary>
        private static string GetReportFileName(StiReport report)
        {
            var fileName = report.ReportAlias == null || report.ReportAlias.Trim().Length == 0 ? report.ReportName : report.ReportAlias;

            if (string.IsNullOrEmpty(fileName))
            {
                return "Report";
            }

            return fileName;
        }

        /// <summary>
        /// Fetches the stored resource for an item with the caller's session key and turns it into
        /// a StiReport. Returns null when the key or session is missing or the resource comes back
        /// empty. On failure it writes the error to the response and ends it.
        /// </summary>
        protected StiReport GetReportFromServer(Hashtable parameters)
        {
            try
            {
                string key = null;
                if (parameters["reportTemplateItemKey"] != null)
                {
                    key = parameters["reportTemplateItemKey"] as string;
                }
                // This check comes after the template key, so when both keys are posted the
                // snapshot key is the one fetched.
                if (parameters["reportSnapshotItemKey"] != null)
                {
                    key = parameters["reportSnapshotItemKey"] as string;
                }

                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(parameters["sessionKey"] as string))
                {
                    var commandGet = new StiItemResourceCommands.Get()
                    {
                        ItemKey = key,
                        SessionKey = parameters["sessionKey"] as string
                    };

                    // An empty versionKey and the literal text null are both treated as absent,
                    // and then no version is set on the command.
                    if (parameters.Contains("versionKey") && !string.IsNullOrEmpty(parameters["versionKey"] as string) && (parameters["versionKey"] as string) != "null")
                    {
                        commandGet.VersionKey = parameters["versionKey"] as string;
                    }

                    // RunCommand returns the command with its results filled in, and
                    // ResultResource holds the item's bytes.
                    commandGet = StiCommandToServer.RunCommand(commandGet) as StiItemResourceCommands.Get;
                    if (commandGet.ResultResource != null && commandGet.ResultResource.Length > 0)
                    {
                        StiReport report = new StiReport();

                        // The branch depends only on whether a template key was posted: Load reads
                        // a template, while LoadDocument reads an already rendered document.
                        if (parameters["reportTemplateItemKey"] != null)
                        {
                            report.Load(commandGet.ResultResource);
                            if (parameters["attachedItems"] != null)
                            {
                                // The attached items that the session may get give their data to the report, as the server's own render registers them.
                                var sessionKey = parameters["sessionKey"] as string;
                                // attachedItems is a JSON array of item keys, such as ["k1","k2"];
                                // a key is kept only if a Get command for it succeeds under this
                                // session, and the keys that remain are registered with the user
                                // key looked up from the session.
                                var attachedItems = JsonConvert.DeserializeObject<List<string>>(parameters["attachedItems"] as string)
                                    .Where(itemKey => StiCommandToServer.RunCommand(new StiItemCommands.Get { ItemKey = itemKey, SessionKey = sessionKey }).ResultSuccess).ToList();
                                StiDataWorker.Report.RegisterData(report, attachedItems, SessionKey.Do(sessionKey).UserKey);
                            }
                        }
                        else
                        {
                            report.LoadDocument(commandGet.ResultResource);
                        }

                        return report;
                    }
                }
            }
            catch (StiServerException ex)
            {
                // When a server exception carries a notice, that notice is converted to text and
                // used instead of the message; either one is HTML-encoded before it is written.
                Page.Response.Write("ServerError:" + HttpUtility.HtmlEncode((ex.Notice == null) ? ex.Message : StiNoticeConverter.Convert(ex.Notice)));
                // Response.End stops the request, so the null return below is reached only when no
                // error occurred and no report was produced.
                Page.Response.End();
            }
            catch (Exception ex)
            {
                // Any other exception reports just its encoded message, with a space after the
                // colon, unlike the branch above.
                Page.Response.Write("ServerError: " + HttpUtility.HtmlEncode(ex.Message));
                Page.Response.End();
            }

            return null;
        }

        /// <summary>
        /// Replaces the whole response with the exported bytes and then finishes the request, so no
        /// page markup follows the file.
        /// </summary>
        public static void ResponseAs(Page page, MemoryStream stream, string contentType, string fileName, string viewType)
        {
            // Spaces are removed because the name goes into the Content-Type and
            // Content-Disposition headers.
            fileName = fileName.Replace(" ", "");

            page.Response.Buffer = true;
            page.Response.ClearContent();
            page.Response.StatusCode = 200;

            if (StiOptions.Web.ClearResponseHeaders)
                page.Response.ClearHeaders();

            // Office, OpenDocument and data exports are sent as attachments, which the browser
            // downloads; pdf, xps, html, text and image exports are sent inline.
            if (viewType == "powerpoint" ||
                viewType == "richtext" ||
                viewType == "word" ||
                viewType == "opendocumentwriter" ||
                viewType == "excel" ||
                viewType == "opendocumentcalc" ||
                viewType == "data")
            {
                // The file name is also put into the Content-Type value, so a word export gives
                // application/msword;SalesSummary.docx;.
                page.Response.ContentType = $"{contentType};{fileName};";
                page.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + fileName + "\"");
            }
            else
            {
                if (contentType != "application/html")
                    page.Response.ContentType = contentType;

                page.Response.AddHeader("Content-Disposition", "inline");
            }

            // Marks the result as public and cacheable for sixty seconds from now.
            page.Response.Cache.SetExpires(DateTime.Now.AddSeconds(60.0));
            page.Response.Cache.SetCacheability(HttpCacheability.Public);
            page.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // The length is taken from the same stream that ToArray copies below, so the header
            // matches the bytes written.
            page.Response.AddHeader("Content-Length", stream.Length.ToString());
            page.Response.BinaryWrite(stream.ToArray());

            // The library option decides whether two garbage collections run once the bytes are
            // written.
            if (StiOptions.Web.AllowGCCollect)
            {
                GC.Collect();
                GC.Collect();
            }

            try
            {
                if (StiOptions.Web.AllowUseResponseFlush)
                    page.Response.Flush();

                // Response.End raises ThreadAbortException, which the catch below swallows; the
                // other path suppresses further output and jumps to the end of the pipeline, so
                // the page body is not appended to the file.
                if (StiOptions.Web.AllowUseResponseEnd)
                {
                    page.Response.End();
                }
                else
                {
                    HttpContext.Current.Response.SuppressContent = true;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                }
            }
            catch (ThreadAbortException)
            { }
            catch
            { }
        }
        #endregion
    }
}
