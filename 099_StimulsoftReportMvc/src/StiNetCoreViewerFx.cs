/*
 * Serves an MVC report viewer that embeds a SWF-based viewer in a page and answers that viewer's
 * server requests. The static methods turn the controller's HTTP context into StiRequestParams,
 * attach one process-wide cache helper to it, and take either a caller-supplied report or the
 * cached one. They then hand the work to report, export, email, localization or resource helpers
 * and wrap each helper's data and content type in a StiNetCoreActionResult; ViewerEventResult
 * picks among them by the request's action. The instance side renders a panel. CreateChildControls
 * sets its size and then adds three controls in order: a script tag for the main script, an inline
 * swfobject.embedSWF call that carries a gzip-packed XML config together with encoded server URL,
 * version and routes, and a wrapper holding the div that the embed call targets.
 */
using System;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using Stimulsoft.System.Security.Cryptography;
using Stimulsoft.System.Web;
using Stimulsoft.System.Web.UI;
using Stimulsoft.System.Web.UI.WebControls;
using StiNetCoreViewer = Stimulsoft.Report.NetCore.StiNetCoreViewer;
using StiVersionHelper = Stimulsoft.Report.NetCore.StiVersionHelper;

namespace Stimulsoft.Report.Mvc
{
    [Obsolete("This component is obsolete. It will be removed in next versions. Please use the StiNetCoreViewer component instead.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StiNetCoreViewerFx : Panel
    {
        #region Fields
        /// <summary>
        /// Used to build the request URLs and to read the current view's route values during
        /// rendering. It is assigned only in the constructor, so every render method depends on the
        /// constructor having received a non-null helper.
        /// </summary>
        private IHtmlHelper htmlHelper = null;

        /// <summary>
        /// Holds all the viewer settings that RenderConfig, the script builders and
        /// CreateChildControls read. It is null until the constructor assigns it, so none of the
        /// render methods can run before construction.
        /// </summary>
        private StiNetCoreViewerFxOptions options = null;

        /// <summary>
        /// This single static instance is shared by every viewer and every request in the process.
        /// GetRequestParams attaches it to each StiRequestParams, so saving and loading reports
        /// through any of these methods goes through the same cache.
        /// </summary>
        private static StiCacheHelper cacheHelper = null;
        #endregion Fields

        #region Methods.Static
        /// <summary>
        /// Each Controller overload in this class only builds the request parameters through
        /// GetRequestParams and forwards them to the matching StiRequestParams overload. Where an
        /// argument is absent, it passes null in its place.
        /// </summary>
        public static ActionResult GetReportResult(Controller controller, StiReport report)
        {
            var requestParams = GetRequestParams(controller);

            return GetReportResult(requestParams, report);
        }

        /// <summary>
        /// The report is written to the cache before the result is built. A later request that
        /// arrives without a report, such as an export, print or interaction handled by
        /// ViewerEventResult, can then reload it through GetReportObject.
        /// </summary>
        public static ActionResult GetReportResult(StiRequestParams requestParams, StiReport report)
        {
            requestParams.Cache.Helper.SaveReportInternal(requestParams, report);

            // Variables, Sorting and DrillDown rebuild the report from the user's input, so they
            // go to the interaction helper. Every other action, including plain preview, is
            // answered with a snapshot of the report that was passed in.
            var result = (requestParams.Action == StiAction.Variables || requestParams.Action == StiAction.Sorting || requestParams.Action == StiAction.DrillDown)
                ? StiReportHelperFx.GetInteractionResult(requestParams, report)
                : StiReportHelperFx.GetReportSnapshotResult(requestParams, report);

            return new StiNetCoreActionResult(result.Data, result.ContentType);
        }

        public static ActionResult PrintReportResult(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return PrintReportResult(requestParams, null, null);
        }

        public static ActionResult PrintReportResult(Controller controller, StiReport report)
        {
            var requestParams = GetRequestParams(controller);

            return PrintReportResult(requestParams, report, null);
        }

        public static ActionResult PrintReportResult(Controller controller, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return PrintReportResult(requestParams, null, settings);
        }

        public static ActionResult PrintReportResult(Controller controller, StiReport report, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return PrintReportResult(requestParams, report, settings);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams)
        {
            return PrintReportResult(requestParams, null, null);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report)
        {
            return PrintReportResult(requestParams, report, null);
        }

        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return PrintReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// A null report is loaded from the cache and null settings are read from the request. As a
        /// result, the shorter overloads all end up here with both values filled in before the
        /// export helper runs.
        /// </summary>
        public static ActionResult PrintReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null)
            {
                report = GetReportObject(requestParams);
            }

            if (settings == null)
            {
                settings = GetExportSettings(requestParams);
            }

            // Only PDF settings are changed. Their auto-print mode is forced to Silent even when
            // the caller supplied settings with another mode. Every other settings type is passed
            // through untouched.
            if (settings is StiPdfExportSettings)
            {
                ((StiPdfExportSettings)settings).AutoPrintMode = StiPdfAutoPrintMode.Silent;
            }

            var result = StiExportsHelper.ExportReportResult(requestParams, report, settings);

            // Unlike ExportReportResult, no file name or attachment flag is passed on. The printed
            // output is returned with only its data and content type.
            return new StiNetCoreActionResult(result.Data, result.ContentType);
        }

        public static ActionResult ExportReportResult(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return ExportReportResult(requestParams, null, null);
        }

        public static ActionResult ExportReportResult(Controller controller, StiReport report)
        {
            var requestParams = GetRequestParams(controller);

            return ExportReportResult(requestParams, report, null);
        }

        public static ActionResult ExportReportResult(Controller controller, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return ExportReportResult(requestParams, null, settings);
        }

        public static ActionResult ExportReportResult(Controller controller, StiReport report, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return ExportReportResult(requestParams, report, settings);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams)
        {
            return ExportReportResult(requestParams, null, null);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report)
        {
            return ExportReportResult(requestParams, report, null);
        }

        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiExportSettings settings)
        {
            return ExportReportResult(requestParams, null, settings);
        }

