/*
 * Renders the HTML5 report viewer into a Razor page and answers its requests on the server. Create
 * or Render writes a style link, a script link, the client constructor call with the serialized
 * options, and a placeholder div. The resource links point at the ViewerEvent action, where
 * ViewerEventResult reads the request parameters and dispatches on their action. The static result
 * methods turn data, export files, e-mail outcomes and interaction settings into action results.
 * The Get* helpers rebuild typed settings from the parameters of the current request.
 */
using JSC = Stimulsoft.Report.NetCore.StiRequestParamsHelper;
using Stimulsoft.Base;
using Stimulsoft.Report.NetCore.Export;
using Stimulsoft.Report.NetCore.DataAdapters;
using System;
using System.Text;
using System.Collections;
using System.Net.Http;
using System.Net;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using System.IO;
using System.Linq;

namespace Stimulsoft.Report.NetCore
{
    public class StiNetCoreViewer
    {
        #region Fields

        /// <summary>
        /// Static, so every viewer request shares one client for fetching data from http URLs.
        /// </summary>
        private static HttpClient httpClient = new HttpClient();

        private IHtmlHelper htmlHelper;
        private string id;
        private StiNetCoreViewerOptions options;

        #endregion

        #region Methods.Static

        /// <summary>
        /// Builds a viewer for one render call and returns its markup; the instance is not kept.
        /// </summary>
        public static HtmlString Create(IHtmlHelper htmlHelper, string id, StiNetCoreViewerOptions options)
        {
            var viewer = new StiNetCoreViewer(htmlHelper, id, options);
            return viewer.Render();
        }

        #endregion

        #region Events

        /// <summary>
        /// Delegates to the designer's report handling with no extra string argument.
        /// </summary>
        public static ActionResult GetReportResult(Controller sender, string report)
        {
            return StiNetCoreDesigner.GetReportResult(sender, report, (string)null);
        }

        public static ActionResult GetReportResult(Controller sender, string report, Hashtable parameters)
        {
            return StiNetCoreDesigner.GetReportResult(sender, report, null, parameters);
        }

        public static IActionResult GetReportDataResult(Controller sender)
        {
            return GetReportDataResult(sender, null);
        }

        /// <summary>
        /// The kind of data decides the path. A StiRequestParams or null sends the request's
        /// connection through a data adapter. A StiDataResult is returned unchanged, because result
        /// is then the same object as data. A string is treated as inline XML or JSON, a file path,
        /// or a URL.
        /// </summary>
        public static IActionResult GetReportDataResult(Controller sender, object data)
        {
            // Parameters passed in directly are used as given; otherwise they are read from the
            // controller's current request.
            var requestParams = data is StiRequestParams ? data as StiRequestParams : StiRequestParamsHelper.Get(sender);
            var result = data is StiDataResult ? data as StiDataResult : new StiDataResult();

            if (data is string)
            {
                var jsonSchema = ((string)data).Trim();

                // Text that already starts like XML or a JSON object is never treated as a path.
                // Any other text that names an existing file is replaced by that file's contents.
                if (!jsonSchema.StartsWith("<?xml") && !jsonSchema.StartsWith("{") && File.Exists(jsonSchema))
                {
                    jsonSchema = File.ReadAllText(jsonSchema, Encoding.UTF8).Trim();
                }

                else if (jsonSchema.StartsWith("http"))
                {
                    // The HTTP call blocks on Result. Any status other than 200 leaves the URL
                    // text itself as the data.
                    var response = httpClient.GetAsync(jsonSchema).Result;
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        jsonSchema = response.Content.ReadAsStringAsync().Result;
                    }
                }

                result.Data = jsonSchema;
            }

            else if (data != result)
            {
                // If no adapter is found, the empty StiDataResult created above is returned.
                var dataAdapter = StiDataAdapter.Get(requestParams.Connection);

                if (dataAdapter != null)
                {
                    // File-based adapters always execute. For SQL adapters an empty query string
                    // only tests the connection, and a query runs in full.
                    if (dataAdapter.Type == StiConnectionType.XML || dataAdapter.Type == StiConnectionType.JSON)
                        result = dataAdapter.Execute();

                    else
                        result = string.IsNullOrEmpty(requestParams.Connection.QueryString) ? dataAdapter.Test() : dataAdapter.Execute();
                }
            }

            return result.GetFileContentResult();
        }

