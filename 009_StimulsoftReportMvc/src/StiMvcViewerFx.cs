/*
 * Embeds a Flash-based report viewer in an ASP.NET MVC page and answers the requests that viewer
 * sends back. The static methods read the current request through GetRequestParams, which attaches
 * the shared cache helper. They then fetch or store the cached report, export settings or
 * localization and wrap the DorlaRel result in a StiMvcActionResult; ViewerEventResult picks one
 * of these paths from the request's action. The instance side is a Panel whose CreateChildControls
 * sizes it from the options and adds, in order, a resource script, an swfobject embed script and a
 * wrapper div that the embed replaces. The embed script carries a gzip-packed XML config from
 * RenderConfig, base64-encoded URL, version and route values, and the action names, so htmlHelper
 * and options must be set by the constructor before rendering.
 */
using System;
using System.Text;
using System.Xml;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Routing;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// Panel control holding the Flash viewer markup; every render-time member reads the htmlHelper
    /// and options fields, so an instance is only usable through the constructor that sets them.
    /// </summary>
    [Obsolete("This component is obsolete. It will be removed in next versions. Please use the StiMvcViewer component instead.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StiMvcViewerFx : System.Web.UI.WebControls.Panel
    {
        #region Inits

        /// <summary>
        /// Supplies the view's route data and is passed to GetRequestUrl to build the URLs the
        /// movie calls back; set only in the constructor.
        /// </summary>
        private HtmlHelper htmlHelper;
        /// <summary>
        /// Viewer settings read by RenderConfig, RenderFlashScript and CreateChildControls; its
        /// sub-objects (Server, Appearance, Print, Toolbar, Exports, Email, Actions) are
        /// dereferenced without checks, so it and they must be non-null before rendering.
        /// </summary>
        private StiMvcViewerFxOptions options;
        /// <summary>
        /// Static, so one helper serves every viewer instance and every request in the application
        /// domain.
        /// </summary>
        private static StiCacheHelper cacheHelper;
        public static StiCacheHelper CacheHelper
        {
            get
            {
                // Created on first read when nothing was assigned; a later get returns the same
                // instance until the setter replaces it.
                if (cacheHelper == null) cacheHelper = new StiCacheHelper();
                return cacheHelper;
            }
            set
            {
                // Assigning null makes the next get build a fresh default StiCacheHelper, because
                // the getter only checks for null.
                cacheHelper = value;
            }
        }

        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns the query request parameters. 
        /// </summary>
        public static StiRequestParams GetRequestParams()
        {
            // Builds a new parameter object from the current request on each call; the overloads
            // below call this whenever they are given null.
            var requestParams = StiRequestParamsHelper.Get();
            // Attaching the static helper here means GetReportResult saves and GetReportObject
            // reads through the same CacheHelper, so a report stored on one request is found by a
            // later one.
            requestParams.Cache.Helper = CacheHelper;
            return requestParams;
        }

        /// <summary>
        /// Returns the ordered collection of form key/value pairs. This collection contains name/value pairs of form controls, created by POST method.
        /// </summary>
        public static NameValueCollection GetFormValues()
        {
            // Passes null so the one-argument overload resolves the parameters from the current
            // request.
            return GetFormValues(null);
        }

        /// <summary>
        /// Returns the ordered collection of form key/value pairs. This collection contains name/value pairs of form controls, created by POST method.
        /// </summary>
        /// <param name="requestParams">Request parameters.</param>
        public static NameValueCollection GetFormValues(StiRequestParams requestParams)
        {
            // A caller-built parameter object keeps its own values; only null triggers a fresh
            // read of the request.
            if (requestParams == null) requestParams = GetRequestParams();
            return requestParams.FormValues;
        }

        /// <summary>
        /// Returns the collection that containes routes for new generated url for http call.
        /// </summary>
        public static RouteValueDictionary GetRouteValues()
        {
            // Route building is delegated to StiMvcViewer, so this viewer shares its route logic.
            return GetRouteValues(GetRequestParams());
        }

        /// <summary>
        /// Returns the collection that containes routes for new generated url for http call.
        /// </summary>
        /// <param name="requestParams">Request parameters.</param>
        public static RouteValueDictionary GetRouteValues(StiRequestParams requestParams)
        {
            // Delegates with the given parameters unchanged.
            return StiMvcViewer.GetRouteValues(requestParams);
        }

        /// <summary>
        /// Returns the report object stored in the cache on the server.
        /// </summary>
        public static StiReport GetReportObject()
        {
            // Reads the current request, then looks up the report through the cache helper
            // attached in GetRequestParams.
            return GetReportObject(GetRequestParams());
        }

        /// <summary>
        /// Returns the report object stored in the cache on the server.
        /// </summary>
        /// <param name="requestParams">Request parameters.</param>
        public static StiReport GetReportObject(StiRequestParams requestParams)
        {
            // Uses the helper stored on the given parameters, so parameters not built by
            // GetRequestParams must already carry a helper or this dereference fails.
            return requestParams.Cache.Helper.GetReportInternal(requestParams);
        }

        /// <summary>
        /// Returns the export options.
        /// </summary>
        public static StiExportSettings GetExportSettings()
        {
            // Convenience form that resolves the request first.
            return GetExportSettings(GetRequestParams());
        }

        /// <summary>
        /// Returns the export options.
        /// </summary>
        /// <param name="requestParams">Request parameters.</param>
        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            // Settings come from StiExportsHelper, which reads them from the request parameters.
            return StiExportsHelper.GetExportSettings(requestParams);
        }

        /// <summary>
        /// Returns the email options.
        /// </summary>
        public static StiEmailOptions GetEmailOptions()
        {
            // Convenience form that resolves the request first.
            return GetEmailOptions(GetRequestParams());
        }

        /// <summary>
        /// Returns the email options.
        /// </summary>
        /// <param name="requestParams">Request parameters</param>
        /// <returns></returns>
        public static StiEmailOptions GetEmailOptions(StiRequestParams requestParams)
        {
            // Delegates to DorlaRelViewer with the given parameters.
            return DorlaRelViewer.GetEmailOptions(requestParams);
        }

        /// <summary>
        /// Returns the current localization name.
        /// </summary>
        public static string GetLocalizationName()
        {
            // Convenience form that resolves the request first.
            return GetLocalizationName(GetRequestParams());
        }

        /// <summary>
        /// Returns the current localization name.
        /// </summary>
        /// <param name="requestParams">Request parameters.</param>
        public static string GetLocalizationName(StiRequestParams requestParams)
        {
            // Returns whatever the parameters hold; GetLocalizationResult(string) overwrites this
            // value before use.
            return requestParams.Localization;
        }

        /// <summary>
        /// Kept for older callers; forwards to GetRequestParams.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRequestParams() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static StiRequestParams GetRequestData()
        {
            return GetRequestParams();
        }

        /// <summary>
        /// The passed request object is not read; the parameters always come from the current
        /// request.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRequestParams() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static StiRequestParams GetRequestData(HttpRequestBase request)
        {
            return GetRequestParams();
        }

        /// <summary>
        /// The passed request object is not read; the report is looked up from the current
        /// request's parameters.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetReportObject() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static StiReport GetReportObject(HttpRequestBase request)
        {
            return GetReportObject();
        }

        /// <summary>
        /// The passed context is not read; routes are built from the current request.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRouteValues() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static RouteValueDictionary GetRouteValues(HttpContextBase httpContext)
        {
            return GetRouteValues();
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetLocalizationName() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetLocalizationName(HttpRequestBase request)
        {
            return GetLocalizationName();
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetEmailOptions() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static StiEmailOptions GetEmailOptions(HttpRequestBase request)
        {
            return GetEmailOptions();
        }
        #endregion

        #region Methods.Static.Flash
        /// <summary>
        /// Resolves the request parameters inside the two-argument form.
        /// </summary>
        public static ActionResult GetReportResult(StiReport report)
        {
            return GetReportResult(null, report);
        }

        /// <summary>
        /// Answers the movie's report request: stores the report in the cache, then builds either
        /// an interaction or a snapshot result from it.
        /// </summary>
        public static ActionResult GetReportResult(StiRequestParams requestParams, StiReport report)
        {
            // Null parameters are read from the current request so the save below has a cache
            // helper to use.
            if (requestParams == null) requestParams = GetRequestParams();

            // Saving before building the result is what lets later export, print, email and
            // interaction requests call GetReportObject and find this report.
            requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
            // Bookmark, DesignMap and DesignComponent actions get an interaction result; any other
            // action, such as a first preview, gets a full snapshot of the report.
            DorlaRelActionResult result = (requestParams.Action == StiAction.BookmarkAction || requestParams.Action == StiAction.DesignMap ||
                requestParams.Action == StiAction.DesignComponent)
                ? StiReportHelperFx.GetInteractionResult(requestParams, report)
                : StiReportHelperFx.GetReportSnapshotResult(requestParams, report);

            // Wraps the DorlaRel result's data and content type with no file name.
            return new StiMvcActionResult(result.Data, result.ContentType, null, true, false);
        }

        /// <summary>
        /// All the PrintReportResult overloads funnel into the three-argument form, passing null
        /// for whatever was left out.
        /// </summary>
        public static ActionResult PrintReportResult()
        {
            return PrintReportResult(null, null, null);
        }

        /// <summary>
        /// Prints a given report with settings taken from the request.
        /// </summary>
        public static ActionResult PrintReportResult(StiReport report)
        {
            return PrintReportResult(null, report, null);
        }

        /// <summary>
        /// Prints the cached report with the given settings.
        /// </summary>
        public static ActionResult PrintReportResult(StiExportSettings settings)
        {
            return PrintReportResult(null, null, settings);
        }

        /// <summary>
        /// Prints the given report with the given settings; parameters come from the request.
        /// </summary>
        public static ActionResult PrintReportResult(StiReport report, StiExportSettings settings)
        {
            return PrintReportResult(null, report, settings);
        }

        /// <summary>
        /// Uses the given parameters; report and settings are resolved from them.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams)
        {
            return PrintReportResult(requestParams, null, null);
        }

        /// <summary>
        /// Settings are resolved from the given parameters.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report)
        {
            return PrintReportResult(requestParams, report, null);
        }

        /// <summary>
        /// The report is resolved from the cache through the given parameters.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return PrintReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// Exports the report for printing, forcing silent auto-print when the settings are PDF
        /// settings.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            // Parameters must be resolved first because the report and settings lookups below both
            // read from them.
            if (requestParams == null) requestParams = GetRequestParams();
            // A null report falls back to the one cached by an earlier GetReportResult.
            if (report == null) report = GetReportObject(requestParams);
            // A null settings object falls back to the settings sent with the request.
            if (settings == null) settings = GetExportSettings(requestParams);

            // Only PDF settings are changed; the object is modified in place, so a settings object
            // passed in by the caller keeps Silent afterwards. Any other settings type is exported
            // as is.
            if (settings is StiPdfExportSettings)
                ((StiPdfExportSettings)settings).AutoPrintMode = StiPdfAutoPrintMode.Silent;

            // Uses the same export call as ExportReportResult; the difference is the print mode
            // above and the file name not being passed on below.
            DorlaRelActionResult result = StiExportsHelper.ExportReportResult(requestParams, report, settings);

            // The file name from the export is dropped, unlike in ExportReportResult.
            return new StiMvcActionResult(result.Data, result.ContentType, null, true, false);
        }

        /// <summary>
        /// All the ExportReportResult overloads funnel into the three-argument form, passing null
        /// for whatever was left out.
        /// </summary>
        public static ActionResult ExportReportResult()
        {
            return ExportReportResult(null, null, null);
        }

        /// <summary>
        /// Exports a given report with settings taken from the request.
        /// </summary>
        public static ActionResult ExportReportResult(StiReport report)
        {
            return ExportReportResult(null, report, null);
        }

        /// <summary>
        /// Exports the cached report with the given settings.
        /// </summary>
        public static ActionResult ExportReportResult(StiExportSettings settings)
        {
            return ExportReportResult(null, null, settings);
        }

        /// <summary>
        /// Parameters come from the current request.
        /// </summary>
        public static ActionResult ExportReportResult(StiReport report, StiExportSettings settings)
        {
            return ExportReportResult(null, report, settings);
        }

        /// <summary>
        /// Report and settings are resolved from the given parameters.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams)
        {
            return ExportReportResult(requestParams, null, null);
        }

        /// <summary>
        /// Settings are resolved from the given parameters.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report)
        {
            return ExportReportResult(requestParams, report, null);
        }

        /// <summary>
        /// The report is resolved from the cache through the given parameters.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return ExportReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// Fills in missing parameters, report and settings in that order, exports, and returns the
        /// file with its name when one was produced.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (requestParams == null) requestParams = GetRequestParams();
            if (report == null) report = GetReportObject(requestParams);
            if (settings == null) settings = GetExportSettings(requestParams);

            // The export result may carry a file name, which is passed on below.
            DorlaRelActionResult result = StiExportsHelper.ExportReportResult(requestParams, report, settings);

            // The fourth argument depends on the file name: an export named "Report.pdf" passes
            // the name and true, while a null or empty name passes false.
            return new StiMvcActionResult(result.Data, result.ContentType, result.FileName, !String.IsNullOrEmpty(result.FileName), false);
        }

        /// <summary>
        /// All the EmailReportResult overloads funnel into the four-argument form; the email
        /// options are passed through as given and are never filled in from the request.
        /// </summary>
        public static ActionResult EmailReportResult(StiEmailOptions options)
        {
            return EmailReportResult(null, null, options, null);
        }

        /// <summary>
        /// Report and settings are resolved from the given parameters.
        /// </summary>
        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiEmailOptions options)
        {
            return EmailReportResult(requestParams, null, options, null);
        }

        /// <summary>
        /// The report is resolved from the cache for the current request.
        /// </summary>
        public static ActionResult EmailReportResult(StiEmailOptions options, StiExportSettings settings)
        {
            return EmailReportResult(null, null, options, settings);
        }

        /// <summary>
        /// Settings are resolved from the current request.
        /// </summary>
        public static ActionResult EmailReportResult(StiReport report, StiEmailOptions options)
        {
            return EmailReportResult(null, report, options, null);
        }

        /// <summary>
        /// Parameters come from the current request.
        /// </summary>
        public static ActionResult EmailReportResult(StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            return EmailReportResult(null, report, options, settings);
        }

        /// <summary>
        /// Resolves parameters, report and settings the same way as ExportReportResult, then
        /// exports and sends the result by email.
        /// </summary>
        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            if (requestParams == null) requestParams = GetRequestParams();
            if (report == null) report = GetReportObject(requestParams);
            if (settings == null) settings = GetExportSettings(requestParams);

            // Note that the helper takes settings before options, the reverse of this method's
            // parameter order.
            DorlaRelActionResult result = StiExportsHelper.EmailReportResult(requestParams, report, settings, options);

            // Returns the email result's data with no file name.
            return new StiMvcActionResult(result.Data, result.ContentType, null, true, false);
        }

        /// <summary>
        /// Reads the localization name from the current request.
        /// </summary>
        public static ActionResult GetLocalizationResult()
        {
            return GetLocalizationResult(GetRequestParams());
        }

        /// <summary>
        /// Replaces the request's localization with the given path before loading, so the caller
        /// decides which localization is served.
        /// </summary>
        public static ActionResult GetLocalizationResult(string localizationPath)
        {
            var requestParams = GetRequestParams();
            // Overwrites the value read from the request; later code using these parameters sees
            // the new path.
            requestParams.Localization = localizationPath;
            return GetLocalizationResult(requestParams);
        }

        /// <summary>
        /// Sends a caller-supplied localization XML as is; a null document throws when OuterXml is
        /// read.
        /// </summary>
        public static ActionResult GetLocalizationResult(XmlDocument localization)
        {
            // The request parameters are used only to build the string result; no localization
            // lookup happens.
            DorlaRelActionResult result = DorlaRelActionResult.StringResult(GetRequestParams(), localization.OuterXml);
            return new StiMvcActionResult(result.Data, result.ContentType, null, true, false);
        }

        /// <summary>
        /// Loads the localization named in the parameters through StiLocalizationHelperFx.
        /// </summary>
        public static ActionResult GetLocalizationResult(StiRequestParams requestParams)
        {
            // Null parameters are read from the current request.
            if (requestParams == null) requestParams = GetRequestParams();

            DorlaRelActionResult result = StiLocalizationHelperFx.GetLocalizationResult(requestParams);

            return new StiMvcActionResult(result.Data, result.ContentType, null, true, false);
        }

        /// <summary>
        /// All the ViewerEventResult overloads funnel into the two-argument form, passing null for
        /// whatever was left out.
        /// </summary>
        public static ActionResult ViewerEventResult()
        {
            return ViewerEventResult(null, null);
        }

        /// <summary>
        /// Parameters come from the current request.
        /// </summary>
        public static ActionResult ViewerEventResult(StiReport report)
        {
            return ViewerEventResult(null, report);
        }

        /// <summary>
        /// The report is resolved later, only for actions that need it.
        /// </summary>
        public static ActionResult ViewerEventResult(StiRequestParams requestParams)
        {
            return ViewerEventResult(requestParams, null);
        }

        /// <summary>
        /// Single endpoint for the movie's requests: it dispatches on the request's action to the
        /// resource, print, export, interaction or localization handlers.
        /// </summary>
        public static ActionResult ViewerEventResult(StiRequestParams requestParams, StiReport report)
        {
            // Null parameters are read from the current request.
            if (requestParams == null) requestParams = GetRequestParams();

            // Requests from any other component type skip the switch and get the empty ViewResult
            // at the end.
            if (requestParams.ComponentType == StiComponentType.ViewerFx)
            {
                DorlaRelActionResult result;

                switch (requestParams.Action)
                {
                    // Serves the viewer's static resources, such as the scripts requested by
                    // RenderMainScript and the movies requested by RenderFlashScript, with their
                    // file names.
                    case StiAction.Resource:
                        result = StiViewerResourcesHelper.Get(requestParams);
                        return new StiMvcActionResult(result.Data, result.ContentType, result.FileName, false, true);

                    // A null report is resolved from the cache inside PrintReportResult.
                    case StiAction.Print:
                        return PrintReportResult(requestParams, report);

                    // Settings are always taken from the request here, since none are passed.
                    case StiAction.Export:
                        return ExportReportResult(requestParams, report);

                    // These three actions need the cached report, matching the interaction branch
                    // in GetReportResult.
                    case StiAction.BookmarkAction:
                    case StiAction.DesignComponent:
                    case StiAction.DesignMap:
                        {
                            // Falls back to the report stored by the earlier GetReportResult call.
                            if (report == null) report = GetReportObject(requestParams);
                            result = StiReportHelperFx.GetInteractionResult(requestParams, report);
                            return new StiMvcActionResult(result.Data, result.ContentType, result.FileName, false, false);
                        }

                    // Uses the localization named in the request.
                    case StiAction.Localization:
                        return GetLocalizationResult(requestParams);
                }
            }
            // Reached for other component types and for actions the switch does not handle, such
            // as email or the first report request, which have their own action methods.
            return new ViewResult();
        }

        /// <summary>
        /// Kept for older callers; forwards to GetReportResult.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetReportResult(report) method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult GetReportSnapshotResult(StiReport report)
        {
            return GetReportResult(report);
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetReportResult(report) method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult GetReportSnapshotResult(HttpRequestBase request, StiReport report)
        {
            return GetReportResult(report);
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the ExportReportResult() method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult ExportReportResult(HttpRequestBase request)
        {
            return ExportReportResult();
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the ExportReportResult(report) method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult ExportReportResult(HttpRequestBase request, StiReport report)
        {
            return ExportReportResult(report);
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the EmailReportResult(options) method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult EmailReportResult(HttpRequestBase request, StiEmailOptions options)
        {
            return EmailReportResult(options);
        }

        /// <summary>
        /// The passed request object is not read.
        /// </summary>
        [Obsolete("This method is obsolete. It will be removed in next versions. Please use the EmailReportResult(report, options) method instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ActionResult EmailReportResult(HttpRequestBase request, StiReport report, StiEmailOptions options)
        {
            return EmailReportResult(report, options);
        }
        #endregion

        #region Methods.Internal.Flash
        /// <summary>
        /// Shares StiMvcViewer's URL building; the result is a template that still contains the
        /// {action} placeholder, which GetResourceUrl replaces.
        /// </summary>
        internal static string GetRequestUrl(HtmlHelper htmlHelper, string template, string controller, bool useRelativeUrls, bool passQueryParameters)
        {
            return StiMvcViewer.GetRequestUrl(htmlHelper, template, controller, useRelativeUrls, passQueryParameters, 0);
        }

        /// <summary>
        /// Serializes the viewer options into an XML document with a StiSerializer root and named
        /// sections, then gzip-packs the text. Booleans become "True" or "False" through ToString,
        /// and element order follows the order of the appends below.
        /// </summary>
        private string RenderConfig()
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(xmldecl);

            // These variables are reused as holders for the current section and subsection, so
            // their names do not match their contents after the first use; connection later holds
            // Appearance, AboutDialog, Print and Viewer.
            XmlElement connection = null, localizationsRoot = null, subNode = null;

            // Root attributes are fixed values written on every render.
            XmlElement root = doc.CreateElement("StiSerializer");
            root.SetAttribute("type", "Net");
            root.SetAttribute("version", "1.02");
            root.SetAttribute("application", "StiOptions");
            doc.AppendChild(root);

            // Connection
            connection = doc.CreateElement("Connection");
            root.AppendChild(connection);

            subNode = doc.CreateElement("ClientRepeatCount");
            // Numeric server settings are written through ToString.
            subNode.InnerText = options.Server.RepeatCount.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("ClientRequestTimeout");
            subNode.InnerText = options.Server.RequestTimeout.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("EnableDataLogger");
            subNode.InnerText = options.Server.EnableDataLogger.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("ShowCancelButton");
            // Taken from the Appearance options but written under the Connection section.
            subNode.InnerText = options.Appearance.ShowCancelButton.ToString();
            connection.AppendChild(subNode);

            // Appearence
            connection = doc.CreateElement("Appearance");
            root.AppendChild(connection);

            subNode = doc.CreateElement("ShowTooltips");
            subNode.InnerText = options.Appearance.ShowTooltips.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("ShowTooltipsHelp");
            subNode.InnerText = options.Appearance.ShowTooltipsHelp.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("ShowFormsHelp");
            subNode.InnerText = options.Appearance.ShowFormsHelp.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("ShowFormsHints");
            subNode.InnerText = options.Appearance.ShowFormsHints.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("DateFormat");
            // The date format string is written as given in the options.
            subNode.InnerText = options.Appearance.ParametersPanelDateFormat;
            connection.AppendChild(subNode);

            // About Dialog
            connection = doc.CreateElement("AboutDialog");
            root.AppendChild(connection);

            subNode = doc.CreateElement("TextLine1");
            // The about-dialog text and link values are copied as strings with no fallback.
            subNode.InnerText = options.Appearance.AboutDialogTextLine1;
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("TextLine2");
            subNode.InnerText = options.Appearance.AboutDialogTextLine2;
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("Url");
            subNode.InnerText = options.Appearance.AboutDialogUrl;
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("UrlText");
            subNode.InnerText = options.Appearance.AboutDialogUrlText;
            connection.AppendChild(subNode);

            // Framework
            subNode = doc.CreateElement("FrameworkType");
            // A fixed framework label, written under the element connection currently refers to.
            subNode.InnerText = "ASP.NET MVC";
            connection.AppendChild(subNode);

            // Localizations
            localizationsRoot = doc.CreateElement("Localizations");
            root.AppendChild(localizationsRoot);

            subNode = doc.CreateElement("Localization");
            // A null or empty localization is written as "Default", so the element always has
            // text.
            subNode.InnerText = String.IsNullOrEmpty(options.Localization) ? "Default" : options.Localization;
            localizationsRoot.AppendChild(subNode);

            // Print
            connection = doc.CreateElement("Print");
            root.AppendChild(connection);

            subNode = doc.CreateElement("ShowPrintDialog");
            // Each print option is a ToString of the corresponding Print setting.
            subNode.InnerText = options.Print.ShowPrintDialog.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("AutoPageOrientation");
            subNode.InnerText = options.Print.AutoPageOrientation.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("AutoPageScale");
            subNode.InnerText = options.Print.AutoPageScale.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("AllowDefaultPrint");
            subNode.InnerText = options.Print.AllowDefaultPrint.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("AllowPrintToPdf");
            subNode.InnerText = options.Print.AllowPrintToPdf.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("AllowPrintToHtml");
            subNode.InnerText = options.Print.AllowPrintToHtml.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("PrintAsBitmap");
            subNode.InnerText = options.Print.PrintAsBitmap.ToString();
            connection.AppendChild(subNode);

            // Theme
            subNode = doc.CreateElement("Theme");
            // The theme's enum name with "Office2007" removed and written directly under the root;
            // a name like Office2007Blue would become "Blue". RenderFlashScript applies the same
            // transformation to the theme it passes.
            subNode.InnerText = options.Theme.ToString().Replace("Office2007", String.Empty);
            root.AppendChild(subNode);

            // Viewer
            connection = doc.CreateElement("Viewer");
            root.AppendChild(connection);

            subNode = doc.CreateElement("DefaultEmail");
            // Calls ToString on the configured address, so the email options must hold a value
            // here.
            subNode.InnerText = options.Email.DefaultEmailAddress.ToString();
            connection.AppendChild(subNode);

            subNode = doc.CreateElement("Title");
            subNode.InnerText = options.Appearance.BrowserTitle;
            connection.AppendChild(subNode);

            // From here localizationsRoot holds subsections of the Viewer element: first
            // Appearance, then Toolbar, then Exports.
            localizationsRoot = doc.CreateElement("Appearance");
            connection.AppendChild(localizationsRoot);

            subNode = doc.CreateElement("AutoHideScrollbars");
            subNode.InnerText = options.Appearance.AutoHideScrollbars.ToString();
            localizationsRoot.AppendChild(subNode);

            Color color = options.Appearance.CurrentPageBorderColor;
            subNode = doc.CreateElement("CurrentPageBorderColor");
            // Written as decimal alpha, red, green, blue; opaque red gives "255, 255, 0, 0".
            subNode.InnerText = String.Format("{0}, {1}, {2}, {3}", color.A, color.R, color.G, color.B);
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("OpenLinksTarget");
            // The link target string is copied as given.
            subNode.InnerText = options.Appearance.OpenLinksWindow;
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("VariablesPanelColumns");
            // Parameter-panel options are written under the names VariablesPanelColumns and
            // VariablesPanelEditorWidth.
            subNode.InnerText = options.Appearance.ParametersPanelColumnsCount.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("VariablesPanelEditorWidth");
            subNode.InnerText = options.Appearance.ParametersPanelEditorWidth.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowEmailDialog");
            // Email dialog flags are written in the Viewer's Appearance subsection.
            subNode.InnerText = options.Email.ShowEmailDialog.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowEmailExportDialog");
            subNode.InnerText = options.Email.ShowExportDialog.ToString();
            localizationsRoot.AppendChild(subNode);

            // Toolbar
            localizationsRoot = doc.CreateElement("Toolbar");
            connection.AppendChild(localizationsRoot);

            subNode = doc.CreateElement("ShowMainToolbar");
            // The toolbar's Visible flag is written as ShowMainToolbar.
            subNode.InnerText = options.Toolbar.Visible.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowNavigateToolbar");
            subNode.InnerText = options.Toolbar.ShowNavigatePanel.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowViewModeToolbar");
            subNode.InnerText = options.Toolbar.ShowViewModePanel.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowAboutButton");
            subNode.InnerText = options.Toolbar.ShowAboutButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowBookmarksButton");
            subNode.InnerText = options.Toolbar.ShowBookmarksButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExitButton");
            subNode.InnerText = options.Toolbar.ShowExitButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowFindButton");
            subNode.InnerText = options.Toolbar.ShowFindButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowFirstPageButton");
            subNode.InnerText = options.Toolbar.ShowFirstPageButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowFullScreenButton");
            subNode.InnerText = options.Toolbar.ShowFullScreenButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowGoToPageButton");
            subNode.InnerText = options.Toolbar.ShowGoToPageButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowLastPageButton");
            subNode.InnerText = options.Toolbar.ShowLastPageButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowNextPageButton");
            subNode.InnerText = options.Toolbar.ShowNextPageButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowOpenButton");
            subNode.InnerText = options.Toolbar.ShowOpenButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowPageViewModeContinuousButton");
            subNode.InnerText = options.Toolbar.ShowContinuousPageViewModeButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowPageViewModeMultipleButton");
            subNode.InnerText = options.Toolbar.ShowMultiplePageViewModeButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowPageViewModeSingleButton");
            subNode.InnerText = options.Toolbar.ShowSinglePageViewModeButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowParametersButton");
            subNode.InnerText = options.Toolbar.ShowParametersButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowParametersPanel");
            subNode.InnerText = options.Toolbar.ShowParametersButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowPreviousPageButton");
            subNode.InnerText = options.Toolbar.ShowPreviousPageButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowPrintButton");
            subNode.InnerText = options.Toolbar.ShowPrintButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowSaveButton");
            subNode.InnerText = options.Toolbar.ShowSaveButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowThumbnailsButton");
            subNode.InnerText = options.Toolbar.ShowThumbnailsButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowDesignButton");
            subNode.InnerText = options.Toolbar.ShowDesignButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowSendEMailButton");
            subNode.InnerText = options.Toolbar.ShowSendEmailButton.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowZoom");
            subNode.InnerText = options.Toolbar.ShowZoomButtons.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("Zoom");
            // The zoom value is written through ToString.
            subNode.InnerText = options.Toolbar.Zoom.ToString();
            localizationsRoot.AppendChild(subNode);

            // Exports
            localizationsRoot = doc.CreateElement("Exports");
            connection.AppendChild(localizationsRoot);

            subNode = doc.CreateElement("OpenExportedReportTarget");
            // Taken from the Appearance options, not from Exports.
            subNode.InnerText = options.Appearance.OpenExportedReportWindow;
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportDialog");
            subNode.InnerText = options.Exports.ShowExportDialog.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToDocument");
            // From here each element mirrors one export flag; several XML names differ from the
            // option names, for example ShowExportToPpt comes from ShowExportToPowerPoint and
            // ShowExportToBmp from ShowExportToImageBmp.
            subNode.InnerText = options.Exports.ShowExportToDocument.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToPdf");
            subNode.InnerText = options.Exports.ShowExportToPdf.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToXps");
            subNode.InnerText = options.Exports.ShowExportToXps.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToPpt");
            subNode.InnerText = options.Exports.ShowExportToPowerPoint.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToHtml");
            subNode.InnerText = options.Exports.ShowExportToHtml.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToHtml5");
            subNode.InnerText = options.Exports.ShowExportToHtml5.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToMht");
            subNode.InnerText = options.Exports.ShowExportToMht.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToText");
            subNode.InnerText = options.Exports.ShowExportToText.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToRtf");
            subNode.InnerText = options.Exports.ShowExportToRtf.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToWord2007");
            subNode.InnerText = options.Exports.ShowExportToWord2007.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToOpenDocumentWriter");
            subNode.InnerText = options.Exports.ShowExportToOpenDocumentWriter.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToExcel");
            subNode.InnerText = options.Exports.ShowExportToExcel.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToExcelXml");
            subNode.InnerText = options.Exports.ShowExportToExcelXml.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToExcel2007");
            subNode.InnerText = options.Exports.ShowExportToExcel2007.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToOpenDocumentCalc");
            subNode.InnerText = options.Exports.ShowExportToOpenDocumentCalc.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToCsv");
            subNode.InnerText = options.Exports.ShowExportToCsv.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToDbf");
            subNode.InnerText = options.Exports.ShowExportToDbf.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToXml");
            subNode.InnerText = options.Exports.ShowExportToXml.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToDif");
            subNode.InnerText = options.Exports.ShowExportToDif.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToSylk");
            subNode.InnerText = options.Exports.ShowExportToSylk.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToBmp");
            subNode.InnerText = options.Exports.ShowExportToImageBmp.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToGif");
            subNode.InnerText = options.Exports.ShowExportToImageGif.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToJpeg");
            subNode.InnerText = options.Exports.ShowExportToImageJpeg.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToPcx");
            subNode.InnerText = options.Exports.ShowExportToImagePcx.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToPng");
            subNode.InnerText = options.Exports.ShowExportToImagePng.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToTiff");
            subNode.InnerText = options.Exports.ShowExportToImageTiff.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToMetafile");
            subNode.InnerText = options.Exports.ShowExportToImageMetafile.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToSvg");
            subNode.InnerText = options.Exports.ShowExportToImageSvg.ToString();
            localizationsRoot.AppendChild(subNode);

            subNode = doc.CreateElement("ShowExportToSvgz");
            subNode.InnerText = options.Exports.ShowExportToImageSvgz.ToString();
            localizationsRoot.AppendChild(subNode);

            // The packed string is URL-encoded by RenderFlashScript and passed to the movie as its
            // config value.
            return StiGZipHelper.Pack(doc.OuterXml);
        }

        /// <summary>
        /// Builds the script tag that loads the viewer scripts through the ViewerEvent action's
        /// Resource handler.
        /// </summary>
        private StiJavaScript RenderMainScript()
        {
            // GetResourceUrl leaves a {0} placeholder for the dorlarel_data value.
            string url = GetResourceUrl(
                GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources), options.Actions.ViewerEvent);

            // Fills the placeholder with "scripts", so the request asks the Resource action for
            // the scripts.
            return new StiJavaScript() { ScriptUrl = string.Format(url, "scripts") };
        }

        /// <summary>
        /// Builds the swfobject call that embeds the viewer movie with its config, callback URL,
        /// version, routes, theme, cache settings and action names.
        /// </summary>
        private StiJavaScript RenderFlashScript()
        {
            // The license state only changes the version string passed to the movie, below.
            StiLicenseKey licKey = StiLicenseKeyValidator.GetLicenseKey();
            bool needLicense = !StiLicenseKeyValidator.IsValid(StiProductIdent.FlashPro, licKey);

            // The license is also treated as missing when the StiLicense type's assembly name
            // lacks this fixed token string.
            if (!typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                needLicense = true;

            // The signature check runs only if the earlier checks passed.
            if (!needLicense)
            {
                try
                {
                    // Both cryptographic providers are disposed when the check ends.
                    using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(512))
                    {
                        using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
                        {
                            // Loads a fixed public key and checks the key's signature bytes
                            // against an SHA-1 digest of its check bytes.
                            rsaProvider.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                            needLicense = !rsaProvider.VerifyData(licKey.GetCheckBytes(), sha1, licKey.GetSignatureBytes());
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Any failure during the check, including a null key, counts as no license.
                    needLicense = true;
                }
            }


            // This URL honours PassQueryParametersForResources and is used only for resource
            // links.
            var requestUrl = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);
            var url = GetResourceUrl(requestUrl, options.Actions.ViewerEvent);
            // The version is trimmed first, so only the suffix added below separates the two
            // cases.
            var version = StiVersionHelper.ProductVersion.Trim();
            // A licensed render gets one trailing space appended before base64 encoding; for a
            // version string v the movie receives base64 of v or of v followed by a space.
            var productVersion = Convert.ToBase64String(Encoding.UTF8.GetBytes(needLicense ? version : version + " "));
            // The packed config built from the options.
            var config = RenderConfig();
            // Rebuilt with query parameters always passed, then base64-encoded; this is the
            // callback URL handed to the movie, separate from the resource URL.
            requestUrl = Convert.ToBase64String(Encoding.UTF8.GetBytes(GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, true)));

            // Copies the current route values into a Hashtable so they can be serialized to a
            // plain JSON object.
            var routes = new Hashtable();
            foreach (var key in htmlHelper.ViewContext.RouteData.Values.Keys)
            {
                routes[key] = htmlHelper.ViewContext.RouteData.Values[key];
            }
            // The JSON is base64-encoded so it can travel inside a quoted JavaScript string.
            var routesJson = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(routes)));

            // Action names for the movie's requests; ExportReport and GetLocalization fall back to
            // ViewerEvent when empty, matching the actions ViewerEventResult handles. With
            // ExportReport empty and ViewerEvent "ViewerEvent", exportreport becomes
            // 'ViewerEvent'. The other names are written as given.
            string links = String.Format(
                "previewreport:'{0}',exportreport:'{1}',emailreport:'{2}',designreport:'{3}',getlocalization:'{4}',exit:'{5}'",
                options.Actions.GetReport,
                String.IsNullOrEmpty(options.Actions.ExportReport) ? options.Actions.ViewerEvent : options.Actions.ExportReport,
                options.Actions.EmailReport,
                options.Actions.DesignReport,
                String.IsNullOrEmpty(options.Actions.GetLocalization) ? options.Actions.ViewerEvent : options.Actions.GetLocalization,
                options.Actions.Exit);

            // The script has no URL; its text is the embed call.
            var script = new StiJavaScript();
            // Doubled braces become literal braces for the JavaScript object literals; {7}, the
            // control ID, is used for the flashvar id and for the element's id and name. The
            // base64 values are URL-encoded because base64 can contain "+", "/" and "=". A fresh
            // GUID is generated on every render as clientguid. A transparent background forces
            // wmode "transparent"; otherwise the configured FlashWMode is lowercased.
            script.Text = string.Format(
                "swfobject.embedSWF('{0}','flashContent','100%','100%','11.1.0','{1}',{{config:'{2}',url:'{3}',version:'{4}',routes:'{5}',theme:'{6}',id:'{7}',cachetimeout:'{8}',cachemode:'{9}',cacheitempriority:'{10}',clientguid:'{11}',{12}}},{{quality:'high',bgcolor:'{13}',allowscriptaccess:'always',allowfullscreen:true,wmode:'{14}'}},{{id:'{7}',name:'{7}',align:'middle'}});",
                    string.Format(url, "ViewerFx_Web.swf"),
                    string.Format(url, "Install.swf"),
                    HttpUtility.UrlEncode(config),
                    HttpUtility.UrlEncode(requestUrl),
                    HttpUtility.UrlEncode(productVersion),
                    HttpUtility.UrlEncode(routesJson),
                    options.Theme.ToString().Replace("Office2007", string.Empty),
                    this.ID,
                    options.Server.CacheTimeout,
                    options.Server.CacheMode,
                    options.Server.CacheItemPriority,
                    StiGuidUtils.NewGuid(),
                    links,
                    StiReportHelper.GetHtmlColor(options.Appearance.BackgroundColor),
                    (options.Appearance.BackgroundColor == Color.Transparent) ? "transparent" : options.Appearance.FlashWMode.ToString().ToLower()
                );

            // Added by CreateChildControls after the main script and before the wrapper that holds
            // the flashContent target.
            return script;
        }

        /// <summary>
        /// Builds the sized container with a hidden print frame and the flashContent div that
        /// swfobject replaces; the div's text, link and inline image stay visible only when the
        /// plugin is missing.
        /// </summary>
        private Panel RenderFlashWrapper()
        {
            // Static markup; the iframe named printFrame has zero size and absolute position, so
            // it takes no space on the page.
            var noJsLit = new LiteralControl();
            noJsLit.Text =
                "<iframe id='printFrame' name='printFrame' width='0' height='0' frameborder='0' style='position:absolute;'></iframe>"
                + "<div id='flashContent'>"
                + "<p>To view this page ensure that Adobe Flash Player 11.1 or greater is installed.</p>"
                + "<a href=\"http://www.adobe.com/go/getflashplayer\">"
                + "<img src='data:image/gif;base64,R0lGODlhngAnALMAAAcHB////35+fkNDQ84gJ9vV1aCgoMw+Q8MnLYiIiLy7u2ZmZtx6feWcniIiIgAAACH5BAkAAA8ALAAAAACeACcAAAT+kMhJq7046827/2AojldgnmiqrmzrvnAsxyQ533iu73Qt8sCg0CUoGo0t32/IbPKO0KQS5KxaY9CjdDo5HDLXsBiVRbK4h0bB1AC3EnDFzSA3FeAJwxplgO8DfXkneAl/YWVFWzUMKW0YLAYDCQoJCyyFKgMDJwoOcAsAAieaCQKhJgMLCZomAHiGV4iiZzUHsAGOJSqRLIYDsAYCDnsKmycOBgEDsyYOcgN1AK1jKbKKIre4bikOLJqeygADyaMFAgkmxXwLBdIolcpyq9PUJ9a0I3UquRa7lgGUMP2aVsDYiQLdEKYzCBAaw4bhACBrpelhLETXPjBq5EWDCjj+6RI4M+AJjjQD/wZB67RG3YlILl9ughagoBwACnLWu7fCRgoGHT4yCyCtUk4Fa0CicFBxGcRRyQAYUhXPBEh3VmRp1RJgxMYTQIOmaPen6EOaBw22e1rQ2Ko686oivCmm1FaMJkaM/bDCgDhSqCqaEEYuwDkU4xQAWCyJj4PFKQcsdtVqMjond+5m+SPiwE8vXza0uJWtHjVzmo0YEtGgFwLRpmPvUJBaQOG8IDy3eO1Rtm8cwe7exv2h9W7Yv5PHCC5rOHEPpU3w3qa8eout+Drodo3cunehWS73/AALNGgOu/DIW4HpIJxkBW7rQRGw/fwUdAbxia8e4CsdmR3+0d542v20BGKqTEKUCp2I59c5m8RUlUql4DQhYgaNY8dMCcojiSnOxYCaai6Ql0JoVKSAFj0oqNINKrdJuGIASvEyIyDCEPOihjPWaJEMtBWhT3YaGHcCP3ypOCRWxyizhwApPYXKkEqpc+Mvh8HoUo+XocRDHyGmsMEBDNyCYooYarIGk4BY4uVglAH0lyYWDoJOQcnMqJBCdjjgTGBq0vjhQDxEh4IGpZ2J5iiTRKPiJH6h0FZDRxVDpWVTvrPSMCcsEFmjVkmiYT0ZbNdIDZksKemcEyGWE0NcKrlUU8wodSGNl3FKTakrIBlCqigwWYpMgKxBloxUipfphgdhYWVrrID8WAWvkoaFqqwnTOYKodMksNhEyL6jbETiZAmjVeJJxhiujO6KwXYFWOvDd/QGocF5XBBQ77465OsBvwDP4K9YARec0cD9GKywCgh3t/DCDff28MMRV2zxxQhHAAA7' alt='Get Adobe Flash Player' border='0'/>"
                + "</a>"
                + "</div>";

            // The panel ID is derived from the control ID, so each viewer on a page gets its own
            // wrapper ID.
            var panelMain = new Panel() { ID = this.ID + "_FxViewerMainPanel" };
            panelMain.Style.Add("display", "inline-block");
            // Copies this control's size, which CreateChildControls sets before calling this
            // method; built earlier, the wrapper would get unset sizes.
            panelMain.Style.Add("width", this.Width.ToString());
            panelMain.Style.Add("height", this.Height.ToString());
            // The wrapper holds only the literal markup.
            panelMain.Controls.Add(noJsLit);

            return panelMain;
        }
        #endregion

        #region Methods.Internal.Static
        /// <summary>
        /// Turns a route URL template into a resource URL by replacing {action} with the event
        /// action and appending the Resource query. The {0} in dorlarel_data is left for the
        /// caller's string.Format. For example, "/Home/{action}" with "ViewerEvent" gives
        /// "/Home/ViewerEvent?dorlarel_component=ViewerFx&amp;dorlarel_action=Resource&amp;dorlarel_data={0}&amp;dorlarel_version="
        /// plus the assembly version.
        /// </summary>
        private static string GetResourceUrl(string requestUrl, string viewerEvent)
        {
            // "&" is chosen only when "?" appears after the first character; otherwise "?" starts
            // the query.
            return
                requestUrl.Replace("{action}", viewerEvent) +
                (requestUrl.IndexOf("?") > 0 ? "&" : "?") +
                "dorlarel_component=ViewerFx&dorlarel_action=Resource&dorlarel_data={0}&dorlarel_version=" +
                StiVersionHelper.AssemblyVersion;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the children at render time so they reflect the options as they are when the view
        /// renders, then lets Panel write itself and its children.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();

            // Render the buffer to the writer
            base.Render(writer);
        }

        /// <summary>
        /// Applies size and background, then adds the resource script, the embed script and the
        /// wrapper in that order.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Runs Panel's default child creation before the viewer's controls are added.
            base.CreateChildControls();

            // An empty width defaults to 100% and an empty height to 650 pixels; these must be set
            // before RenderFlashWrapper copies them.
            Width = options.Width.IsEmpty ? Unit.Percentage(100) : options.Width;
            Height = options.Height.IsEmpty ? Unit.Pixel(650) : options.Height;
            // The background also decides the wmode chosen in RenderFlashScript.
            BackColor = options.Appearance.BackgroundColor;

            // Scripts are added before the wrapper div, so on the page they come first.
            var script = RenderMainScript();
            Controls.Add(script);

            var flashScript = RenderFlashScript();
            Controls.Add(flashScript);

            var flashWrapper = RenderFlashWrapper();
            Controls.Add(flashWrapper);
        }

        /// <summary>
        /// Stores the helper, the ID and the options without validation; the ID is reused in the
        /// embed script and in the wrapper panel's ID.
        /// </summary>
        public StiMvcViewerFx(HtmlHelper htmlHelper, string id, StiMvcViewerFxOptions options)
            : base()
        {
            this.htmlHelper = htmlHelper;
            this.ID = id;
            this.options = options;
        }
        #endregion
    }
}