        /// <summary>
        /// Same fallback order as printing: the report comes from the cache and the settings come
        /// from the request whenever either is null. The settings are left as they are, with no
        /// print mode forced.
        /// </summary>
        public static ActionResult ExportReportResult(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
        {
            if (report == null)
            {
                report = GetReportObject(requestParams);
            }

            if (settings == null)
            {
                settings = GetExportSettings(requestParams);
            }

            var result = StiExportsHelper.ExportReportResult(requestParams, report, settings);

            // The flag is true only when the helper produced a file name. For example, a FileName
            // of "Report.pdf" gives true, while a null or empty name gives false, so no name is
            // sent.
            return new StiNetCoreActionResult(result.Data, result.ContentType, result.FileName, !string.IsNullOrEmpty(result.FileName));
        }

        public static ActionResult EmailReportResult(Controller controller, StiEmailOptions options)
        {
            var requestParams = GetRequestParams(controller);

            return EmailReportResult(requestParams, null, options, null);
        }

        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiEmailOptions options)
        {
            return EmailReportResult(requestParams, null, options, null);
        }

        public static ActionResult EmailReportResult(Controller controller, StiEmailOptions options, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return EmailReportResult(requestParams, null, options, settings);
        }

        public static ActionResult EmailReportResult(Controller controller, StiReport report, StiEmailOptions options)
        {
            var requestParams = GetRequestParams(controller);

            return EmailReportResult(requestParams, report, options, null);
        }

        public static ActionResult EmailReportResult(Controller controller, StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            var requestParams = GetRequestParams(controller);

            return EmailReportResult(requestParams, report, options, settings);
        }

        /// <summary>
        /// The report and export settings are resolved in the same way as for export. The email
        /// options, however, are never filled in here, so the caller must supply them.
        /// </summary>
        public static ActionResult EmailReportResult(StiRequestParams requestParams, StiReport report, StiEmailOptions options, StiExportSettings settings)
        {
            if (report == null)
            {
                report = GetReportObject(requestParams);
            }

            if (settings == null)
            {
                settings = GetExportSettings(requestParams);
            }

            // The helper takes the settings before the options, which is the reverse of this
            // method's parameter order.
            var result = StiExportsHelper.EmailReportResult(requestParams, report, settings, options);

            return new StiNetCoreActionResult(result.Data, result.ContentType);
        }

        public static ActionResult GetLocalizationResult(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetLocalizationResult(requestParams);
        }

        /// <summary>
        /// The given path overwrites any localization that was parsed from the request. It is set
        /// before delegating, so the localization helper loads this path instead.
        /// </summary>
        public static ActionResult GetLocalizationResult(Controller controller, string localizationPath)
        {
            var requestParams = GetRequestParams(controller);

            requestParams.Localization = localizationPath;

            return GetLocalizationResult(requestParams);
        }

        /// <summary>
        /// The document's OuterXml is returned as a plain string result. This bypasses
        /// StiLocalizationHelperFx and requestParams.Localization entirely, and the localization
        /// argument must not be null.
        /// </summary>
        public static ActionResult GetLocalizationResult(Controller controller, XmlDocument localization)
        {
            var requestParams = GetRequestParams(controller);

            var result = DorlaRelActionResult.StringResult(requestParams, localization.OuterXml);

            return new StiNetCoreActionResult(result.Data, result.ContentType);
        }

        /// <summary>
        /// Every other localization overload ends here, so the helper reads whatever
        /// requestParams.Localization holds at this point.
        /// </summary>
        public static ActionResult GetLocalizationResult(StiRequestParams requestParams)
        {
            var result = StiLocalizationHelperFx.GetLocalizationResult(requestParams);

            return new StiNetCoreActionResult(result.Data, result.ContentType);
        }

        public static ActionResult ViewerEventResult(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return ViewerEventResult(requestParams);
        }

        public static ActionResult ViewerEventResult(Controller controller, StiReport report)
        {
            var requestParams = GetRequestParams(controller);

            return ViewerEventResult(requestParams, report);
        }

        public static ActionResult ViewerEventResult(StiRequestParams requestParams)
        {
            return ViewerEventResult(requestParams, null);
        }

