/*
 * Serves a browser-side report designer: static helpers answer the designer's requests, and a
 * control instance writes the page markup that starts the designer in a view. Each static
 * request-handling family has thin overloads that turn a Controller into StiRequestParams and feed
 * one full overload. The full overload falls back to the report held by the shared CacheHelper,
 * and to export settings read from the request, when the caller passes none. It then wraps a
 * helper's output in a StiNetCoreActionResult. When the control renders, it adds a loader script,
 * a swfobject.embedSWF call that carries gzip-packed XML options, and the wrapper markup that the
 * embed call targets.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using Stimulsoft.System.Web;
using Stimulsoft.System.Web.UI;
using Stimulsoft.System.Web.UI.WebControls;
using StiNetCoreViewer = Stimulsoft.Report.NetCore.StiNetCoreViewer;
using StiVersionHelper = Stimulsoft.Report.NetCore.StiVersionHelper;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// Marked obsolete and hidden from editor completion, but still a working Panel. Controllers
    /// use its static members, and views construct it and let the normal control rendering path
    /// call Render.
    /// </summary>
    [Obsolete("This component is obsolete. It will be removed in next versions. Please use the StiNetCoreDesigner component instead.")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    public class StiNetCoreDesignerFx : Panel
    {
        #region Fields
        /// <summary>
        /// Gives access to the current ViewContext, which supplies the HttpContext for path
        /// mapping, the route values sent to the client, and the base for every request URL. Only
        /// the constructor assigns it, so rendering needs a helper supplied there.
        /// </summary>
        private IHtmlHelper htmlHelper;
        /// <summary>
        /// Every value written into the packed client configuration and into the embed script comes
        /// from here. It is not checked, so a null options object fails as soon as
        /// CreateChildControls reads options.Width.
        /// </summary>
        private StiNetCoreDesignerFxOptions options;
        #endregion

        #region Methods.statis
        /// <summary>
        /// Controller-based entry for returning the report template. It passes a null report, so
        /// the full overload loads the report through the cache helper that GetRequestParams
        /// attached.
        /// </summary>
        public static ActionResult GetReportResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.GetReportResult(requestParams, null);
        }

        /// <summary>
        /// Lets a caller that already holds request parameters reuse them instead of reparsing the
        /// request. The report still comes from the cache.
        /// </summary>
        public static ActionResult GetReportResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.GetReportResult(requestParams, null);
        }

        /// <summary>
        /// Uses the caller's report as given, with no cache lookup. The request parameters are
        /// still parsed from the controller.
        /// </summary>
        public static ActionResult GetReportResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.GetReportResult(requestParams, report);
        }

        /// <summary>
        /// Final overload of the template family. The null third argument to
        /// GetReportTemplateResult is the message slot, which SaveReportResult fills with an error
        /// code or text.
        /// </summary>
        public static ActionResult GetReportResult(StiRequestParams requestParams, StiReport report)
        {
            // A report passed in by the caller always wins. The cache is read only on null, so
            // requestParams must already carry a Cache.Helper, as GetRequestParams arranges.
            if (report == null) report = StiNetCoreDesignerFx.GetReportObject(requestParams);

            var webResult = StiReportHelperFx.GetReportTemplateResult(requestParams, report, null);
            // The response carries no file name, and the two flags are true and false. This
            // pattern is shared by every result here except export, resources and the dictionary
            // or code actions.
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.static
        /// <summary>
        /// Answers preview requests. DesignerEventResult also routes the GetPages, Interaction,
        /// PreviewReport and Variables actions through this family.
        /// </summary>
        public static ActionResult PreviewReportResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PreviewReportResult(requestParams, null);
        }

        /// <summary>
        /// Skips controller parsing when the caller has built or changed request parameters itself.
        /// </summary>
        public static ActionResult PreviewReportResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.PreviewReportResult(requestParams, null);
        }

        /// <summary>
        /// Previews a report supplied by the caller instead of the cached one.
        /// </summary>
        public static ActionResult PreviewReportResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PreviewReportResult(requestParams, report);
        }

        /// <summary>
        /// Full preview overload. It differs from GetReportResult only in asking StiReportHelperFx
        /// for an interaction result rather than a template result.
        /// </summary>
        public static ActionResult PreviewReportResult(StiRequestParams requestParams, StiReport report)
        {
            if (report == null) report = StiNetCoreDesignerFx.GetReportObject(requestParams);

            // The same request parameters decide what the interaction result contains, such as
            // which pages or variables are asked for. This method adds nothing beyond the report
            // fallback.
            var webResult = StiReportHelperFx.GetInteractionResult(requestParams, report);
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.static save
        /// <summary>
        /// Acknowledges a save without sending a report back. The empty message becomes "-1" in the
        /// final overload, so the client receives the string "-1".
        /// </summary>
        public static ActionResult SaveReportResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, string.Empty);
        }

        /// <summary>
        /// Integer error form. A negative code is treated as "no error": see the int overload that
        /// turns it into text.
        /// </summary>
        public static ActionResult SaveReportResult(Controller controller, int errorCode)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, errorCode);
        }

        /// <summary>
        /// Text error form. Null or empty text is replaced by "-1" later, so it cannot be told
        /// apart from success.
        /// </summary>
        public static ActionResult SaveReportResult(Controller controller, string errorMessage)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, errorMessage);
        }


        /// <summary>
        /// Sends the saved report back as a template along with the default "-1" message.
        /// </summary>
        public static ActionResult SaveReportResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, report, string.Empty);
        }

        public static ActionResult SaveReportResult(Controller controller, StiReport report, int errorCode)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, report, errorCode);
        }

        public static ActionResult SaveReportResult(Controller controller, StiReport report, string errorMessage)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, report, errorMessage);
        }

        /// <summary>
        /// Request-parameter variant with no report and no message, so the reply is just "-1".
        /// </summary>
        public static ActionResult SaveReportResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, string.Empty);
        }

        public static ActionResult SaveReportResult(StiRequestParams requestParams, int errorCode)
        {
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, errorCode);
        }

        public static ActionResult SaveReportResult(StiRequestParams requestParams, string errorMessage)
        {
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, null, errorMessage);
        }

        public static ActionResult SaveReportResult(StiRequestParams requestParams, StiReport report)
        {
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, report, string.Empty);
        }

        /// <summary>
        /// Turns the code into text only when it is zero or more. Worked through: errorCode 5 sends
        /// "5"; errorCode -3 becomes "" here and then "-1" in the next overload.
        /// </summary>
        public static ActionResult SaveReportResult(StiRequestParams requestParams, StiReport report, int errorCode)
        {
            return StiNetCoreDesignerFx.SaveReportResult(requestParams, report, errorCode >= 0 ? errorCode.ToString() : string.Empty);
        }

        /// <summary>
        /// Every save overload ends here. The message is never empty when it reaches the helpers,
        /// because null and "" both collapse to "-1".
        /// </summary>
        public static ActionResult SaveReportResult(StiRequestParams requestParams, StiReport report, string errorMessage)
        {
            // For example, errorMessage "Disk full" is kept as is, while errorMessage null yields
            // "-1".
            var message = string.IsNullOrEmpty(errorMessage) ? "-1" : errorMessage;

            // With a report, the message travels inside a template result. Without one, the reply
            // is the bare message string built by DorlaRelActionResult.StringResult.
            var webResult = report != null ?
                StiReportHelperFx.GetReportTemplateResult(requestParams, report, message) :
                DorlaRelActionResult.StringResult(requestParams, message);
            
            // Both branches are wrapped the same way, so the client gets the same response shape
            // whichever branch ran.
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.static print
        /// <summary>
        /// Print entry with no report and no settings. Both are resolved in the full overload: the
        /// cached report, and export settings parsed from the request.
        /// </summary>
        public static ActionResult PrintReportResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, null, null);
        }

        public static ActionResult PrintReportResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, report, null);
        }

        /// <summary>
        /// Caller-supplied settings skip request parsing of the format options, but the report
        /// still comes from the cache.
        /// </summary>
        public static ActionResult PrintReportResult(Controller controller, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, null, settings);
        }


        public static ActionResult PrintReportResult(Controller controller, StiReport report, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, report, settings);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, null, null);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report)
        {
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, report, null);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return StiNetCoreDesignerFx.PrintReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// Printing reuses the export pipeline. What makes it a print is the PDF auto-print switch
        /// applied below.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            // The same cache fallback as the other families. The cache helper on requestParams
            // must be set.
            if (report == null) report = StiNetCoreDesignerFx.GetReportObject(requestParams);
            // When no settings are given, StiExportsHelper reads the format and its options from
            // the request.
            if (settings == null) settings = StiNetCoreDesignerFx.GetExportSettings(requestParams);
            // Only PDF settings get the print-dialog mode. Any other format is exported unchanged.
            // The settings object is changed in place, so a caller's own settings instance keeps
            // Dialog mode after this call.
            if (settings is StiPdfExportSettings) ((StiPdfExportSettings)settings).AutoPrintMode = StiPdfAutoPrintMode.Dialog;

            // Uses the same export helper as ExportReportResult. Unlike export, the file name
            // returned by the helper is not passed on.
            var webResult = StiExportsHelper.ExportReportResult(requestParams, report, settings);
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.export
        /// <summary>
        /// Export entry that takes both the report and the format from the current request and
        /// cache.
        /// </summary>
        public static ActionResult ExportReportResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, null, null);
        }

        public static ActionResult ExportReportResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, report, null);
        }

        public static ActionResult ExportReportResult(Controller controller, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, null, settings);
        }

        public static ActionResult ExportReportResult(Controller controller, StiReport report, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, report, settings);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, null, null);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report)
        {
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, report, null);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return StiNetCoreDesignerFx.ExportReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// Full export overload. It resolves the report and settings the same way as printing but
        /// leaves PDF auto-print mode untouched.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null) report = StiNetCoreDesignerFx.GetReportObject(requestParams);
            // Explicit settings take priority. Otherwise the export format chosen on the client is
            // read from the request.
            if (settings == null) settings = StiNetCoreDesignerFx.GetExportSettings(requestParams);

            var webResult = StiExportsHelper.ExportReportResult(requestParams, report, settings);
            // The file name goes through, and the fourth argument is true only when the helper
            // produced a non-empty name. Example: a name "Report.pdf" gives true; a null or ""
            // name gives false.
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, webResult.FileName, !string.IsNullOrEmpty(webResult.FileName), false);
        }
        #endregion

        #region Methods.email
        /// <summary>
        /// Email entry. The caller always provides StiEmailOptions: unlike the report and settings,
        /// they have no fallback here. GetEmailOptions can build them from the request.
        /// </summary>
        public static ActionResult EmailReportResult(Controller controller, StiEmailOptions options)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.EmailReportResult(requestParams, null, options, null);
        }

        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiEmailOptions options)
        {
            return StiNetCoreDesignerFx.EmailReportResult(requestParams, null, options, null);
        }

        public static ActionResult EmailReportResult(Controller controller, StiEmailOptions options, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.EmailReportResult(requestParams, null, options, settings);
        }

        public static ActionResult EmailReportResult(Controller controller, StiReport report, StiEmailOptions options)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.EmailReportResult(requestParams, report, options, null);
        }

        public static ActionResult EmailReportResult(Controller controller, StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.EmailReportResult(requestParams, report, options, settings);
        }

        /// <summary>
        /// Exports the report with the resolved settings and hands the result, together with the
        /// email options, to StiExportsHelper.EmailReportResult.
        /// </summary>
        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            if (report == null) report = StiNetCoreDesignerFx.GetReportObject(requestParams);
            if (settings == null) settings = StiNetCoreDesignerFx.GetExportSettings(requestParams);

            // Options are passed exactly as received, so a null options object reaches the helper
            // unchanged.
            var webResult = StiExportsHelper.EmailReportResult(requestParams, report, settings, options);
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.localization
        public static ActionResult GetLocalizationResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.GetLocalizationResult(requestParams);
        }

        /// <summary>
        /// Replaces the localization named in the request with the given path before delegating, so
        /// the helper loads that file rather than the client's choice.
        /// </summary>
        public static ActionResult GetLocalizationResult(Controller controller, string localizationPath)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            // Overwriting this field is the only difference from the plain controller overload.
            requestParams.Localization = localizationPath;

            return StiNetCoreDesignerFx.GetLocalizationResult(requestParams);
        }

        /// <summary>
        /// Sends an already loaded localization document as the response body. Its OuterXml is read
        /// directly, so a null document throws here.
        /// </summary>
        public static ActionResult GetLocalizationResult(Controller controller, XmlDocument localization)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            // The document's full XML text is wrapped as a string result and skips
            // StiLocalizationHelperFx entirely.
            var webResult = DorlaRelActionResult.StringResult(requestParams, localization.OuterXml);
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }

        /// <summary>
        /// Loads the localization that requestParams.Localization names and returns it.
        /// </summary>
        public static ActionResult GetLocalizationResult(StiRequestParams requestParams)
        {
            var webResult = StiLocalizationHelperFx.GetLocalizationResult(requestParams);
            return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, null, true, false);
        }
        #endregion

        #region Methods.MVC
        /// <summary>
        /// One endpoint for the designer's routine traffic. It parses the request and dispatches on
        /// the action it carries.
        /// </summary>
        public static ActionResult DesignerEventResult(Controller controller)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.DesignerEventResult(requestParams, null);
        }

        public static ActionResult DesignerEventResult(Controller controller, StiReport report)
        {
            var requestParams = StiNetCoreDesignerFx.GetRequestParams(controller);
            return StiNetCoreDesignerFx.DesignerEventResult(requestParams, report);
        }

        public static ActionResult DesignerEventResult(StiRequestParams requestParams)
        {
            return StiNetCoreDesignerFx.DesignerEventResult(requestParams, null);
        }

        /// <summary>
        /// Answers only when the request's component is the designer. Any other component, and any
        /// action not listed in the switch, falls through to an empty ViewResult.
        /// </summary>
        public static ActionResult DesignerEventResult(StiRequestParams requestParams, StiReport report)
        {
            // Requests for other components skip the switch entirely and get the empty ViewResult.
            if (requestParams.Component == StiComponentType.Designer)
            {
                // Stays null unless one of the dictionary, code or image cases below assigns it.
                // That null is what the check after the switch tests.
                DorlaRelActionResult webResult = null;

                switch (requestParams.Action)
                {
                    // Resource requests return at once, with no report lookup. Their flags, false
                    // and true, differ from every other result in this class.
                    case StiAction.Resource:
                        webResult = StiDesignerResourcesHelper.Get(requestParams);
                        return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, webResult.FileName, false, true);

                    #region Preview
                    // All four preview-style actions share one handler. The interaction helper
                    // tells them apart from the request parameters.
                    case StiAction.GetPages:
                    case StiAction.Interaction:
                    case StiAction.PreviewReport:
                    case StiAction.Variables:
                        return PreviewReportResult(requestParams, report);
                    #endregion

                    // Passes null settings, so the print format comes from the request, and PDF
                    // output gets the print-dialog mode.
                    case StiAction.PrintReport:
                        return PrintReportResult(requestParams, report);

                    #region Export
                    // Delegates with null settings, so the export format is read from the request,
                    // as in a direct export call.
                    case StiAction.ExportReport:
                        return ExportReportResult(requestParams, report);
                    #endregion

                    #region Localization
                    // Here requestParams.Localization is left as sent, so the client's selected
                    // language file is returned.
                    case StiAction.GetLocalization:
                        return GetLocalizationResult(requestParams);
                    #endregion

                    // Dictionary and code actions only set webResult and break. The shared
                    // wrapping after the switch builds their response.
                    case StiAction.TestConnection:
                        webResult = StiDictionaryHelperFx.TestConnection(requestParams);
                        break;

                    case StiAction.RetrieveColumns:
                        webResult = StiDictionaryHelperFx.RetrieveColumns(requestParams);
                        break;

                    // Neither of these two cases passes the report parameter. The helpers work
                    // from the request parameters alone.
                    case StiAction.GetReportCode:
                        webResult = StiReportHelperFx.GetReportCodeResult(requestParams);
                        break;

                    case StiAction.GetComponentImage:
                        webResult = StiReportHelperFx.GetComponentImageResult(requestParams);
                        break;
                }

                // Null here means the action matched no case, or the chosen helper returned null.
                // Both end in the empty ViewResult.
                if (webResult != null)
                {
                    return new StiNetCoreActionResult(webResult.Data, webResult.ContentType, webResult.FileName, false, false);
                }
            }

            // The fallback for unhandled component or action values. It returns a default
            // ViewResult with no model.
            return new ViewResult();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the inner XML of the language list offered by the designer. It returns "" when
        /// LocalizationDirectory is unset, when no candidate path exists, or when no usable file is
        /// found.
        /// </summary>
        private string GetLocalizationsList()
        {
            // With no directory configured, no mapping is tried, and RenderConfig then omits the
            // LocalizationsList element.
            if (string.IsNullOrEmpty(options.LocalizationDirectory))
            {
                return string.Empty;
            }

            // The setting is first tried as a literal file-system path. The mapped forms below are
            // tried only while nothing exists at the current candidate.
            string path = options.LocalizationDirectory;
            // Wraps the view's ASP.NET Core context in the library's HttpContext so its
            // Server.MapPath and MapRootPath helpers can be used.
            var context = new HttpContext(this.htmlHelper.ViewContext.HttpContext);

            // Up to five candidates are tried in this order: the raw value, MapPath of it, MapPath
            // with a leading "/", MapRootPath of it, and MapRootPath with a leading "/". Example:
            // "Localization" that is not found as given is next mapped under the web path, and so
            // on, until a directory exists.
            if (!Directory.Exists(path))
            {
                path = context.Server.MapPath(options.LocalizationDirectory);
            }

            if (!Directory.Exists(path))
            {
                path = context.Server.MapPath("/" + options.LocalizationDirectory);
            }

            if (!Directory.Exists(path))
            {
                path = context.Server.MapRootPath(options.LocalizationDirectory);
            }

            if (!Directory.Exists(path))
            {
                path = context.Server.MapRootPath("/" + options.LocalizationDirectory);
            }

            // If none of the five candidates exists, the method skips the listing and returns "".
            if (Directory.Exists(path))
            {
                var dir = new DirectoryInfo(path);
                var xmlList = new XmlDocument();
                var element = xmlList.CreateElement("LocalizationsList");
                xmlList.AppendChild(element);

                XmlElement xmlItem;
                XmlElement xmlProp;
                string fileLang;
                string description;
                string cultureName;
                // Reads only the top level of the directory. Files in subfolders are not listed.
                var files = dir.GetFiles();

                foreach (var file in files)
                {
                    // Accepts names ending in ".xml" but not ".ext.xml". The test is
                    // case-sensitive, so "de.XML" is skipped, while "de.xml" passes and
                    // "de.ext.xml" does not.
                    if (file.FullName.EndsWith(".xml") && !file.FullName.EndsWith(".ext.xml"))
                    {
                        // A file that GetParam cannot read is dropped silently by the empty catch,
                        // so one bad file does not stop the rest of the list.
                        try
                        {
                            Base.Localization.StiLocalization.GetParam(file.FullName, out fileLang, out description, out cultureName, null);
                            // Files whose header yields no language are skipped, so only readable
                            // localization files become entries.
                            if (!string.IsNullOrEmpty(fileLang))
                            {
                                xmlItem = xmlList.CreateElement("Value");
                                element.AppendChild(xmlItem);

                                xmlProp = xmlList.CreateElement("FileName");
                                // FileName holds the full path, joined from the resolved directory
                                // and the file name, not the bare name.
                                xmlProp.InnerText = Path.Combine(path, file.Name);
                                xmlItem.AppendChild(xmlProp);

                                xmlProp = xmlList.CreateElement("Language");
                                xmlProp.InnerText = fileLang;
                                xmlItem.AppendChild(xmlProp);

                                xmlProp = xmlList.CreateElement("Description");
                                xmlProp.InnerText = description;
                                xmlItem.AppendChild(xmlProp);

                                xmlProp = xmlList.CreateElement("CultureName");
                                xmlProp.InnerText = cultureName;
                                xmlItem.AppendChild(xmlProp);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Returns only the children, a run of Value elements with no wrapper. RenderConfig
                // supplies its own LocalizationsList element around them.
                return element.InnerXml;
            }

            // Reached only when no candidate directory existed. It matches the empty result of an
            // unset setting.
            return string.Empty;
        }

        /// <summary>
        /// Reports which data adapters are enabled. Each flag is found by searching the joined type
        /// names of the enabled adapter services for a fixed class name.
        /// </summary>
        private string GetDataAdaptersList()
        {
            var adapters = string.Empty;
            // Only services with ServiceEnabled set are joined. A registered but disabled adapter
            // reads as False.
            foreach (var service in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
            {
                adapters += service.GetType()?.ToString() + "\n";
            }

            // Builds a root-less fragment of sibling elements for the Database element's InnerXml.
            // Booleans format as "True" or "False". Index {0} is used twice, so the XML and JSON
            // adapter flags both follow the data table adapter. Matching is by substring, so any
            // enabled type whose full name contains the searched text counts.
            // AdapterBusinessObject is always the literal False.
            var elementBase = string.Format(
                "<AdapterXmlData>{0}</AdapterXmlData>" +
                "<AdapterJsonData>{0}</AdapterJsonData>" +
                "<AdapterDB2>{1}</AdapterDB2>" +
                "<AdapterFirebird>{2}</AdapterFirebird>" +
                "<AdapterInformix>{3}</AdapterInformix>" +
                "<AdapterMSAccess>{4}</AdapterMSAccess>" +
                "<AdapterMySql>{5}</AdapterMySql>" +
                "<AdapterOdbc>{6}</AdapterOdbc>" +
                "<AdapterOleDb>{7}</AdapterOleDb>" +
                "<AdapterOracle>{8}</AdapterOracle>" +
                "<AdapterOracleODP>{9}</AdapterOracleODP>" +
                "<AdapterPostgreSQL>{10}</AdapterPostgreSQL>" +
                "<AdapterSql>{11}</AdapterSql>" +
                "<AdapterSqlCe>{12}</AdapterSqlCe>" +
                "<AdapterSQLite>{13}</AdapterSQLite>" +
                "<AdapterSybaseAds>{14}</AdapterSybaseAds>" +
                "<AdapterSybaseAse>{15}</AdapterSybaseAse>" +
                "<AdapterUniDirect>{16}</AdapterUniDirect>" +
                "<AdapterDataView>{17}</AdapterDataView>" +
                "<AdapterVistaDB>{18}</AdapterVistaDB>" +
                "<AdapterVirtual>{19}</AdapterVirtual>" +
                "<AdapterDBase>{20}</AdapterDBase>" +
                "<AdapterUser>{21}</AdapterUser>" +
                "<AdapterBusinessObject>{22}</AdapterBusinessObject>" +
                "<AdapterCrossTab>{23}</AdapterCrossTab>" +
                "<AdapterCsv>{24}</AdapterCsv>" +
                "<AdapterDotConnectUniversal>{25}</AdapterDotConnectUniversal>" +
                "<AdapterEffiProz>{26}</AdapterEffiProz>",
                    adapters.IndexOf("StiDataTableAdapterService") >= 0,
                    adapters.IndexOf("StiDB2AdapterService") >= 0,
                    adapters.IndexOf("StiFirebirdAdapterService") >= 0,
                    adapters.IndexOf("StiInformixAdapterService") >= 0,
                    adapters.IndexOf("StiMSAccessAdapterService") >= 0,
                    adapters.IndexOf("StiMySqlAdapterService") >= 0,
                    adapters.IndexOf("StiOdbcAdapterService") >= 0,
                    adapters.IndexOf("StiOleDbAdapterService") >= 0,
                    adapters.IndexOf("StiOracleAdapterService") >= 0,
                    adapters.IndexOf("StiOracleODPAdapterService") >= 0,
                    adapters.IndexOf("StiPostgreSQLAdapterService") >= 0,
                    adapters.IndexOf("StiSqlAdapterService") >= 0,
                    adapters.IndexOf("StiSqlCeAdapterService") >= 0,
                    adapters.IndexOf("StiSQLiteAdapterService") >= 0,
                    adapters.IndexOf("StiSybaseAdsAdapterService") >= 0,
                    adapters.IndexOf("StiSybaseAseAdapterService") >= 0,
                    adapters.IndexOf("StiUniDirectAdapterService") >= 0,
                    adapters.IndexOf("StiDataViewAdapterService") >= 0,
                    adapters.IndexOf("StiVistaDBAdapterService") >= 0,
                    adapters.IndexOf("StiVirtualAdapterService") >= 0,
                    adapters.IndexOf("StiDBaseAdapterService") >= 0,
                    adapters.IndexOf("StiUserAdapterService") >= 0,
                    false,
                    adapters.IndexOf("StiCrossTabAdapterService") >= 0,
                    adapters.IndexOf("StiCsvAdapterService") >= 0,
                    adapters.IndexOf("StiDotConnectUniversalAdapterService") >= 0,
                    adapters.IndexOf("StiEffiProzAdapterService") >= 0
            );

            // Not a full XML document. Assigning it to InnerXml in RenderConfig works because
            // InnerXml accepts a fragment with several top-level elements.
            return elementBase;
        }

        /// <summary>
        /// Builds the designer's whole client configuration as a single XML document, then returns
        /// it gzip-packed. The embed script then URL-encodes it into the config flashvar.
        /// </summary>
        private string RenderConfig()
        {
            // The document gets a UTF-8 declaration first, then one root element. Everything after
            // that hangs off the root or off a section element.
            var xmlConfigurat = new XmlDocument();
            var xmlDecl = xmlConfigurat.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlConfigurat.AppendChild(xmlDecl);
            XmlElement configurat = null;
            XmlElement root = null;
            XmlElement element = null;
            // The root carries fixed serializer attributes: type, version and application. They
            // are identical on every render.
            var general = xmlConfigurat.CreateElement("StiSerializer");
            general.SetAttribute("type", "Net");
            general.SetAttribute("version", "1.02");
            general.SetAttribute("application", "StiOptions");
            xmlConfigurat.AppendChild(general);

            // The Connection section mixes server settings (repeat count, timeout, logger) with
            // one appearance flag, ShowCancelButton.
            configurat = xmlConfigurat.CreateElement("Connection");
            general.AppendChild(configurat);
            element = xmlConfigurat.CreateElement("ClientRepeatCount");
            element.InnerText = options.Server.RepeatCount.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ClientRequestTimeout");
            element.InnerText = options.Server.RequestTimeout.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("EnableDataLogger");
            element.InnerText = options.Server.EnableDataLogger.ToString();
            configurat.AppendChild(element);
            // This comes from options.Appearance although it sits in the Connection section.
            element = xmlConfigurat.CreateElement("ShowCancelButton");
            element.InnerText = options.Appearance.ShowCancelButton.ToString();
            configurat.AppendChild(element);

            configurat = xmlConfigurat.CreateElement("Appearance");
            general.AppendChild(configurat);
            element = xmlConfigurat.CreateElement("ShowTooltips");
            element.InnerText = options.Appearance.ShowTooltips.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowTooltipsHelp");
            element.InnerText = options.Appearance.ShowTooltipsHelp.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowFormsHelp");
            element.InnerText = options.Appearance.ShowDialogsHelp.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowFormsHints");
            element.InnerText = options.Appearance.ShowDialogsHints.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("DateFormat");
            // DateFormat, the About dialog texts and similar string options are copied verbatim as
            // element text.
            element.InnerText = options.Appearance.DateFormat;
            configurat.AppendChild(element);

            configurat = xmlConfigurat.CreateElement("AboutDialog");
            general.AppendChild(configurat);
            element = xmlConfigurat.CreateElement("TextLine1");
            element.InnerText = options.Appearance.AboutDialogTextLine1;
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("TextLine2");
            element.InnerText = options.Appearance.AboutDialogTextLine2;
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("Url");
            element.InnerText = options.Appearance.AboutDialogUrl;
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("UrlText");
            element.InnerText = options.Appearance.AboutDialogUrlText;
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("FrameworkType");
            // A fixed label, not drawn from options.
            element.InnerText = ".NET Core";
            configurat.AppendChild(element);
            // The selected localization always goes out. The list of available files follows only
            // when GetLocalizationsList found some.
            root = xmlConfigurat.CreateElement("Localizations");
            general.AppendChild(root);
            element = xmlConfigurat.CreateElement("Localization");
            element.InnerText = options.Localization;
            root.AppendChild(element);
            // An empty list string means no LocalizationsList element at all, not an empty one.
            var localizationsList = GetLocalizationsList();
            if (!string.IsNullOrEmpty(localizationsList))
            {
                element = xmlConfigurat.CreateElement("LocalizationsList");
                // InnerXml parses the Value elements so they become real child nodes rather than
                // escaped text.
                element.InnerXml = localizationsList;
                root.AppendChild(element);
            }

            // Print flags are written as .NET boolean text, so the client reads "True" or "False".
            configurat = xmlConfigurat.CreateElement("Print");
            general.AppendChild(configurat);
            element = xmlConfigurat.CreateElement("ShowPrintDialog");
            element.InnerText = options.Print.ShowPrintDialog.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("AutoPageOrientation");
            element.InnerText = options.Print.AutoPageOrientation.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("AutoPageScale");
            element.InnerText = options.Print.AutoPageScale.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowDefaultPrint");
            element.InnerText = options.Print.AllowDefaultPrint.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowPrintToPdf");
            element.InnerText = options.Print.AllowPrintToPdf.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowPrintToHtml");
            element.InnerText = options.Print.AllowPrintToHtml.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("PrintAsBitmap");
            element.InnerText = options.Print.PrintAsBitmap.ToString();
            configurat.AppendChild(element);

            // Theme is written at the top level, outside any section, and the same stripped value
            // is sent again in the embed script.
            element = xmlConfigurat.CreateElement("Theme");
            // Removes the text "Office2007" wherever it appears in the enum name, so a name made
            // only of that text becomes "". The rest of the name is kept.
            element.InnerText = options.Theme.ToString().Replace("Office2007", string.Empty);
            general.AppendChild(element);
            // The client-side function name is copied as given. An unset value leaves the element
            // empty.
            element = xmlConfigurat.CreateElement("DesignerEventFunction");
            element.InnerText = options.Behavior.DesignerEventFunction;
            general.AppendChild(element);
            configurat = xmlConfigurat.CreateElement("Designer");
            general.AppendChild(configurat);
            element = xmlConfigurat.CreateElement("SaveMode");
            element.InnerText = options.Behavior.SaveReportMode.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("SaveAsMode");
            element.InnerText = options.Behavior.SaveReportAsMode.ToString();
            configurat.AppendChild(element);
            // These three flags depend only on whether the matching action name is set. Example:
            // Actions.SaveReportAs "SaveAs" gives True; null or "" gives False.
            element = xmlConfigurat.CreateElement("SaveAsOnServer");
            element.InnerText = (!string.IsNullOrEmpty(options.Actions.SaveReportAs)).ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ExitOnServer");
            element.InnerText = (!string.IsNullOrEmpty(options.Actions.Exit)).ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("CreateReportOnServer");
            element.InnerText = (!string.IsNullOrEmpty(options.Actions.CreateReport)).ToString();
            configurat.AppendChild(element);
            // The interval is written as the option's default ToString text, with no unit
            // attached.
            element = xmlConfigurat.CreateElement("AutoSaveInterval");
            element.InnerText = options.Behavior.AutoSaveInterval.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("RunWizardAfterLoad");
            element.InnerText = options.Behavior.RunWizardAfterLoad.ToString();
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("Title");
            element.InnerText = options.Appearance.BrowserTitle;
            configurat.AppendChild(element);
            element = xmlConfigurat.CreateElement("ExitUrl");
            element.InnerText = options.Behavior.ExitUrl;
            configurat.AppendChild(element);
            // A second Appearance element, nested inside Designer. It is separate from the
            // top-level Appearance section built above.
            root = xmlConfigurat.CreateElement("Appearance");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("GridSizeCentimetres");
            element.InnerText = options.Appearance.GridSizeInCentimetres.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("GridSizeHundredthsOfInch");
            element.InnerText = options.Appearance.GridSizeInHundredthsOfInches.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("GridSizeInch");
            element.InnerText = options.Appearance.GridSizeInInches.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("GridSizeMillimeters");
            element.InnerText = options.Appearance.GridSizeInMillimeters.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowSaveFileDialog");
            element.InnerText = options.Behavior.ShowSaveDialog.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowMoreDetailsButton");
            element.InnerText = options.Appearance.ShowMoreDetailsButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("SetReportModifiedWhenOpening");
            element.InnerText = options.Behavior.SetReportModifiedWhenOpening.ToString();
            root.AppendChild(element);
            // Database holds the adapter fragment from GetDataAdaptersList as real child elements.
            element = xmlConfigurat.CreateElement("Database");
            element.InnerXml = GetDataAdaptersList();
            configurat.AppendChild(element);
            // Dictionary permissions and alias display flags are copied one to one from
            // options.Dictionary.
            root = xmlConfigurat.CreateElement("Dictionary");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("AllowModifyConnections");
            element.InnerText = options.Dictionary.AllowModifyConnections.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowModifyDataSources");
            element.InnerText = options.Dictionary.AllowModifyDataSources.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowModifyDictionary");
            element.InnerText = options.Dictionary.AllowModifyDictionary.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowModifyRelations");
            element.InnerText = options.Dictionary.AllowModifyRelations.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("AllowModifyVariables");
            element.InnerText = options.Dictionary.AllowModifyVariables.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowConnectionType");
            element.InnerText = options.Dictionary.ShowConnectionType.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowActionsMenu");
            element.InnerText = options.Dictionary.ShowActionsMenu.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowTestConnectionButton");
            element.InnerText = options.Dictionary.ShowTestConnectionButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForBusinessObject");
            element.InnerText = options.Dictionary.ShowOnlyAliasForBusinessObjects.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForDatabase");
            element.InnerText = options.Dictionary.ShowOnlyAliasForConnections.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForDataSource");
            element.InnerText = options.Dictionary.ShowOnlyAliasForDataSources.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForDataRelation");
            element.InnerText = options.Dictionary.ShowOnlyAliasForDataRelations.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForDataColumn");
            element.InnerText = options.Dictionary.ShowOnlyAliasForDataColumns.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOnlyAliasForVariable");
            element.InnerText = options.Dictionary.ShowOnlyAliasForVariables.ToString();
            root.AppendChild(element);

            // Main menu visibility mostly mirrors options.FileMenu. ShowExitButton is the one
            // computed entry.
            root = xmlConfigurat.CreateElement("MainMenu");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("ShowClose");
            element.InnerText = options.FileMenu.ShowClose.ToString();
            root.AppendChild(element);
            // Exit shows only if the menu allows it and there is somewhere to go. Example:
            // ShowExit true, Actions.Exit "", ExitUrl "/home" gives True; with both empty it gives
            // False despite ShowExit.
            element = xmlConfigurat.CreateElement("ShowExitButton");
            element.InnerText = (options.FileMenu.ShowExit && (!string.IsNullOrEmpty(options.Actions.Exit) || !string.IsNullOrEmpty(options.Behavior.ExitUrl))).ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNew");
            element.InnerText = options.FileMenu.ShowNew.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNewPage");
            element.InnerText = options.FileMenu.ShowNewPage.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNewReport");
            element.InnerText = options.FileMenu.ShowNewReport.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNewReportWithWizard");
            element.InnerText = options.FileMenu.ShowNewReportWithWizard.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOpenReport");
            element.InnerText = options.FileMenu.ShowOpen.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreview");
            element.InnerText = options.FileMenu.ShowPreview.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreviewAsPdf");
            element.InnerText = options.FileMenu.ShowPreviewAsPdf.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreviewAsHtml");
            element.InnerText = options.FileMenu.ShowPreviewAsHtml.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreviewAsXps");
            element.InnerText = options.FileMenu.ShowPreviewAsXps.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowSaveAs");
            element.InnerText = options.FileMenu.ShowSaveAs.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowSaveReport");
            element.InnerText = options.FileMenu.ShowSave.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("Caption");
            element.InnerText = options.FileMenu.Caption;
            root.AppendChild(element);

            // The designer Toolbar section takes its About button flag from options.FileMenu, not
            // from options.Toolbar.
            root = xmlConfigurat.CreateElement("Toolbar");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("ShowSelectLanguage");
            element.InnerText = options.Toolbar.ShowSelectLanguage.ToString();
            root.AppendChild(element);
            // Note the source: FileMenu.ShowAbout drives the designer toolbar's About button.
            element = xmlConfigurat.CreateElement("ShowAboutButton");
            element.InnerText = options.FileMenu.ShowAbout.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowCodeTab");
            element.InnerText = options.Toolbar.ShowCodeTab.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreviewReportTab");
            element.InnerText = options.Toolbar.ShowPreviewReportTab.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowDictionaryTab");
            element.InnerText = options.Toolbar.ShowDictionaryTab.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowEventsTab");
            element.InnerText = options.Toolbar.ShowEventsTab.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("Zoom");
            element.InnerText = options.Toolbar.Zoom.ToString();
            root.AppendChild(element);

            // The Viewer section configures the preview inside the designer and has its own
            // Appearance, Toolbar and Exports groups.
            configurat = xmlConfigurat.CreateElement("Viewer");
            general.AppendChild(configurat);
            root = xmlConfigurat.CreateElement("Appearance");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("AutoHideScrollbars");
            element.InnerText = options.Appearance.AutoHideScrollbars.ToString();
            root.AppendChild(element);
            // The colour is sent as four decimal channels in A, R, G, B order. Opaque white, for
            // example, is written as "255, 255, 255, 255".
            var color = options.Appearance.CurrentPageBorderColor;
            element = xmlConfigurat.CreateElement("CurrentPageBorderColor");
            element.InnerText = string.Format("{0}, {1}, {2}, {3}", color.A, color.R, color.G, color.B);
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("OpenLinksTarget");
            element.InnerText = options.Appearance.OpenLinksWindow;
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("VariablesPanelColumns");
            element.InnerText = options.Appearance.ParametersPanelColumnsCount.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("VariablesPanelEditorWidth");
            element.InnerText = options.Appearance.ParametersPanelEditorWidth.ToString();
            root.AppendChild(element);

            // Preview toolbar flags come from options.PreviewToolbar. A few buttons are pinned
            // below regardless of options.
            root = xmlConfigurat.CreateElement("Toolbar");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("ShowMainToolbar");
            element.InnerText = options.PreviewToolbar.Visible.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNavigateToolbar");
            element.InnerText = options.PreviewToolbar.ShowNavigatePanel.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowViewModeToolbar");
            element.InnerText = options.PreviewToolbar.ShowViewModePanel.ToString();
            root.AppendChild(element);
            // The viewer's About button is always hidden. Options cannot turn it on.
            element = xmlConfigurat.CreateElement("ShowAboutButton");
            element.InnerText = "False";
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowBookmarksButton");
            element.InnerText = options.PreviewToolbar.ShowBookmarksButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowFindButton");
            element.InnerText = options.PreviewToolbar.ShowFindButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowFirstPageButton");
            element.InnerText = options.PreviewToolbar.ShowFirstPageButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowFullScreenButton");
            element.InnerText = options.PreviewToolbar.ShowFullScreenButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowGoToPageButton");
            element.InnerText = options.PreviewToolbar.ShowGoToPageButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowLastPageButton");
            element.InnerText = options.PreviewToolbar.ShowLastPageButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowNextPageButton");
            element.InnerText = options.PreviewToolbar.ShowNextPageButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowOpenButton");
            element.InnerText = options.PreviewToolbar.ShowOpenButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPageViewModeContinuousButton");
            element.InnerText = options.PreviewToolbar.ShowContinuousPageViewModeButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPageViewModeMultipleButton");
            element.InnerText = options.PreviewToolbar.ShowMultiplePageViewModeButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPageViewModeSingleButton");
            element.InnerText = options.PreviewToolbar.ShowSinglePageViewModeButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowParametersButton");
            element.InnerText = options.PreviewToolbar.ShowParametersButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowParametersPanel");
            element.InnerText = options.PreviewToolbar.ShowParametersButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPreviousPageButton");
            element.InnerText = options.PreviewToolbar.ShowPreviousPageButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowPrintButton");
            element.InnerText = options.PreviewToolbar.ShowPrintButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowSaveButton");
            element.InnerText = options.PreviewToolbar.ShowSaveButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowSendEMailButton");
            element.InnerText = options.PreviewToolbar.ShowSendEmailButton.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowThumbnailsButton");
            element.InnerText = options.PreviewToolbar.ShowThumbnailsButton.ToString();
            root.AppendChild(element);
            // Design and Exit buttons in the embedded viewer are always written as False.
            element = xmlConfigurat.CreateElement("ShowDesignButton");
            element.InnerText = "False";
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExitButton");
            element.InnerText = "False";
            root.AppendChild(element);

            // Each export format flag maps one to one from options.Exports, with the client's
            // element names differing in places, such as Ppt for PowerPoint.
            root = xmlConfigurat.CreateElement("Exports");
            configurat.AppendChild(root);
            element = xmlConfigurat.CreateElement("ShowExportDialog");
            element.InnerText = options.Exports.ShowExportDialog.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToDocument");
            element.InnerText = options.Exports.ShowExportToDocument.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToPdf");
            element.InnerText = options.Exports.ShowExportToPdf.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToXps");
            element.InnerText = options.Exports.ShowExportToXps.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToPpt");
            element.InnerText = options.Exports.ShowExportToPowerPoint.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToHtml");
            element.InnerText = options.Exports.ShowExportToHtml.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToMht");
            element.InnerText = options.Exports.ShowExportToMht.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToText");
            element.InnerText = options.Exports.ShowExportToText.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToRtf");
            element.InnerText = options.Exports.ShowExportToRtf.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToWord2007");
            element.InnerText = options.Exports.ShowExportToWord2007.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToOpenDocumentWriter");
            element.InnerText = options.Exports.ShowExportToOpenDocumentWriter.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToExcel");
            element.InnerText = options.Exports.ShowExportToExcel.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToExcelXml");
            element.InnerText = options.Exports.ShowExportToExcelXml.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToExcel2007");
            element.InnerText = options.Exports.ShowExportToExcel2007.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToOpenDocumentCalc");
            element.InnerText = options.Exports.ShowExportToOpenDocumentCalc.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToCsv");
            element.InnerText = options.Exports.ShowExportToCsv.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToDbf");
            element.InnerText = options.Exports.ShowExportToDbf.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToXml");
            element.InnerText = options.Exports.ShowExportToXml.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToDif");
            element.InnerText = options.Exports.ShowExportToDif.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToSylk");
            element.InnerText = options.Exports.ShowExportToSylk.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToBmp");
            element.InnerText = options.Exports.ShowExportToImageBmp.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToGif");
            element.InnerText = options.Exports.ShowExportToImageGif.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToJpeg");
            element.InnerText = options.Exports.ShowExportToImageJpeg.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToPcx");
            element.InnerText = options.Exports.ShowExportToImagePcx.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToPng");
            element.InnerText = options.Exports.ShowExportToImagePng.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToTiff");
            element.InnerText = options.Exports.ShowExportToImageTiff.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToMetafile");
            element.InnerText = options.Exports.ShowExportToImageMetafile.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToSvg");
            element.InnerText = options.Exports.ShowExportToImageSvg.ToString();
            root.AppendChild(element);
            element = xmlConfigurat.CreateElement("ShowExportToSvgz");
            element.InnerText = options.Exports.ShowExportToImageSvgz.ToString();
            root.AppendChild(element);

            // The packed string, not the raw XML, is returned. RenderFlashScript URL-encodes it
            // before embedding.
            return StiGZipHelper.Pack(xmlConfigurat.OuterXml);
        }

        /// <summary>
        /// Backing field shared by all requests in the process. It stays null until the getter
        /// first runs, unless a setter call fills it.
        /// </summary>
        private static StiCacheHelper cacheHelper = null;
        /// <summary>
        /// The cache helper attached to every StiRequestParams built by GetRequestParams, and the
        /// one GetReportObject reads through. Assigning a custom helper at startup changes where
        /// all these methods find reports.
        /// </summary>
        public static StiCacheHelper CacheHelper
        {
            get
            {
                // Created lazily on first read, so a value assigned before any request is used
                // instead of the default.
                if (cacheHelper == null) cacheHelper = new StiCacheHelper();
                return cacheHelper;
            }
            set
            {
                // Assigning null is allowed. The next read then creates a fresh default helper.
                cacheHelper = value;
            }
        }

        /// <summary>
        /// Forwards to the viewer's URL builder with an extra trailing argument of 0. The
        /// designer's URL therefore matches the viewer's for the same route template and
        /// controller.
        /// </summary>
        internal static string GetRequestUrl(IHtmlHelper htmlHelper, string template, string controller, bool useRelativeUrls, bool passQueryParameters)
        {
            // The template may keep an "{action}" token. GetResourceUrl replaces it afterwards.
            return StiNetCoreViewer.GetRequestUrl(htmlHelper, template, controller, useRelativeUrls, passQueryParameters, 0);
        }

        /// <summary>
        /// Turns a request URL into a resource URL template. It substitutes the designer event
        /// action for "{action}" and appends the resource query parameters after "?" or "&amp;".
        /// </summary>
        private static string GetResourceUrl(string requestUrl, string designerEvent)
        {
            // The separator depends on a "?" found after the first character. Example:
            // "/Designer/{action}" with action "DesignerEvent" becomes "/Designer/DesignerEvent?",
            // while "/D/{action}?x=1" becomes "/D/DesignerEvent?x=1&".
            string url = requestUrl.Replace("{action}", designerEvent) + (requestUrl.IndexOf("?") > 0 ? "&" : "?");
            // The "{0}" in dorlarel_data is left in place on purpose. Callers pass this URL to
            // string.Format to insert a resource name such as "scripts" or "DesignerFx_Web.swf".
            // The assembly version is appended to the query string.
            url += "dorlarel_component=DesignerFx&dorlarel_action=Resource&dorlarel_data={0}&dorlarel_version=" + StiVersionHelper.AssemblyVersion;

            // The result still contains "{0}". Callers must pass it through string.Format, and
            // literal braces elsewhere in the URL would break that call.
            return url;
        }
        #endregion

        /// <summary>
        /// Stores its arguments without checking them. All markup is produced later, at render
        /// time, from these values.
        /// </summary>
        public StiNetCoreDesignerFx(IHtmlHelper htmlHelper, string id, StiNetCoreDesignerFxOptions options)
        {
            this.htmlHelper = htmlHelper;
            this.ID = id;
            this.options = options;
        }

        #region Methods.static
        /// <summary>
        /// The only place in this class where requests are parsed. It wraps the ASP.NET Core
        /// context, lets StiRequestParamsHelper read it, and then attaches the shared cache helper.
        /// </summary>
        public static StiRequestParams GetRequestParams(Controller controller)
        {
            // The library's HttpContext wrapper is what StiRequestParamsHelper expects, not the
            // ASP.NET Core type itself.
            var context = new HttpContext(controller.HttpContext);
            var requestParams = StiRequestParamsHelper.Get(context);
            // This assignment is what later lets the report fallbacks call
            // requestParams.Cache.Helper. Parameters built any other way need the same step.
            requestParams.Cache.Helper = StiNetCoreDesignerFx.CacheHelper;
            return requestParams;
        }

        /// <summary>
        /// Convenience overload. It parses the request again rather than reusing an earlier
        /// StiRequestParams.
        /// </summary>
        public static NameValueCollection GetFormValues(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetFormValues(requestParams);
        }

        /// <summary>
        /// Returns the form values the request parser already collected.
        /// </summary>
        public static NameValueCollection GetFormValues(StiRequestParams requestParams)
        {
            return requestParams.FormValues;
        }

        /// <summary>
        /// Route values are rebuilt by the viewer helper from the parsed parameters.
        /// </summary>
        public static RouteValueDictionary GetRouteValues(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetRouteValues(requestParams);
        }

        public static RouteValueDictionary GetRouteValues(StiRequestParams requestParams)
        {
            return StiNetCoreViewer.GetRouteValues(requestParams);
        }

        /// <summary>
        /// Parses the request and then loads its report from the cache.
        /// </summary>
        public static StiReport GetReportObject(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetReportObject(requestParams);
        }

        /// <summary>
        /// Reads straight through requestParams.Cache.Helper. A null helper throws a
        /// NullReferenceException here, so it suits parameters built by GetRequestParams.
        /// </summary>
        public static StiReport GetReportObject(StiRequestParams requestParams)
        {
            // GetReportInternal works out from the request parameters which cached report to
            // return.
            return requestParams.Cache.Helper.GetReportInternal(requestParams);
        }

        /// <summary>
        /// Rebuilds the export settings the client chose, as the print and export fallbacks do.
        /// </summary>
        public static StiExportSettings GetExportSettings(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetExportSettings(requestParams);
        }

        /// <summary>
        /// The same call the print, export and email families make when no settings are given.
        /// </summary>
        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            return StiExportsHelper.GetExportSettings(requestParams);
        }

        /// <summary>
        /// Builds email options from the request through the viewer helper. Callers can pass the
        /// result to EmailReportResult.
        /// </summary>
        public static StiEmailOptions GetEmailOptions(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetEmailOptions(requestParams);
        }

        public static StiEmailOptions GetEmailOptions(StiRequestParams requestParams)
        {
            return StiNetCoreViewer.GetEmailOptions(requestParams);
        }

        /// <summary>
        /// Returns the localization name carried by the request, as parsed.
        /// </summary>
        public static string GetLocalizationName(Controller controller)
        {
            var requestParams = GetRequestParams(controller);
            return GetLocalizationName(requestParams);
        }

        /// <summary>
        /// Reads the field that the path-taking GetLocalizationResult overload overwrites.
        /// </summary>
        public static string GetLocalizationName(StiRequestParams requestParams)
        {
            return requestParams.Localization;
        }
        #endregion

        /// <summary>
        /// Builds the first script tag. It points at the "scripts" resource at the URL from
        /// GetResourceUrl, and CreateChildControls adds it before the embed script.
        /// </summary>
        private StiJavaScript RenderMainScript()
        {
            // Query parameters are passed for resources only when
            // options.Server.PassQueryParametersForResources is set. Compare the forced true used
            // for the client url in RenderFlashScript.
            string resultUrl = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);
            string resourceUrl = GetResourceUrl(resultUrl, options.Actions.DesignerEvent);

            StiJavaScript controlScript = new StiJavaScript();
            // Fills the "{0}" slot with "scripts". Example: "/D/DesignerEvent?…dorlarel_data={0}…"
            // becomes "…dorlarel_data=scripts…".
            controlScript.ScriptUrl = string.Format(resourceUrl, "scripts");

            return controlScript;
        }

        /// <summary>
        /// Builds the inline script that embeds the designer. It settles a license flag, prepares
        /// Base64 and URL-encoded flashvars, and formats one swfobject.embedSWF call.
        /// </summary>
        private StiJavaScript RenderFlashScript()
        {
            #region Check license key
            // Starts from the key returned by the validator. Every later check can only move the
            // flag from valid to invalid.
            var licenseKey = Stimulsoft.Base.Licenses.StiLicenseKeyValidator.GetLicenseKey();
            bool invalidLicenseFile = !Stimulsoft.Base.Licenses.StiLicenseKeyValidator.IsValid(Stimulsoft.Base.Licenses.StiProductIdent.DesignerFx, licenseKey);

            // Also marks the license invalid unless the assembly-qualified name of StiLicense
            // contains the fixed token text.
            if (!(typeof(Stimulsoft.Base.StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")))
                invalidLicenseFile = true;

            // The signature check runs only if the earlier checks passed.
            if (!invalidLicenseFile)
            {
                try
                {
                    using (var rsaForVerify = new Stimulsoft.System.Security.Cryptography.RSACryptoServiceProvider(512))
                    using (var shaForVerify = new Stimulsoft.System.Security.Cryptography.SHA1CryptoServiceProvider())
                    {
                        // Loads the fixed public key used to check the key's signature. The key
                        // text is used as is.
                        rsaForVerify.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                        // Checks the key's signature bytes against its check bytes, using SHA-1
                        // hashing. A failed match leaves invalidLicenseFile true.
                        invalidLicenseFile = !rsaForVerify.VerifyData(licenseKey.GetCheckBytes(), shaForVerify, licenseKey.GetSignatureBytes());
                    }
                }
                catch (Exception)
                {
                    // Any exception while verifying, including one from a missing key, counts as
                    // an invalid license rather than a failure of the page.
                    invalidLicenseFile = true;
                }
            }
            #endregion

            // Trimmed so that the trailing space added below is the only difference between the
            // two license states.
            string version = StiVersionHelper.ProductVersion.Trim();
            string resultUrl = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);
            string resourceUrl = GetResourceUrl(resultUrl, options.Actions.DesignerEvent);
            // The license flag is sent as the version text: with one trailing space when valid,
            // without it when not. Example: a version text V becomes Base64 of "V " or of "V"
            // before URL encoding.
            string licenseData = Convert.ToBase64String(Encoding.UTF8.GetBytes(invalidLicenseFile ? version : (version + " ")));
            // Calls RenderConfig, which also scans the localization directory, so each render
            // repeats that file-system work.
            string optionsData = RenderConfig();
            // The client request URL always passes query parameters, unlike resource URLs, which
            // follow the option.
            string url = Convert.ToBase64String(Encoding.UTF8.GetBytes(GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, true)));
            // Copies the current route values into a Hashtable, so they can be serialized as one
            // JSON object and returned to the server later.
            Hashtable hash = new Hashtable();
            foreach (string key in htmlHelper.ViewContext.RouteData.Values.Keys)
            {
                hash[key] = htmlHelper.ViewContext.RouteData.Values[key];
            }
            // The JSON is Base64-encoded here and URL-encoded again in the embed call.
            string routes = Convert.ToBase64String(Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(hash)));
            // Builds the event URL entries of the flashvars object. Preview, export and
            // localization fall back to the DesignerEvent action when unset, so
            // DesignerEventResult answers them. The other entries are sent even when empty.
            var eventUrls = string.Format("getreport:'{0}',createreport:'{1}',savereport:'{2}',savereportas:'{3}',previewreport:'{4}',exportreport:'{5}',emailreport:'{6}',getlocalization:'{7}',exitdesigner:'{8}',designerevent:'{9}'",
                    options.Actions.GetReport,
                    options.Actions.CreateReport,
                    options.Actions.SaveReport,
                    options.Actions.SaveReportAs,
                    string.IsNullOrEmpty(options.Actions.PreviewReport) ? options.Actions.DesignerEvent : options.Actions.PreviewReport,
                    string.IsNullOrEmpty(options.Actions.ExportReport) ? options.Actions.DesignerEvent : options.Actions.ExportReport,
                    options.Actions.EmailReport,
                    string.IsNullOrEmpty(options.Actions.GetLocalization) ? options.Actions.DesignerEvent : options.Actions.GetLocalization,
                    options.Actions.Exit,
                    options.Actions.DesignerEvent);

            // An inline script with no ScriptUrl, in contrast to the one built by
            // RenderMainScript.
            StiJavaScript controlScript = new StiJavaScript();
            // Doubled braces are literal braces in string.Format. Index {7}, the control ID, is
            // used for the flashvar id and again for the object's id and name. Only config, url,
            // version and routes are URL-encoded; the theme, cache values and event URLs are
            // inserted as they are. The target 'flashContent' must match the div written by
            // RenderFlashWrapper.
            controlScript.Text = string.Format(
                "swfobject.embedSWF(" +
                "'{0}'," +
                "'flashContent'," +
                "'100%'," +
                "'100%'," +
                "'11.1.0'," +
                "'{1}'," +
                "{{" +
                    "config:'{2}'," +
                    "url:'{3}'," +
                    "version:'{4}'," +
                    "routes:'{5}'," +
                    "theme:'{6}'," +
                    "id:'{7}'," +
                    "cachetimeout:'{8}'," +
                    "cachemode:'{9}'," +
                    "cacheitempriority:'{10}'," +
                    "clientguid:'{11}'," +
                    "{12}" +
                "}}," +
                "{{" +
                    "quality:'high'," +
                    "bgcolor:'{13}'," +
                    "allowscriptaccess:'always'," +
                    "allowfullscreen:true," +
                    "wmode:'{14}'" +
                "}}," +
                "{{" +
                    "id:'{7}'," +
                    "name:'{7}'," +
                    "align:'middle'" +
                "}});",
                string.Format(resourceUrl, "DesignerFx_Web.swf"),
                string.Format(resourceUrl, "Install.swf"),
                global::System.Web.HttpUtility.UrlEncode(optionsData),
                global::System.Web.HttpUtility.UrlEncode(url),
                global::System.Web.HttpUtility.UrlEncode(licenseData),
                global::System.Web.HttpUtility.UrlEncode(routes),
                options.Theme.ToString().Replace("Office2007", string.Empty),
                this.ID,
                options.Server.CacheTimeout,
                options.Server.CacheMode,
                options.Server.CacheItemPriority,
                StiGuidUtils.NewGuid(),
                eventUrls,
                StiReportHelper.GetHtmlColor(Color.White),
                options.Appearance.FlashWMode.ToString().ToLower());

            // The script carries everything the client needs at start-up, so the later designer
            // requests depend on these values.
            return controlScript;
        }

        /// <summary>
        /// Builds the container markup: a hidden zero-size 'printFrame' iframe and the
        /// 'flashContent' div that embedSWF replaces. The div keeps its fallback message and image
        /// when embedding does not happen.
        /// </summary>
        private Panel RenderFlashWrapper()
        {
            // The text is fixed. The embedded image is an inline data URI and is not loaded from
            // the server.
            LiteralControl content = new LiteralControl();
            content.Text = "<iframe id='printFrame' name='printFrame' width='0' height='0' frameborder='0' style='position:absolute;'></iframe><div id='flashContent'><p>To view this page ensure that Adobe Flash Player 11.1 or greater is installed.</p><a href=\"http://www.adobe.com/go/getflashplayer\"><img src='data:image/gif;base64,R0lGODlhngAnALMAAAcHB////35+fkNDQ84gJ9vV1aCgoMw+Q8MnLYiIiLy7u2ZmZtx6feWcniIiIgAAACH5BAkAAA8ALAAAAACeACcAAAT+kMhJq7046827/2AojldgnmiqrmzrvnAsxyQ533iu73Qt8sCg0CUoGo0t32/IbPKO0KQS5KxaY9CjdDo5HDLXsBiVRbK4h0bB1AC3EnDFzSA3FeAJwxplgO8DfXkneAl/YWVFWzUMKW0YLAYDCQoJCyyFKgMDJwoOcAsAAieaCQKhJgMLCZomAHiGV4iiZzUHsAGOJSqRLIYDsAYCDnsKmycOBgEDsyYOcgN1AK1jKbKKIre4bikOLJqeygADyaMFAgkmxXwLBdIolcpyq9PUJ9a0I3UquRa7lgGUMP2aVsDYiQLdEKYzCBAaw4bhACBrpelhLETXPjBq5EWDCjj+6RI4M+AJjjQD/wZB67RG3YlILl9ughagoBwACnLWu7fCRgoGHT4yCyCtUk4Fa0CicFBxGcRRyQAYUhXPBEh3VmRp1RJgxMYTQIOmaPen6EOaBw22e1rQ2Ko686oivCmm1FaMJkaM/bDCgDhSqCqaEEYuwDkU4xQAWCyJj4PFKQcsdtVqMjond+5m+SPiwE8vXza0uJWtHjVzmo0YEtGgFwLRpmPvUJBaQOG8IDy3eO1Rtm8cwe7exv2h9W7Yv5PHCC5rOHEPpU3w3qa8eout+Drodo3cunehWS73/AALNGgOu/DIW4HpIJxkBW7rQRGw/fwUdAbxia8e4CsdmR3+0d542v20BGKqTEKUCp2I59c5m8RUlUql4DQhYgaNY8dMCcojiSnOxYCaai6Ql0JoVKSAFj0oqNINKrdJuGIASvEyIyDCEPOihjPWaJEMtBWhT3YaGHcCP3ypOCRWxyizhwApPYXKkEqpc+Mvh8HoUo+XocRDHyGmsMEBDNyCYooYarIGk4BY4uVglAH0lyYWDoJOQcnMqJBCdjjgTGBq0vjhQDxEh4IGpZ2J5iiTRKPiJH6h0FZDRxVDpWVTvrPSMCcsEFmjVkmiYT0ZbNdIDZksKemcEyGWE0NcKrlUU8wodSGNl3FKTakrIBlCqigwWYpMgKxBloxUipfphgdhYWVrrID8WAWvkoaFqqwnTOYKodMksNhEyL6jbETiZAmjVeJJxhiujO6KwXYFWOvDd/QGocF5XBBQ77465OsBvwDP4K9YARec0cD9GKywCgh3t/DCDff28MMRV2zxxQhHAAA7' alt='Get Adobe Flash Player' border='0'/></a></div>";

            // Rendered as inline-block, so it sizes to its own width and height rather than
            // filling the line.
            Panel controlPanel = new Panel();
            // The suffix keeps the panel's ID distinct from the control's own ID.
            controlPanel.ID = this.ID + "_FxDesignerMainPanel";
            controlPanel.Style.Add("display", "inline-block");

            // Width and Height were just copied from options in CreateChildControls. When both are
            // empty, the panel is pinned to all four edges of its positioned ancestor with z-index
            // 10000, covering the page.
            if ((this.Width == Unit.Empty) && (this.Height == Unit.Empty))
            {
                controlPanel.Height = Unit.Empty;
                controlPanel.Style.Add("position", "absolute");
                controlPanel.Style.Add("top", "0px");
                controlPanel.Style.Add("right", "0px");
                controlPanel.Style.Add("bottom", "0px");
                controlPanel.Style.Add("left", "0px");
                controlPanel.Style.Add("z-index", "10000");
            }
            else
            {
                // If either size is set, both are copied as given. Example: Width 800px with an
                // empty Height gives an 800px-wide panel and no explicit height.
                controlPanel.Width = this.Width;
                controlPanel.Height = this.Height;
            }

            // The markup goes inside the panel, so the Flash target div takes the panel's size.
            controlPanel.Controls.Add(content);

            return controlPanel;
        }

        #region Methods.override
        /// <summary>
        /// Builds the children at render time, so the options and the license state are read when
        /// the view renders, not at construction.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Runs before base.Render so the scripts and wrapper exist when the panel writes its
            // children.
            CreateChildControls();
            base.Render(writer);
        }
        #endregion

        /// <summary>
        /// Sets the control's own look and size from options, then adds three children in a fixed
        /// order: the loader script, the embed script and the wrapper.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Base setup first, so the children added below follow whatever it creates.
            base.CreateChildControls();
            // The panel's background is fixed to white, the same colour the embed script passes as
            // bgcolor.
            this.BackColor = Color.White;
            this.Width = options.Width;
            this.Height = options.Height;

            // Added first, so the resource script appears in the markup before the embed call.
            StiJavaScript mainScript = RenderMainScript();
            this.Controls.Add(mainScript);

            // Added before the wrapper, so the script appears in the markup ahead of the
            // 'flashContent' div it targets.
            StiJavaScript flashScript = RenderFlashScript();
            this.Controls.Add(flashScript);

            // Reads this.Width and this.Height, so it depends on their being set at the top of
            // this method.
            Panel controlWrapper = RenderFlashWrapper();
            this.Controls.Add(controlWrapper);
        }
    }
}