        public static IActionResult ExportReportResult(Controller sender)
        {
            return ExportReportResult(sender, null, null);
        }

        public static IActionResult ExportReportResult(Controller sender, StiExportSettings exportSettings)
        {
            return ExportReportResult(sender, exportSettings, null);
        }

        public static IActionResult ExportReportResult(Controller sender, string fileName)
        {
            return ExportReportResult(sender, null, fileName);
        }

        /// <summary>
        /// Wraps the export settings and file name in an StiExportResult.
        /// </summary>
        public static IActionResult ExportReportResult(Controller sender, StiExportSettings exportSettings, string fileName)
        {
            var requestParams = StiRequestParamsHelper.Get(sender);
            return new StiExportResult {
                ExportSettings = exportSettings,
                FileName = fileName
            }.GetFileContentResult();
        }

        public static IActionResult ExportReportResponseResult(Controller sender)
        {
            return ExportReportResponseResult(sender, null, null);
        }

        public static IActionResult ExportReportResponseResult(Controller sender, byte[] data)
        {
            return ExportReportResponseResult(sender, data, null);
        }

        public static IActionResult ExportReportResponseResult(Controller sender, string fileName)
        {
            return ExportReportResponseResult(sender, null, fileName);
        }

        public static IActionResult ExportReportResponseResult(Controller sender, byte[] data, string fileName)
        {
            // The request supplies the exported bytes and file name unless the caller passes them.
            var requestParams = StiRequestParamsHelper.Get(sender);

            if (data == null)
                data = requestParams.Data;

            if (string.IsNullOrWhiteSpace(fileName))
                fileName = requestParams.Export.FileName;

            if (string.IsNullOrWhiteSpace(fileName))
                fileName = "Report";

            var fileExt = StiRequestParamsHelper.GetFileExtension(requestParams.Export.Format);
            // The extension check ignores case. If the format's extension is pdf, "Sales.PDF"
            // stays as it is and "Sales" becomes "Sales.pdf".
            if (!fileName.ToLower().EndsWith("." + fileExt))
                fileName += "." + fileExt;

            var contentType = StiRequestParamsHelper.GetContentType(requestParams.Export.Format);

            // With OpenAfterExport no download name is set, so the file is served inline instead
            // of as an attachment.
            if (requestParams.Export.OpenAfterExport)
                return new FileContentResult(data, contentType);

            else
                return new FileContentResult(data, contentType) {
                    FileDownloadName = fileName
                };
        }

        public static IActionResult EmailReportResult(Controller sender, StiEmailOptions options)
        {
            // StiEmailHelper sends the e-mail at once, and its outcome is returned to the client.
            return StiEmailHelper.Send(options).GetFileContentResult();
        }

        public static IActionResult InteractionResult(Controller sender)
        {
            return InteractionResult(sender, null);
        }

        /// <summary>
        /// With null parameters an empty interaction result is returned. Otherwise only variables,
        /// sorting, collapsing and drill-down are copied.
        /// </summary>
        public static IActionResult InteractionResult(Controller sender, StiInteractionParams interactionParams)
        {
            var result = new StiInteractionResult();

            if (interactionParams != null)
            {
                result.Variables = interactionParams.Variables;
                result.Sorting = interactionParams.Sorting;
                result.Collapsing = interactionParams.Collapsing;
                result.DrillDown = interactionParams.DrillDown;
            }

            return result.GetFileContentResult();
        }

        /// <summary>
        /// Single entry point for the client's ViewerEvent requests. Resource requests serve the
        /// style and script links written by Render. GetReportData passes the parsed parameters on,
        /// so GetReportDataResult goes down its adapter path. Any other action gets an empty
        /// result.
        /// </summary>
        public static IActionResult ViewerEventResult(Controller sender)
        {
            var requestParams = StiRequestParamsHelper.Get(sender);

            switch (requestParams.Action)
            {
                case StiAction.Resource:
                    return StiResourcesHelper.Get(requestParams);

                case StiAction.GetReportData:
                    return GetReportDataResult(sender, requestParams);

                default:
                    return new EmptyResult();
            }
        }

        #endregion

        #region Methods

        public static StiRequestParams GetRequestParams(Controller sender)
        {
            return StiRequestParamsHelper.Get(sender);
        }

        public static StiExportSettings GetExportSettings(Controller sender)
        {
            var requestParams = StiRequestParamsHelper.Get(sender);
            return GetExportSettings(sender, requestParams);
        }