        /// <summary>
        /// This is the single entry point for the viewer's own requests. It answers only when the
        /// component parsed from the request is ViewerFx and the action is one of the cases listed
        /// below.
        /// </summary>
        public static ActionResult ViewerEventResult(StiRequestParams requestParams, StiReport report)
        {
            if (requestParams.Component == StiComponentType.ViewerFx)
            {
                switch (requestParams.Action)
                {
                    case StiAction.Resource:
                        // This serves the URLs that GetResourceUrl builds, which carry action
                        // Resource and a data value such as "scripts", "ViewerFx_Web.swf" or
                        // "Install.swf". The resource helper returns the matching file's data.
                        var res = StiViewerResourcesHelper.Get(requestParams);
                        return new StiNetCoreActionResult(res.Data, res.ContentType, res.FileName, false, true);

                    case StiAction.PrintReport:
                        // The report may still be null here. PrintReportResult and
                        // ExportReportResult then load it from the cache and read the settings
                        // from the request.
                        return PrintReportResult(requestParams, report);

                    case StiAction.ExportReport:
                        return ExportReportResult(requestParams, report);

                    case StiAction.Variables:
                    case StiAction.Sorting:
                    case StiAction.DrillDown:
                    {
                        // Unlike GetReportResult, this branch does not save the report back to the
                        // cache. A caller-supplied report is used only for this one response.
                        if (report == null)
                        {
                            report = GetReportObject(requestParams);
                        }

                        var result = StiReportHelperFx.GetInteractionResult(requestParams, report);

                        // Both trailing flags are passed as false, so no attachment file name is
                        // marked for interaction results.
                        return new StiNetCoreActionResult(result.Data, result.ContentType, result.FileName, false, false);
                    }

                    case StiAction.GetLocalization:
                        return GetLocalizationResult(requestParams);
                }
            }

            // Any other component, and any action not listed above, falls through to an empty
            // ViewResult. An unknown request therefore produces no viewer data.
            return new ViewResult();
        }
        #endregion Methods.Static

        #region Methods
        /// <summary>
        /// Builds the viewer configuration as an XML document with a StiSerializer root and the
        /// sections Connection, Appearance, AboutDialog, Localizations, Print, Theme and Viewer,
        /// where Viewer holds Appearance, Toolbar and Exports. Each value is copied from options,
        /// and booleans become "True" or "False" through ToString. The finished XML is packed with
        /// StiGZipHelper and later URL-encoded into the SWF's config variable.
        /// </summary>
        string RenderConfig()
        {
            var doc = new XmlDocument();
            var declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(declaration);

            XmlElement xmlConn = null;
            XmlElement xmlLocalizations = null;
            XmlElement xml = null;

            var xmlSettings = doc.CreateElement("StiSerializer");
            xmlSettings.SetAttribute("type", "Net");
            xmlSettings.SetAttribute("version", "1.02");
            xmlSettings.SetAttribute("application", "StiOptions");
            doc.AppendChild(xmlSettings);

            xmlConn = doc.CreateElement("Connection");
            xmlSettings.AppendChild(xmlConn);
            xml = doc.CreateElement("ClientRepeatCount");
            // The numeric and boolean values are written as plain ToString text. An int
            // RepeatCount of 3, for example, becomes "3".
            xml.InnerText = options.Server.RepeatCount.ToString();
            xmlConn.AppendChild(xml);
            xml = doc.CreateElement("ClientRequestTimeout");
            xml.InnerText = options.Server.RequestTimeout.ToString();
            xmlConn.AppendChild(xml);
            xml = doc.CreateElement("EnableDataLogger");
            xml.InnerText = options.Server.EnableDataLogger.ToString();
            xmlConn.AppendChild(xml);
            xml = doc.CreateElement("ShowCancelButton");
            xml.InnerText = options.Appearance.ShowCancelButton.ToString();
            xmlConn.AppendChild(xml);

            var xmlAppearance = doc.CreateElement("Appearance");
            xmlSettings.AppendChild(xmlAppearance);
            xml = doc.CreateElement("ShowTooltips");
            xml.InnerText = options.Appearance.ShowTooltips.ToString();
            xmlAppearance.AppendChild(xml);
            xml = doc.CreateElement("ShowTooltipsHelp");
            xml.InnerText = options.Appearance.ShowTooltipsHelp.ToString();
            xmlAppearance.AppendChild(xml);
            xml = doc.CreateElement("ShowFormsHelp");
            xml.InnerText = options.Appearance.ShowFormsHelp.ToString();
            xmlAppearance.AppendChild(xml);
            xml = doc.CreateElement("ShowFormsHints");
            xml.InnerText = options.Appearance.ShowFormsHints.ToString();
            xmlAppearance.AppendChild(xml);
            xml = doc.CreateElement("DateFormat");
            // This value is copied directly without ToString, so a null format string leaves the
            // element empty.
            xml.InnerText = options.Appearance.ParametersPanelDateFormat;
            xmlAppearance.AppendChild(xml);

            var xmlAboutDialog = doc.CreateElement("AboutDialog");
            xmlSettings.AppendChild(xmlAboutDialog);
            xml = doc.CreateElement("TextLine1");
            xml.InnerText = options.Appearance.AboutDialogTextLine1;
            xmlAboutDialog.AppendChild(xml);
            xml = doc.CreateElement("TextLine2");
            xml.InnerText = options.Appearance.AboutDialogTextLine2;
            xmlAboutDialog.AppendChild(xml);
            xml = doc.CreateElement("Url");
            xml.InnerText = options.Appearance.AboutDialogUrl;
            xmlAboutDialog.AppendChild(xml);
            xml = doc.CreateElement("UrlText");
            xml.InnerText = options.Appearance.AboutDialogUrlText;
            xmlAboutDialog.AppendChild(xml);
            xml = doc.CreateElement("FrameworkType");
            xml.InnerText = ".NET Core";
            xmlAboutDialog.AppendChild(xml);

            xmlLocalizations = doc.CreateElement("Localizations");
            xmlSettings.AppendChild(xmlLocalizations);
            xml = doc.CreateElement("Localization");
            // An empty or null localization is sent as "Default", so the element never goes out
            // blank.
            xml.InnerText = string.IsNullOrEmpty(options.Localization) ? "Default" : options.Localization;
            xmlLocalizations.AppendChild(xml);

            var xmlPrint = doc.CreateElement("Print");
            xmlSettings.AppendChild(xmlPrint);
            xml = doc.CreateElement("ShowPrintDialog");
            xml.InnerText = options.Print.ShowPrintDialog.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("AutoPageOrientation");
            xml.InnerText = options.Print.AutoPageOrientation.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("AutoPageScale");
            xml.InnerText = options.Print.AutoPageScale.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("AllowDefaultPrint");
            xml.InnerText = options.Print.AllowDefaultPrint.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("AllowPrintToPdf");
            xml.InnerText = options.Print.AllowPrintToPdf.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("AllowPrintToHtml");
            xml.InnerText = options.Print.AllowPrintToHtml.ToString();
            xmlPrint.AppendChild(xml);
            xml = doc.CreateElement("PrintAsBitmap");
            xml.InnerText = options.Print.PrintAsBitmap.ToString();
            xmlPrint.AppendChild(xml);

            xml = doc.CreateElement("Theme");
            // The theme's enum name is sent with "Office2007" removed. A value named
            // Office2007Blue, for example, would become "Blue". RenderFlashScript applies the same
            // rule for its theme variable.
            xml.InnerText = options.Theme.ToString().Replace("Office2007", string.Empty);
            xmlSettings.AppendChild(xml);

            var xmlViewer = doc.CreateElement("Viewer");
            xmlSettings.AppendChild(xmlViewer);
            xml = doc.CreateElement("DefaultEmail");
            xml.InnerText = options.Email.DefaultEmailAddress.ToString();
            xmlViewer.AppendChild(xml);
            xml = doc.CreateElement("Title");
            xml.InnerText = options.Appearance.BrowserTitle;
            xmlViewer.AppendChild(xml);

            var xmlViewerAppearance = doc.CreateElement("Appearance");
            xmlViewer.AppendChild(xmlViewerAppearance);
            xml = doc.CreateElement("AutoHideScrollbars");
            xml.InnerText = options.Appearance.AutoHideScrollbars.ToString();
            xmlViewerAppearance.AppendChild(xml);
            // The color is read once and written as its four channels in decimal.
            var color = options.Appearance.CurrentPageBorderColor;
            xml = doc.CreateElement("CurrentPageBorderColor");
            // The order is alpha, red, green, blue. An opaque red, for example, becomes "255, 255,
            // 0, 0".
            xml.InnerText = string.Format("{0}, {1}, {2}, {3}", color.A, color.R, color.G, color.B);
            xmlViewerAppearance.AppendChild(xml);
            xml = doc.CreateElement("OpenLinksTarget");
            // This element is fed from OpenLinksWindow, and it is copied directly, so a null value
            // gives an empty element.
            xml.InnerText = options.Appearance.OpenLinksWindow;
            xmlViewerAppearance.AppendChild(xml);
            xml = doc.CreateElement("VariablesPanelColumns");
            xml.InnerText = options.Appearance.ParametersPanelColumnsCount.ToString();
            xmlViewerAppearance.AppendChild(xml);
            xml = doc.CreateElement("VariablesPanelEditorWidth");
            xml.InnerText = options.Appearance.ParametersPanelEditorWidth.ToString();
            xmlViewerAppearance.AppendChild(xml);
            xml = doc.CreateElement("ShowEmailDialog");
            xml.InnerText = options.Email.ShowEmailDialog.ToString();
            xmlViewerAppearance.AppendChild(xml);
            xml = doc.CreateElement("ShowEmailExportDialog");
            xml.InnerText = options.Email.ShowExportDialog.ToString();
            xmlViewerAppearance.AppendChild(xml);

            var xmlViewerToolbar = doc.CreateElement("Toolbar");
            xmlViewer.AppendChild(xmlViewerToolbar);
            xml = doc.CreateElement("ShowMainToolbar");
            xml.InnerText = options.Toolbar.Visible.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowNavigateToolbar");
            xml.InnerText = options.Toolbar.ShowNavigatePanel.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowViewModeToolbar");
            xml.InnerText = options.Toolbar.ShowViewModePanel.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowAboutButton");
            xml.InnerText = options.Toolbar.ShowAboutButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowBookmarksButton");
            xml.InnerText = options.Toolbar.ShowBookmarksButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowExitButton");
            xml.InnerText = options.Toolbar.ShowExitButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowFindButton");
            xml.InnerText = options.Toolbar.ShowFindButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowFirstPageButton");
            xml.InnerText = options.Toolbar.ShowFirstPageButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowFullScreenButton");
            xml.InnerText = options.Toolbar.ShowFullScreenButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowGoToPageButton");
            xml.InnerText = options.Toolbar.ShowGoToPageButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowLastPageButton");
            xml.InnerText = options.Toolbar.ShowLastPageButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowNextPageButton");
            xml.InnerText = options.Toolbar.ShowNextPageButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowOpenButton");
            xml.InnerText = options.Toolbar.ShowOpenButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowPageViewModeContinuousButton");
            xml.InnerText = options.Toolbar.ShowContinuousPageViewModeButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowPageViewModeMultipleButton");
            xml.InnerText = options.Toolbar.ShowMultiplePageViewModeButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowPageViewModeSingleButton");
            xml.InnerText = options.Toolbar.ShowSinglePageViewModeButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowParametersButton");
            xml.InnerText = options.Toolbar.ShowParametersButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowParametersPanel");
            xml.InnerText = options.Toolbar.ShowParametersButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowPreviousPageButton");
            xml.InnerText = options.Toolbar.ShowPreviousPageButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowPrintButton");
            xml.InnerText = options.Toolbar.ShowPrintButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowSaveButton");
            xml.InnerText = options.Toolbar.ShowSaveButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowThumbnailsButton");
            xml.InnerText = options.Toolbar.ShowThumbnailsButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowDesignButton");
            xml.InnerText = options.Toolbar.ShowDesignButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowSendEMailButton");
            xml.InnerText = options.Toolbar.ShowSendEmailButton.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("ShowZoom");
            // ShowZoom comes from the toolbar's ShowZoomButtons flag, while the next element
            // carries the starting zoom value itself.
            xml.InnerText = options.Toolbar.ShowZoomButtons.ToString();
            xmlViewerToolbar.AppendChild(xml);
            xml = doc.CreateElement("Zoom");
            xml.InnerText = options.Toolbar.Zoom.ToString();
            xmlViewerToolbar.AppendChild(xml);

            var xmlExports = doc.CreateElement("Exports");
            xmlViewer.AppendChild(xmlExports);
            xml = doc.CreateElement("OpenExportedReportTarget");
            // The target for exported reports comes from the Appearance options, not the Exports
            // options, even though it is written under Exports.
            xml.InnerText = options.Appearance.OpenExportedReportWindow;
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportDialog");
            xml.InnerText = options.Exports.ShowExportDialog.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToDocument");
            xml.InnerText = options.Exports.ShowExportToDocument.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToPdf");
            xml.InnerText = options.Exports.ShowExportToPdf.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToXps");
            xml.InnerText = options.Exports.ShowExportToXps.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToPpt");
            xml.InnerText = options.Exports.ShowExportToPowerPoint.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToHtml");
            xml.InnerText = options.Exports.ShowExportToHtml.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToHtml5");
            xml.InnerText = options.Exports.ShowExportToHtml5.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToMht");
            xml.InnerText = options.Exports.ShowExportToMht.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToText");
            xml.InnerText = options.Exports.ShowExportToText.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToRtf");
            xml.InnerText = options.Exports.ShowExportToRtf.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToWord2007");
            xml.InnerText = options.Exports.ShowExportToWord2007.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToOpenDocumentWriter");
            xml.InnerText = options.Exports.ShowExportToOpenDocumentWriter.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToExcel");
            xml.InnerText = options.Exports.ShowExportToExcel.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToExcelXml");
            xml.InnerText = options.Exports.ShowExportToExcelXml.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToExcel2007");
            xml.InnerText = options.Exports.ShowExportToExcel2007.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToOpenDocumentCalc");
            xml.InnerText = options.Exports.ShowExportToOpenDocumentCalc.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToCsv");
            xml.InnerText = options.Exports.ShowExportToCsv.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToDbf");
            xml.InnerText = options.Exports.ShowExportToDbf.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToXml");
            xml.InnerText = options.Exports.ShowExportToXml.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToDif");
            xml.InnerText = options.Exports.ShowExportToDif.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToSylk");
            xml.InnerText = options.Exports.ShowExportToSylk.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToBmp");
            xml.InnerText = options.Exports.ShowExportToImageBmp.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToGif");
            xml.InnerText = options.Exports.ShowExportToImageGif.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToJpeg");
            xml.InnerText = options.Exports.ShowExportToImageJpeg.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToPcx");
            xml.InnerText = options.Exports.ShowExportToImagePcx.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToPng");
            xml.InnerText = options.Exports.ShowExportToImagePng.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToTiff");
            xml.InnerText = options.Exports.ShowExportToImageTiff.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToMetafile");
            xml.InnerText = options.Exports.ShowExportToImageMetafile.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToSvg");
            xml.InnerText = options.Exports.ShowExportToImageSvg.ToString();
            xmlExports.AppendChild(xml);
            xml = doc.CreateElement("ShowExportToSvgz");
            xml.InnerText = options.Exports.ShowExportToImageSvgz.ToString();
            xmlExports.AppendChild(xml);

            // The XML is serialized with its declaration and then packed. The result is a string,
            // so it can be URL-encoded directly into the embed call.
            return StiGZipHelper.Pack(doc.OuterXml);
        }
        #endregion Methods