        /// <summary>
        /// Returns null unless an export format is set, the request holds an "exportSettings"
        /// table, and the format is one of Pdf, Html, Html5, Excel2007, Word2007 or Csv.
        /// </summary>
        internal static StiExportSettings GetExportSettings(Controller sender, StiRequestParams requestParams)
        {
            StiExportSettings exportSettings = null;

            if (requestParams.Export.Format != StiExportFormat.None)
            {
                var parameters = requestParams.GetHashtable("exportSettings");

                if (parameters != null)
                {
                    // The "encoding" entry is dropped before the table is copied onto the settings
                    // object, so it never reaches that object.
                    parameters.Remove("encoding");

                    switch (requestParams.Export.Format)
                    {
                        case StiExportFormat.Pdf:
                            exportSettings = new StiPdfExportSettings();
                            break;

                        case StiExportFormat.Html:
                        case StiExportFormat.Html5:
                            exportSettings = new StiHtmlExportSettings();
                            break;

                        case StiExportFormat.Excel2007:
                            exportSettings = new StiExcelExportSettings();
                            break;

                        case StiExportFormat.Word2007:
                            exportSettings = new StiWord2007ExportSettings();
                            break;

                        case StiExportFormat.Csv:
                            exportSettings = new StiDataExportSettings();
                            break;
                    }

                    if (exportSettings != null)
                    {
                        // The table is serialized to JSON and poured onto the new settings object,
                        // so its keys are matched to the settings' property names. Keys that match
                        // no property are ignored.
                        JsonConvert.PopulateObject(JsonConvert.SerializeObject(parameters), exportSettings);
                    }
                }
            }

            return exportSettings;
        }

        public static StiEmailOptions GetEmailOptions(Controller sender)
        {
            var requestParams = StiRequestParamsHelper.Get(sender);
            return GetEmailOptions(sender, requestParams);
        }

        internal static StiEmailOptions GetEmailOptions(Controller sender, StiRequestParams requestParams)
        {
            var result = new StiEmailOptions {
                AttachmentData = requestParams.Data,
                AttachmentName = requestParams.Email.FileName ?? "Report",
                AttachmentType = StiRequestParamsHelper.GetContentType(requestParams.Email.Format),
                AddressTo = requestParams.Email.Email,
                Subject = requestParams.Email.Subject,
                Body = requestParams.Email.Message
            };

            var fileExt = StiRequestParamsHelper.GetFileExtension(requestParams.Email.Format);
            // Same case-insensitive check as in export: the extension is appended only when the
            // name doesn't already end with it.
            if (!result.AttachmentName.ToLower().EndsWith("." + fileExt))
                result.AttachmentName += "." + fileExt;

            return result;
        }

        public static StiInteractionParams GetInteractionParams(Controller sender)
        {
            // Returns null when the helper returns no request parameters.
            return StiRequestParamsHelper.Get(sender)?.Interaction;
        }

        #endregion

        #region Methods.Fx
        /// <summary>
        /// The URL of the controller's actions for the Flash components (StiNetCoreViewerFx, StiNetCoreDesignerFx); the
        /// port number is the request's.
        /// </summary>
        internal static string GetRequestUrl(IHtmlHelper htmlHelper, string template, string controller, bool useRelativeUrls, bool passQueryParameters, int portNumber)
        {
            return StiRequestParamsHelper.GetRequestUrl(htmlHelper.ViewContext, template, controller, useRelativeUrls, passQueryParameters);
        }

        /// <summary>
        /// The route values of the page of a Flash component, which its client sends back.
        /// </summary>
        public static RouteValueDictionary GetRouteValues(Stimulsoft.Report.Web.StiRequestParams requestParams)
        {
            var routeValues = new RouteValueDictionary();
            if (requestParams.Routes != null)
            {
                // Every route key sent back by the client is copied as it is into the dictionary.
                foreach (string key in requestParams.Routes.Keys) routeValues.Add(key, requestParams.Routes[key]);
            }
            return routeValues;
        }