        #region Properties.Static
        /// <summary>
        /// The helper is created on the first read when none exists. Assigning a value replaces it
        /// for every later GetRequestParams call. Assigning null makes the next read create a fresh
        /// StiCacheHelper.
        /// </summary>
        public static StiCacheHelper CacheHelper
        {
            get
            {
                if (cacheHelper == null)
                {
                    cacheHelper = new StiCacheHelper();
                }

                return cacheHelper;
            }
            set
            {
                cacheHelper = value;
            }
        }
        #endregion Properties.Static

        #region Methods.Static
        /// <summary>
        /// This forwards to the StiNetCoreViewer helper with an extra trailing argument of 0 and is
        /// used for both the resource URL and the server URL.
        /// </summary>
        internal static string GetRequestUrl(IHtmlHelper htmlHelper, string template, string controller, bool useRelativeUrls, bool passQueryParameters)
        {
            return StiNetCoreViewer.GetRequestUrl(htmlHelper, template, controller, useRelativeUrls, passQueryParameters, 0);
        }

        static string GetResourceUrl(string requestUrl, string viewerEvent)
        {
            // The {action} placeholder is replaced with the viewer event action, and then "&" is
            // appended if the URL already contains "?" past its first character, otherwise "?".
            // For example, "/Home/{action}" with "ViewerEvent" becomes "/Home/ViewerEvent?".
            string resourceUrl = requestUrl.Replace("{action}", viewerEvent) + (requestUrl.IndexOf("?") > 0 ? "&" : "?");
            // The literal {0} stays in the URL on purpose. Callers fill it later with
            // string.Format, for example with "scripts" or "ViewerFx_Web.swf", to pick which
            // resource ViewerEventResult serves.
            resourceUrl = resourceUrl + "dorlarel_component=ViewerFx&dorlarel_action=Resource&dorlarel_data={0}&dorlarel_version=" + StiVersionHelper.AssemblyVersion;

            return resourceUrl;
        }
        #endregion Methods.Static