        /// <summary>
        /// The e-mail that a Flash viewer's request asks to send (address, subject, message).
        /// </summary>
        public static Stimulsoft.Report.Web.StiEmailOptions GetEmailOptions(Stimulsoft.Report.Web.StiRequestParams requestParams)
        {
            // The three fields come from the request keys named here; any key the request lacks is
            // passed on as GetString returns it.
            return new Stimulsoft.Report.Web.StiEmailOptions
            {
                AddressTo = requestParams.GetString("dorlarel_email"),
                Subject = requestParams.GetString("dorlarel_subject"),
                Body = requestParams.GetString("dorlarel_message")
            };
        }
        #endregion

        #region Constructor

        public StiNetCoreViewer(IHtmlHelper htmlHelper, string id, StiNetCoreViewerOptions options)
        {
            this.htmlHelper = htmlHelper; 
            this.id = id;
            this.options = options;
        }

        #endregion

        #region Methods

        public HtmlString Render()
        {
            // Turns the theme name into the resource name the client expects. A name such as
            // Office2013WhiteBlue becomes "office2013.whiteblue".
            var currentTheme = options.Theme.ToString().Replace("2007", "2007.").Replace("2010", "2010.").Replace("2013", "2013.").ToLower();
            var sb = new StringBuilder();

            var requestUrl = StiRequestParamsHelper.GetRequestUrl(htmlHelper.ViewContext,
                options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);

            var style = new StiStyle();
            // Both resource links are built from the route template with {action} replaced by the
            // ViewerEvent action name. They come back to ViewerEventResult as Resource requests.
            style.Link = requestUrl.Replace("{action}", options.Actions.ViewerEvent);
            // Joins with "&" when the URL already has a query string and with "?" otherwise. The
            // version value gives each assembly version its own resource URL.
            style.Link += (style.Link.IndexOf("?") > 0 ? "&" : "?") + 
                string.Format("stinetcore_component=Viewer&stinetcore_action=Resource&stinetcore_data={0}&version={1}", currentTheme, StiVersionHelper.AssemblyVersion);
            // The output order matters: the stylesheet and the script library come before the
            // constructor call that needs them.
            style.Render(sb);

            var javaScript = new StiJavaScript();
            javaScript.Link = requestUrl.Replace("{action}", options.Actions.ViewerEvent);
            javaScript.Link += (javaScript.Link.IndexOf("?") > 0 ? "&" : "?") +
                string.Format("stinetcore_component=Viewer&stinetcore_action=Resource&stinetcore_data=scripts&version={0}", StiVersionHelper.AssemblyVersion);
            javaScript.Render(sb);


            var optionsScript = RenderOptions();

            var js = new StiJavaScript();
            // The id is pasted into the JavaScript variable name js{id} and the div id
            // content{id}. It must therefore form a valid identifier and be unique on the page.
            js.Append(string.Format("var js{0} = new StiNetCoreViewer({1});", this.id, optionsScript));
            js.Render(sb);

            sb.Append(string.Format("<div id='content{0}'></div>", this.id));

            return new HtmlString(sb.ToString());
        }

        private string RenderOptions()
        {
            // The client receives both URLs. requestUrl follows the UseRelativeUrls setting, while
            // requestAbsoluteUrl always asks for an absolute URL. Both pass the page's query
            // parameters.
            var items = new Hashtable()
            {
                {"id", this.id},
                {"theme", this.options.Theme.ToString()},
                {"localization", this.options.Localization},
                {"width", this.options.Width},
                {"height", this.options.Height},
                {"requestUrl", StiRequestParamsHelper.GetRequestUrl(htmlHelper.ViewContext, this.options.Server.RouteTemplate,
                    this.options.Server.Controller, this.options.Server.UseRelativeUrls, true) },
                {"requestAbsoluteUrl", StiRequestParamsHelper.GetRequestUrl(htmlHelper.ViewContext, this.options.Server.RouteTemplate,
                    this.options.Server.Controller, false, true) },
                {"actions", this.options.Actions },
                {"server", this.options.Server },
                {"appearance", this.options.Appearance },
                {"toolbar", this.options.Toolbar},
                {"exports", this.options.Exports},
                {"email", this.options.Email },
                {"version", StiVersionHelper.AssemblyVersion }
            };

            // The license key is sent to the browser only when one is set.
            if (!string.IsNullOrEmpty(StiLicense.Key))
                items["licenseKey"] = StiLicense.Key;

            // The camel-case resolver also renames the properties inside the nested option
            // objects, so the client sees camelCase names throughout.
            return JsonConvert.SerializeObject(items, Formatting.None, new JsonSerializerSettings {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            });
        }

        #endregion

    }
}