        #region Methods
        /// <summary>
        /// The constructor only stores its arguments. All control building is deferred to
        /// CreateChildControls, which reads options and htmlHelper.
        /// </summary>
        public StiNetCoreViewerFx(IHtmlHelper htmlHelper, string id, StiNetCoreViewerFxOptions options)
        {
            this.htmlHelper = htmlHelper;
            this.ID = id;
            this.options = options;
        }

        public static StiRequestParams GetRequestParams(Controller controller)
        {
            // The ASP.NET Core HttpContext is wrapped in the Stimulsoft context type so that the
            // request parser can read form and query values from it.
            var context = new Stimulsoft.System.Web.HttpContext(controller.HttpContext);
            var requestParams = StiRequestParamsHelper.Get(context);

            // This attaches the shared static helper, so every method taking these parameters
            // reads and writes the same cache that GetReportResult saved into.
            requestParams.Cache.Helper = CacheHelper;

            return requestParams;
        }

        public static NameValueCollection GetFormValues(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetFormValues(requestParams);
        }

        /// <summary>
        /// This returns the form collection already parsed into the request parameters and does not
        /// re-read the request.
        /// </summary>
        public static NameValueCollection GetFormValues(StiRequestParams requestParams)
        {
            return requestParams.FormValues;
        }

        public static RouteValueDictionary GetRouteValues(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetRouteValues(requestParams);
        }

        public static RouteValueDictionary GetRouteValues(StiRequestParams requestParams)
        {
            return StiNetCoreViewer.GetRouteValues(requestParams);
        }

        public static StiReport GetReportObject(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetReportObject(requestParams);
        }

        /// <summary>
        /// Returns whatever the shared cache helper holds for this request. The print, export,
        /// email and interaction paths call it whenever no report was supplied.
        /// </summary>
        public static StiReport GetReportObject(StiRequestParams requestParams)
        {
            return requestParams.Cache.Helper.GetReportInternal(requestParams);
        }

        public static StiExportSettings GetExportSettings(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetExportSettings(requestParams);
        }

        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            return StiExportsHelper.GetExportSettings(requestParams);
        }

        public static StiEmailOptions GetEmailOptions(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetEmailOptions(requestParams);
        }

        public static StiEmailOptions GetEmailOptions(StiRequestParams requestParams)
        {
            return StiNetCoreViewer.GetEmailOptions(requestParams);
        }

        public static string GetLocalizationName(Controller controller)
        {
            var requestParams = GetRequestParams(controller);

            return GetLocalizationName(requestParams);
        }

        public static string GetLocalizationName(StiRequestParams requestParams)
        {
            // Returns the localization parsed from the request, or the path set by the
            // GetLocalizationResult overload if that ran first on the same parameters.
            return requestParams.Localization;
        }

        /// <summary>
        /// The request URL is built with the PassQueryParametersForResources option. The {0} slot
        /// of the resource URL is then filled with "scripts", producing the src of the main script
        /// tag.
        /// </summary>
        StiJavaScript RenderMainScript()
        {
            string url = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);
            string resourceUrl = GetResourceUrl(url, options.Actions.ViewerEvent);

            var mainScriptControl = new StiJavaScript { ScriptUrl = string.Format(resourceUrl, "scripts") };

            return mainScriptControl;
        }

        /// <summary>
        /// Builds the inline script that embeds the SWF viewer. It runs a license check, builds the
        /// resource and server URLs, packs the config, and serializes the route values. Everything
        /// is passed as flash variables through a single swfobject.embedSWF call.
        /// </summary>
        StiJavaScript RenderFlashScript()
        {
            var licenseKey = StiLicenseKeyValidator.GetLicenseKey();
            
            // The key counts as invalid from the start if the validator rejects it for
            // DotNetReporting.
            bool invalidLicenseKey = !StiLicenseKeyValidator.IsValid(StiProductIdent.DotNetReporting, licenseKey);

		    // The key is also marked invalid when the StiLicense type's assembly-qualified name
		    // lacks the fixed public key token. In that case the signature check below is skipped.
		    if (!typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")) invalidLicenseKey = true;

            #region Check License Key
            if (!invalidLicenseKey)
            {
                try
                {
                    // This step runs only if both earlier tests passed. The key's signature bytes
                    // are verified against its check bytes, using the embedded RSA public key and
                    // SHA-1.
                    using (var RSAalg = new RSACryptoServiceProvider(512))
                    {
                        using (var SHA1alg = new SHA1CryptoServiceProvider())
                        {
                            string publicKey = "<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                            RSAalg.FromXmlString(publicKey);
                            invalidLicenseKey = !RSAalg.VerifyData(licenseKey.GetCheckBytes(), SHA1alg, licenseKey.GetSignatureBytes());
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception, such as malformed key data, counts as an invalid key rather
                    // than letting the error escape from rendering.
                    invalidLicenseKey = true;
                }
            }
            #endregion

            // The product version is trimmed first. That makes the single trailing space added
            // below the only difference between the two outcomes.
            var versionProduct = StiVersionHelper.ProductVersion.Trim();

            string url = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources);
            string resourceUrl = GetResourceUrl(url, options.Actions.ViewerEvent);

            // The license outcome reaches the client only through this string. A valid key appends
            // one space to the version and an invalid key does not; for a version "X", the client
            // receives the UTF-8 Base64 of "X " or of "X".
            string version = Convert.ToBase64String(Encoding.UTF8.GetBytes(invalidLicenseKey ? versionProduct : versionProduct + " "));
            string config = RenderConfig();

            // Unlike the resource URLs, the server URL always passes query parameters, regardless
            // of the PassQueryParametersForResources option. It is then UTF-8 Base64 encoded.
            string serverUrl = Convert.ToBase64String(Encoding.UTF8.GetBytes(GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, true)));

            // The current route values are copied into a Hashtable so they serialize as one flat
            // JSON object. For example, {"controller":"Home","action":"Index"} is then UTF-8
            // Base64 encoded.
            var routes = new Hashtable();
            foreach (string key in htmlHelper.ViewContext.RouteData.Values.Keys)
            {
                routes[key] = htmlHelper.ViewContext.RouteData.Values[key];
            }

            string serverRoutesBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(routes, Newtonsoft.Json.Formatting.None)));

            // This maps the client event names to controller actions. The export and localization
            // events fall back to the ViewerEvent action when their own action is empty, which
            // sends them through ViewerEventResult. The other actions are passed as-is, even when
            // empty.
            string events = string.Format(
                "previewreport:'{0}',exportreport:'{1}',emailreport:'{2}',designreport:'{3}',getlocalization:'{4}',exit:'{5}'",
                options.Actions.GetReport, string.IsNullOrEmpty(options.Actions.ExportReport) ? options.Actions.ViewerEvent : options.Actions.ExportReport,
                options.Actions.EmailReport, options.Actions.DesignReport, string.IsNullOrEmpty(options.Actions.GetLocalization) ? options.Actions.ViewerEvent : options.Actions.GetLocalization, options.Actions.Exit);     

            // This control carries inline script text instead of a ScriptUrl, unlike the main
            // script control.
            var scriptControl = new StiJavaScript();

            // Doubled braces produce the literal JavaScript object braces. The target
            // 'flashContent' must match the div id written by RenderFlashWrapper. ID fills both
            // the id variable and the element's id and name. The config, url, version and routes
            // values are URL-encoded because they travel as flash variables. Install.swf is the
            // second resource and requires a minimum player version of 11.1.0. The window mode
            // becomes "transparent" when the background color is Transparent; otherwise it is the
            // FlashWMode name in lower case.
            scriptControl.Text = string.Format(
                @"swfobject.embedSWF('{0}','flashContent','100%','100%','11.1.0','{1}',{{config:'{2}',url:'{3}',version:'{4}',routes:'{5}',theme:'{6}',id:'{7}',cachetimeout:'{8}',cachemode:'{9}',cacheitempriority:'{10}',clientguid:'{11}',{12}}},{{quality:'high',bgcolor:'{13}',allowscriptaccess:'always',allowfullscreen:true,wmode:'{14}'}},{{id:'{7}',name:'{7}',align:'middle'}});",
                string.Format(resourceUrl, "ViewerFx_Web.swf"), string.Format(resourceUrl, "Install.swf"), global::System.Web.HttpUtility.UrlEncode(config),
                global::System.Web.HttpUtility.UrlEncode(serverUrl), global::System.Web.HttpUtility.UrlEncode(version), global::System.Web.HttpUtility.UrlEncode(serverRoutesBase64), options.Theme.ToString().Replace("Office2007", string.Empty),
                ID, options.Server.CacheTimeout, options.Server.CacheMode, options.Server.CacheItemPriority, StiGuidUtils.NewGuid(),
                events, StiReportHelper.GetHtmlColor(options.Appearance.BackgroundColor),
                options.Appearance.BackgroundColor == Color.Transparent ? "transparent" : options.Appearance.FlashWMode.ToString().ToLower());         

            return scriptControl;
        }

        /// <summary>
        /// Builds the markup that the embed call and printing rely on. A zero-size iframe named
        /// printFrame is followed by the flashContent div, whose fallback text and link remain
        /// visible until the SWF replaces them.
        /// </summary>
        Panel RenderFlashWrapper()
        {
            var literalControl = new LiteralControl();
            
            literalControl.Text = 	
            "<iframe id='printFrame' name='printFrame' width='0' height='0' frameborder='0' style='position:absolute;'></iframe>" +
	        "<div id='flashContent'>" +
		    "<p>To view this page ensure that Adobe Flash Player 11.1 or greater is installed.</p>" +
		    "<a href=\"http://www.adobe.com/go/getflashplayer\">" +
		    "<img src='data:image/gif;base64,R0lGODlhngAnALMAAAcHB////35+fkNDQ84gJ9vV1aCgoMw+Q8MnLYiIiLy7u2ZmZtx6feWcniIiIgAAACH5BAkAAA8ALAAAAACeACcAAAT+kMhJq7046827/2AojldgnmiqrmzrvnAsxyQ533iu73Qt8sCg0CUoGo0t32/IbPKO0KQS5KxaY9CjdDo5HDLXsBiVRbK4h0bB1AC3EnDFzSA3FeAJwxplgO8DfXkneAl/YWVFWzUMKW0YLAYDCQoJCyyFKgMDJwoOcAsAAieaCQKhJgMLCZomAHiGV4iiZzUHsAGOJSqRLIYDsAYCDnsKmycOBgEDsyYOcgN1AK1jKbKKIre4bikOLJqeygADyaMFAgkmxXwLBdIolcpyq9PUJ9a0I3UquRa7lgGUMP2aVsDYiQLdEKYzCBAaw4bhACBrpelhLETXPjBq5EWDCjj+6RI4M+AJjjQD/wZB67RG3YlILl9ughagoBwACnLWu7fCRgoGHT4yCyCtUk4Fa0CicFBxGcRRyQAYUhXPBEh3VmRp1RJgxMYTQIOmaPen6EOaBw22e1rQ2Ko686oivCmm1FaMJkaM/bDCgDhSqCqaEEYuwDkU4xQAWCyJj4PFKQcsdtVqMjond+5m+SPiwE8vXza0uJWtHjVzmo0YEtGgFwLRpmPvUJBaQOG8IDy3eO1Rtm8cwe7exv2h9W7Yv5PHCC5rOHEPpU3w3qa8eout+Drodo3cunehWS73/AALNGgOu/DIW4HpIJxkBW7rQRGw/fwUdAbxia8e4CsdmR3+0d542v20BGKqTEKUCp2I59c5m8RUlUql4DQhYgaNY8dMCcojiSnOxYCaai6Ql0JoVKSAFj0oqNINKrdJuGIASvEyIyDCEPOihjPWaJEMtBWhT3YaGHcCP3ypOCRWxyizhwApPYXKkEqpc+Mvh8HoUo+XocRDHyGmsMEBDNyCYooYarIGk4BY4uVglAH0lyYWDoJOQcnMqJBCdjjgTGBq0vjhQDxEh4IGpZ2J5iiTRKPiJH6h0FZDRxVDpWVTvrPSMCcsEFmjVkmiYT0ZbNdIDZksKemcEyGWE0NcKrlUU8wodSGNl3FKTakrIBlCqigwWYpMgKxBloxUipfphgdhYWVrrID8WAWvkoaFqqwnTOYKodMksNhEyL6jbETiZAmjVeJJxhiujO6KwXYFWOvDd/QGocF5XBBQ77465OsBvwDP4K9YARec0cD9GKywCgh3t/DCDff28MMRV2zxxQhHAAA7' alt='Get Adobe Flash Player' border='0'/></a>" +
	        "</div>";      

            var panel = new Panel();

            // The suffix gives the wrapper panel an id distinct from this control's own ID, which
            // the embed call uses for the SWF element.
            panel.ID = ID + "_FxViewerMainPanel";
            panel.Style.Add("display", "inline-block");
            // This reads the Width and Height that CreateChildControls assigns. The wrapper must
            // therefore be built after those assignments, or it would get the panel's previous
            // size.
            panel.Style.Add("width", Width.ToString());
            panel.Style.Add("height", Height.ToString());
            panel.Controls.Add(literalControl);

            return panel;
        }

        /// <summary>
        /// Child controls are built explicitly just before the base render, so the three controls
        /// exist when the panel writes its content.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            CreateChildControls();

            base.Render(writer);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            
            // An empty width defaults to 100 percent and an empty height to 650 pixels. These
            // values must be set before RenderFlashWrapper runs, because it copies them into its
            // style.
            Width = options.Width.IsEmpty ? Unit.Percentage(100) : options.Width;
            Height = options.Height.IsEmpty ? Unit.Pixel(650) : options.Height;
            BackColor = options.Appearance.BackgroundColor;

            // Controls render in the order they are added. The main script tag comes first, then
            // the inline embed call, and the wrapper with the flashContent div comes last.
            var mainScriptControl = RenderMainScript();
            Controls.Add(mainScriptControl);

            var scriptControl = RenderFlashScript();
            Controls.Add(scriptControl);

            var wrapperControl = RenderFlashWrapper();
            Controls.Add(wrapperControl);
        }
        #endregion Methods
    }
}
