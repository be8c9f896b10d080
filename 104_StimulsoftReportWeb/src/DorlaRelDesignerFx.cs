/*
 * Hosts a Flash-based report designer as an ASP.NET web control, and also answers the server calls
 * that the Flash client makes back to the same page. During OnInit, a request that carries a
 * DesignerFx action is dispatched by action type: the matching public event is raised, a result is
 * built through the library helpers, and the result is written straight to the response. On a
 * normal page request, rendering instead adds a script tag for the designer scripts, an optional
 * user script, a swfobject embed call and a placeholder div. The embed call carries a gzip-packed
 * XML config that RenderConfig assembles from the many plain option properties, often under
 * different element names. The edited report is loaded lazily from the server cache and saved back
 * to it through a StiRequestParams bundle held by the Report and RequestParams properties, and the
 * cache helper is static. Design() writes a complete standalone HTML page instead of rendering
 * inside a page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Web.Caching;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using System.Xml;
using DorlaRelViewerFx = Stimulsoft.Report.WebFx.DorlaRelViewerFx;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Marked obsolete and hidden from the toolbox and from editor browsing, but it still works in
    /// full. The same class answers the client's server calls in OnInit and renders the Flash host
    /// at render time. INamingContainer scopes the IDs of the script and panel children it adds
    /// while rendering.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(DorlaRelDesignerFx), "Designer.Images.DorlaRelDesigner.bmp")]
    [ToolboxItem(false)]
    [Obsolete("This component is obsolete. It will be removed in next versions. Please use the DorlaRelDesigner component instead.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DorlaRelDesignerFx : WebControl, INamingContainer
    {
        #region Fields
        /// <summary>
        /// The theme value is sent twice, in the config and as the theme embed parameter. Both
        /// times the "Office2007" prefix is removed, so Office2007Blue reaches the client as
        /// "Blue".
        /// </summary>
        private StiDesignerFxTheme theme = StiDesignerFxTheme.Office2007Blue;
        /// <summary>
        /// Empty means the default. At run time the Localization getter turns empty into "Default",
        /// while at design time it stays empty so it matches the DefaultValue attribute.
        /// </summary>
        private string localization = string.Empty;
        /// <summary>
        /// At run time, empty is read as the folder name "Localization". GetLocalizationsList
        /// resolves that folder on disk and lists the XML files it finds there.
        /// </summary>
        private string localizationDirectory = string.Empty;
        private string aboutDialogTextLine1 = string.Empty;
        private string aboutDialogTextLine2 = string.Empty;
        private string aboutDialogUrl = string.Empty;
        private string aboutDialogUrlText = string.Empty;
        /// <summary>
        /// The four grid sizes are independent settings, one per measurement unit, and nothing here
        /// derives one from another. The defaults agree with each other: 0.2 cm equals 2 mm, and
        /// 0.1 inch equals 10 hundredths of an inch.
        /// </summary>
        private double gridSizeInCentimetres = 0.2;
        private double gridSizeInHundredthsOfInches = 10;
        private double gridSizeInInches = 0.1;
        private double gridSizeInMillimeters = 2;
        private bool showCancelButton = false;
        private bool showTooltips = true;
        private bool showTooltipsHelp = true;
        private bool showDialogsHelp = true;
        private bool showDialogsHints = true;
        private bool showMoreDetailsButton = true;
        /// <summary>
        /// Empty means the client keeps its own date format. The special value "FromServer" is
        /// replaced in the DateFormat getter by the server's current culture patterns before it
        /// reaches the config.
        /// </summary>
        private string dateFormat = $"";
        private string browserTitle = string.Empty;
        /// <summary>
        /// Serialized for the client as four comma-separated numbers in A, R, G, B order rather
        /// than as a color name.
        /// </summary>
        private Color currentPageBorderColor = Color.Gold;
        /// <summary>
        /// Friendly names such as "Blank" are mapped to HTML target names by GetLinksTarget before
        /// they are written to the config.
        /// </summary>
        private string openLinksWindow = "_blank";
        private string openExportedReportWindow = "_blank";
        /// <summary>
        /// Written to the viewer section as VariablesPanelColumns and VariablesPanelEditorWidth,
        /// the names the client config uses for the parameters panel. Neither value is
        /// range-checked.
        /// </summary>
        private int parametersPanelColumnsCount = 2;
        private int parametersPanelEditorWidth = 200;
        /// <summary>
        /// Lowercased before it goes into the wmode embed parameter, so Window becomes "window".
        /// </summary>
        private StiWMode flashWMode = StiWMode.Window;
        private bool autoHideScrollbars = false;

        /// <summary>
        /// Only Hidden mode lets InvokeSaveReport send the saved template back in the same
        /// response. Any other mode makes the save response carry only the error string.
        /// </summary>
        private StiSaveMode saveReportMode = StiSaveMode.Hidden;
        private StiSaveMode saveReportAsMode = StiSaveMode.Hidden;
        /// <summary>
        /// Passed through unchanged as a top-level DesignerEventFunction element of the config.
        /// </summary>
        private string designerEventFunction = string.Empty;
        /// <summary>
        /// Besides being sent to the client as Designer/ExitUrl, a non-empty URL is enough on its
        /// own to make the Exit menu item visible when ShowFileMenuExit is true, even with no Exit
        /// handler attached.
        /// </summary>
        private string exitUrl = string.Empty;

        private bool runWizardAfterLoad = false;
        private bool showSaveDialog = false;
        private bool setReportModifiedWhenOpening = false;
        /// <summary>
        /// Minutes. Sent as AutoSaveInterval with no range check, so 0 stays 0 and a negative value
        /// is passed on as given.
        /// </summary>
        private int autoSaveInterval = 0;

        /// <summary>
        /// Dictionary permissions are written to Designer/Dictionary, one element per flag under
        /// the same name. Nothing here makes the narrower flags depend on AllowModifyDictionary.
        /// </summary>
        private bool allowModifyDictionary = true;
        private bool allowModifyConnections = true;
        private bool allowModifyDataSources = true;
        private bool allowModifyRelations = true;
        private bool allowModifyVariables = true;

        private bool showConnectionType = true;
        private bool showActionsMenu = true;
        private bool showTestConnectionButton = true;

        /// <summary>
        /// Each ShowOnlyAlias flag goes to Designer/Dictionary under a singular name. Connections
        /// map to ShowOnlyAliasForDatabase.
        /// </summary>
        private bool showOnlyAliasForBusinessObjects = false;
        private bool showOnlyAliasForConnections = false;
        private bool showOnlyAliasForDataSources = false;
        private bool showOnlyAliasForDataRelations = false;
        private bool showOnlyAliasForDataColumns = false;
        private bool showOnlyAliasForVariables = false;

        private bool showEmailDialog = true;
        private bool showEmailExportDialog = true;
        private string defaultEmailAddress = string.Empty;

        /// <summary>
        /// Export flags feed the Viewer/Exports section. The image formats drop "Image" from the
        /// element name, so ShowExportToImagePng becomes ShowExportToPng, and PowerPoint becomes
        /// ShowExportToPpt.
        /// </summary>
        private bool showExportDialog = true;
        private bool showExportToDocument = true;
        private bool showExportToPdf = true;
        private bool showExportToXps = true;
        private bool showExportToPowerPoint = true;
        private bool showExportToHtml = true;
        private bool showExportToHtml5 = true;
        private bool showExportToMht = true;
        private bool showExportToText = true;
        private bool showExportToRtf = true;
        private bool showExportToWord2007 = true;
        private bool showExportToOpenDocumentWriter = true;
        private bool showExportToExcel = true;
        private bool showExportToExcelXml = true;
        private bool showExportToExcel2007 = true;
        private bool showExportToOpenDocumentCalc = true;
        private bool showExportToCsv = true;
        private bool showExportToDbf = true;
        private bool showExportToXml = true;
        private bool showExportToDif = true;
        private bool showExportToSylk = true;
        private bool showExportToImageBmp = true;
        private bool showExportToImageGif = true;
        private bool showExportToImageJpeg = true;
        private bool showExportToImagePcx = true;
        private bool showExportToImagePng = true;
        private bool showExportToImageTiff = true;
        private bool showExportToImageMetafile = true;
        private bool showExportToImageSvg = true;
        private bool showExportToImageSvgz = true;

        /// <summary>
        /// File menu flags feed Designer/MainMenu. The exception is ShowFileMenuAbout, which is
        /// written as ShowAboutButton in Designer/Toolbar, and ShowFileMenuExit is combined with
        /// the exit targets before it is written.
        /// </summary>
        private bool showFileMenuNew = true;
        private bool showFileMenuNewReport = true;
        private bool showFileMenuNewReportWithWizard = true;
        private bool showFileMenuNewPage = true;
        private bool showFileMenuOpen = true;
        private bool showFileMenuSave = true;
        private bool showFileMenuSaveAs = true;
        private bool showFileMenuPreview = true;
        private bool showFileMenuPreviewAsPdf = true;
        private bool showFileMenuPreviewAsHtml = true;
        private bool showFileMenuPreviewAsXps = true;
        private bool showFileMenuClose = true;
        private bool showFileMenuAbout = true;
        private bool showFileMenuExit = true;
        private string fileMenuCaption = string.Empty;

        /// <summary>
        /// Print flags are copied unchanged into the top-level Print section of the config, each as
        /// "True" or "False".
        /// </summary>
        private bool showPrintDialog = true;
        private bool autoPageOrientation = true;
        private bool autoPageScale = true;
        private bool allowDefaultPrint = true;
        private bool allowPrintToPdf = true;
        private bool allowPrintToHtml = true;
        private bool printAsBitmap = true;

        /// <summary>
        /// Toolbar flags go to Designer/Toolbar together with the clamped Zoom value.
        /// </summary>
        private bool showSelectLanguage = true;
        private bool showCodeTab = false;
        private bool showPreviewReportTab = true;
        private bool showDictionaryTab = true;
        private bool showEventsTab = true;

        /// <summary>
        /// Preview flags configure the viewer embedded in the designer. They are written to
        /// Viewer/Toolbar under the client's own names, such as ShowMainToolbar for the preview
        /// toolbar.
        /// </summary>
        private bool showPreviewToolbar = true;
        private bool showPreviewNavigatePanel = true;
        private bool showPreviewViewModePanel = true;
        private bool showPreviewPrintButton = true;
        private bool showPreviewOpenButton = true;
        private bool showPreviewSaveButton = true;
        private bool showPreviewSendEmailButton = false;
        private bool showPreviewBookmarksButton = true;
        private bool showPreviewParametersButton = true;
        private bool showPreviewThumbnailsButton = true;
        private bool showPreviewFindButton = true;
        private bool showPreviewFullScreenButton = true;
        private bool showPreviewFirstPageButton = true;
        private bool showPreviewPreviousPageButton = true;
        private bool showPreviewGoToPageButton = true;
        private bool showPreviewNextPageButton = true;
        private bool showPreviewLastPageButton = true;
        private bool showPreviewSinglePageViewModeButton = true;
        private bool showPreviewContinuousPageViewModeButton = true;
        private bool showPreviewMultiplePageViewModeButton = true;
        private bool showPreviewZoomButtons = true;

        /// <summary>
        /// Always holds a value already clamped by the Zoom setter. The default of 0 lies in the
        /// range that is kept as is.
        /// </summary>
        private int zoom = 0;

        /// <summary>
        /// Static and created lazily by the CacheHelper property, so one helper serves every
        /// instance in the process until code assigns another.
        /// </summary>
        private static StiCacheHelper cacheHelper = null;
        /// <summary>
        /// Kept within 1 to 21600 by the RequestTimeout setter, which is at most six hours.
        /// </summary>
        private int requestTimeout = 30;  //in seconds
        /// <summary>
        /// Copied into Cache.Timeout by CreateRequestParams and also passed to the client as the
        /// cachetimeout embed parameter.
        /// </summary>
        private int cacheTimeout = 10;    //in minutes
        /// <summary>
        /// Both cache settings travel two ways: into the server-side params built by
        /// CreateRequestParams, and into the embed parameters handed to the client.
        /// </summary>
        private StiServerCacheMode cacheMode = StiServerCacheMode.ObjectCache;
        private CacheItemPriority cacheItemPriority = CacheItemPriority.Normal;

        /// <summary>
        /// Written to the Connection section as EnableDataLogger. The repeat count goes beside it
        /// as ClientRepeatCount.
        /// </summary>
        private bool enableDataLogger = false;
        private int repeatCount = 1;

        /// <summary>
        /// Both flags steer GetRequestUrl. The first picks a relative or absolute address, and the
        /// second decides whether resource URLs keep the page's query string.
        /// </summary>
        private bool useRelativeUrls = true;
        private bool passQueryParametersForResources = true;
        /// <summary>
        /// Filled by InvokeSaveReport and echoed to the client after a save, either alone or
        /// together with the report template.
        /// </summary>
        private string SaveReportErrorString = string.Empty;

        /// <summary>
        /// Report for this request. The Report getter fills it from the server cache on first read,
        /// and the event helpers may overwrite it directly.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Set by InvokeSaveReport. It chooses between a template response and a bare error-string
        /// response for the SaveReport action.
        /// </summary>
        private bool SaveReportSendToClient;
        /// <summary>
        /// Parsed lazily from the current request by the RequestParams property. The Report setter
        /// replaces it with CreateRequestParams output when the parsed request was not addressed to
        /// a DesignerFx component.
        /// </summary>
        private StiRequestParams requestParams;
        #endregion

        #region Sti Events
        [Category("Designer")]
        [Description("The event occurs when the report template is requested after running the designer.")]
        public event StiReportDataEventHandler GetReport;
        /// <summary>
        /// Reads Report first, which may load the cached template, and passes it to the handlers.
        /// Afterwards the field holds the handler's report or a new empty StiReport, so the
        /// GetReport action always has a non-null template. The field is set directly rather than
        /// through the Report setter, so nothing is written to the cache here.
        /// </summary>
        private void InvokeGetReport()
        {
            var args = new StiReportDataEventArgs(RequestParams, Report);
            OnGetReport(args);
            this.report = args.Report != null ? args.Report : new StiReport();
        }
        /// <summary>
        /// Fires the GetReport event.
        /// </summary>
        protected virtual void OnGetReport(StiReportDataEventArgs e)
        {
            // Handlers run synchronously in subscription order. With no subscribers the args keep
            // the report they were created with.
            if (this.GetReport != null) this.GetReport(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs when creating a new report template using the file menu.")]
        public event StiReportDataEventHandler CreateReport;
        /// <summary>
        /// Unlike InvokeGetReport, a null report from the handlers leaves the current report in
        /// place instead of replacing it with an empty one.
        /// </summary>
        private void InvokeCreateReport()
        {
            var args = new StiReportDataEventArgs(RequestParams, Report);
            OnCreateReport(args);
            if (args.Report != null) this.report = args.Report;
        }
        /// <summary>
        /// Fires the CreateReport event.
        /// </summary>
        protected virtual void OnCreateReport(StiReportDataEventArgs e)
        {
            if (this.CreateReport != null) this.CreateReport(this, e);
        }

        [Description("The event occurs when saving a report template.")]
        public event StiSaveReportEventHandler SaveReport;
        [Description("The event occurs when 'saving as' a report template.")]
        public event StiSaveReportEventHandler SaveReportAs;
        /// <summary>
        /// Raises exactly one of the two save events, chosen by the request's IsSaveAs flag. It
        /// then reduces the handler's outcome to one error string and decides whether the template
        /// goes back to the client.
        /// </summary>
        private void InvokeSaveReport()
        {
            var args = new StiSaveReportEventArgs(RequestParams, Report);
            if (RequestParams.Designer.IsSaveAs)
                OnSaveReportAs(args);
            else
                OnSaveReport(args);

            // Precedence is a non-empty ErrorString, then a non-negative ErrorCode as text, else
            // "-1". For example, ErrorCode 0 with no string gives "0", while ErrorCode -7 gives
            // "-1".
            if (!string.IsNullOrEmpty(args.ErrorString))
                this.SaveReportErrorString = args.ErrorString;

            else if (args.ErrorCode >= 0)
                this.SaveReportErrorString = args.ErrorCode.ToString();

            else
                this.SaveReportErrorString = "-1";

            // The report is replaced only when the handlers asked for it to be sent back. A
            // handler that edits args.Report without setting that flag leaves this.report
            // unchanged.
            if (args.SendReportToClient)
                this.report = args.Report;

            // True only when SendReportToClient is set and the mode for this kind of save is
            // Hidden: Save As checks SaveReportAsMode, a plain save checks SaveReportMode.
            // Example: a Save As with SaveReportAsMode Visible gives false, so OnInit returns the
            // error string alone.
            this.SaveReportSendToClient = (args.SendReportToClient) && (((RequestParams.Designer.IsSaveAs) && (SaveReportAsMode == StiSaveMode.Hidden)) || ((!RequestParams.Designer.IsSaveAs) && (SaveReportMode == StiSaveMode.Hidden)));
        }
        /// <summary>
        /// Fires the SaveReport event.
        /// </summary>
        protected virtual void OnSaveReport(StiSaveReportEventArgs e)
        {
            if (this.SaveReport != null) this.SaveReport(this, e);
        }
        /// <summary>
        /// Fires the SaveReportAs event.
        /// </summary>
        protected virtual void OnSaveReportAs(StiSaveReportEventArgs e)
        {
            if (this.SaveReportAs != null) this.SaveReportAs(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs before rendering the report for preview. Allowed to change the properties of the report, register the data.")]
        public event StiReportDataEventHandler PreviewReport;
        private void InvokePreviewReport()
        {
            // Handlers see the same Report instance that OnInit then hands to the interaction
            // helper, so data they register is used for the result.
            OnPreviewReport(new StiReportDataEventArgs(RequestParams, Report));
        }
        protected virtual void OnPreviewReport(StiReportDataEventArgs e)
        {
            if (this.PreviewReport != null) this.PreviewReport(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs before the printing of the report from the preview.")]
        public event StiPrintReportEventHandler PrintReport;
        /// <summary>
        /// The settings object passed here is the one later used for the export, so handlers can
        /// change it. For PDF, OnInit sets the auto-print mode after this event returns.
        /// </summary>
        private void InvokePrintReport(StiExportSettings settings)
        {
            OnPrintReport(new StiPrintReportEventArgs(RequestParams, Report, settings));
        }
        protected virtual void OnPrintReport(StiPrintReportEventArgs e)
        {
            if (this.PrintReport != null) this.PrintReport(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs before the exporting of the report from the preview tab.")]
        public event StiExportReportEventHandler ExportReport;
        private void InvokeExportReport(StiExportSettings settings)
        {
            OnExportReport(new StiExportReportEventArgs(RequestParams, Report, settings));
        }
        /// <summary>
        /// Subscribers of ExportReport take precedence. The obsolete ReportExport event is raised
        /// only when ExportReport has none, so one request never fires both.
        /// </summary>
        protected virtual void OnExportReport(StiExportReportEventArgs e)
        {
            if (this.ExportReport != null)
            {
                this.ExportReport(this, e);
            }
            else if (this.ReportExport != null)
            {
                this.ReportExport(this, e);
            }
        }

        [Category("Designer")]
        [Description("The event occurs after the report is exported from the preview tab.")]
        public event StiExportReportResponseEventHandler ExportReportResponse;
        /// <summary>
        /// The stream wraps the exported bytes. After the event, OnInit builds the response from
        /// this same stream, so handlers may read or rewrite its content.
        /// </summary>
        private void InvokeExportReportResponse(StiExportSettings settings, Stream stream, string fileName, string contentType)
        {
            OnExportReportResponse(new StiExportReportResponseEventArgs(RequestParams, Report, settings, stream, fileName, contentType));
        }
        protected virtual void OnExportReportResponse(StiExportReportResponseEventArgs e)
        {
            if (this.ExportReportResponse != null) this.ExportReportResponse(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs when sending a report via Email. In this event it is necessary to set settings for sending Email.")]
        public event StiEmailReportEventHandler EmailReport;
        /// <summary>
        /// The settings and options objects passed here are the same ones OnInit then gives to
        /// EmailReportResult, so changes made by handlers take effect on the email.
        /// </summary>
        private void InvokeEmailReport(StiExportSettings settings, StiEmailOptions options)
        {
            OnEmailReport(new StiEmailReportEventArgs(RequestParams, Report, settings, options));
        }
        protected virtual void OnEmailReport(StiEmailReportEventArgs e)
        {
            if (this.EmailReport != null) this.EmailReport(this, e);
        }

        [Category("Designer")]
        [Description("The event occurs when clicking on the Exit button in the main menu.")]
        public event StiReportDataEventHandler Exit;
        /// <summary>
        /// The Exit action builds no result, so after this event OnInit writes nothing and the
        /// request carries on through the normal page lifecycle.
        /// </summary>
        private void InvokeExit()
        {
            OnExit(new StiReportDataEventArgs(RequestParams, Report));
        }
        protected virtual void OnExit(StiReportDataEventArgs e)
        {
            if (this.Exit != null) this.Exit(this, e);
        }

        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the ASP.NET Page_Load or ASP.NET Page_PreInit event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event StiPreInitEventHandler PreInit;
        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the ASP.NET Page_Load or ASP.NET Page_PreInit event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnPreInit(StiPreInitEventArgs e)
        {
            if (this.PreInit != null) this.PreInit(this, e);
        }

        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the ExportReport event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event StiExportReportEventHandler ReportExport;
        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the ExportReport event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnReportExport(StiExportReportEventArgs e)
        {
        }

        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the PreviewReport event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public event StiProcessReportBeforeRenderEventHandler ProcessReportBeforeRender;
        [Obsolete("This event is obsolete. It will be removed in next versions. Please use the PreviewReport event instead.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected virtual void OnProcessReportBeforeRender(StiProcessReportBeforeRenderEventArgs e)
        {
            if (this.ProcessReportBeforeRender != null) this.ProcessReportBeforeRender(this, e);
        }
        #endregion

        #region Public Methods static
        /// <summary>
        /// Parses the current HTTP request into a params bundle and attaches whatever CacheHelper
        /// is current at call time. A helper assigned later is not seen by bundles created earlier.
        /// </summary>
        public static StiRequestParams GetRequestParams()
        {
            var requestParams = StiRequestParamsHelper.Get();
            requestParams.Cache.Helper = DorlaRelDesignerFx.CacheHelper;
            return requestParams;
        }

        /// <summary>
        /// Convenience overload for code outside the control, such as a page handler, that needs
        /// the report cached for the current request.
        /// </summary>
        public static StiReport GetReportObject()
        {
            var requestParams = DorlaRelDesignerFx.GetRequestParams();
            return DorlaRelDesignerFx.GetReportObject(requestParams);
        }

        /// <summary>
        /// Looks the template up through the params' own cache helper. The result therefore depends
        /// on the cache mode, timeout and client guid carried in requestParams.
        /// </summary>
        public static StiReport GetReportObject(StiRequestParams requestParams)
        {
            return requestParams.Cache.Helper.GetReportInternal(requestParams);
        }

        /// <summary>
        /// Reads the export format and options that the client posted with the current request.
        /// </summary>
        public static StiExportSettings GetExportSettings()
        {
            var requestParams = DorlaRelDesignerFx.GetRequestParams();
            return DorlaRelDesignerFx.GetExportSettings(requestParams);
        }

        public static StiExportSettings GetExportSettings(StiRequestParams requestParams)
        {
            // The same helper serves the PrintReport, ExportReport and EmailReport actions in
            // OnInit.
            return StiExportsHelper.GetExportSettings(requestParams);
        }

        /// <summary>
        /// Email options are parsed by the viewer class, so the designer and the viewer read them
        /// the same way.
        /// </summary>
        public static StiEmailOptions GetEmailOptions()
        {
            return DorlaRelViewer.GetEmailOptions();
        }

        public static StiEmailOptions GetEmailOptions(StiRequestParams requestParams)
        {
            return DorlaRelViewer.GetEmailOptions(requestParams);
        }
        #endregion

        #region Properties
        [Category("Appearance")]
        [Description("Gets or sets the current visual theme which is used for drawing visual elements of the designer.")]
        [DefaultValue(StiDesignerFxTheme.Office2007Blue)]
        public StiDesignerFxTheme Theme
        {
            get
            {
                return this.theme;
            }
            set
            {
                this.theme = value;
            }
        }

        /// <summary>
        /// At design time the raw value is returned, so an unset property matches DefaultValue("")
        /// and is not written into the page markup. At run time empty becomes "Default", which is
        /// what RenderConfig sends.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a path to the localization file for the designer.")]
        [DefaultValue("")]
        public string Localization
        {
            get
            {
                if (!IsDesignMode && string.IsNullOrEmpty(localization)) return "Default";
                return localization;
            }
            set
            {
                localization = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a path to the localization files. These localizations are displayed on the toolbar of the designer.")]
        [DefaultValue("")]
        public string LocalizationDirectory
        {
            // Same pattern as Localization: empty reads as "Localization" only at run time.
            // GetLocalizationsList tests for empty through this getter, so at run time that test
            // only fails when the directory name is "Localization" after defaulting.
            get
            {
                if (!IsDesignMode && string.IsNullOrEmpty(localizationDirectory)) 
                    return "Localization";

                return localizationDirectory;
            }
            // At run time null is stored as empty, while at design time the value is kept as
            // given. Either way the getter later maps empty to "Localization" during a request.
            set
            {
                if (IsDesignMode) 
                    localizationDirectory = value;
                else 
                {
                    if (string.IsNullOrEmpty(value)) 
                        localizationDirectory = string.Empty;
                    else
                        localizationDirectory = value;
                }
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the text to display in the About dialog of the designer.")]
        [DefaultValue("")]
        public string AboutDialogTextLine1
        {
            get
            {
                return this.aboutDialogTextLine1;
            }
            set
            {
                this.aboutDialogTextLine1 = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the text to display in the About dialog of the designer.")]
        [DefaultValue("")]
        public string AboutDialogTextLine2
        {
            get
            {
                return this.aboutDialogTextLine2;
            }
            set
            {
                this.aboutDialogTextLine2 = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the URL to display in the About dialog of the designer.")]
        [DefaultValue("")]
        public string AboutDialogUrl
        {
            get
            {
                return this.aboutDialogUrl;
            }
            set
            {
                this.aboutDialogUrl = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the URL text to display in the About dialog of the designer.")]
        [DefaultValue("")]
        public string AboutDialogUrlText
        {
            get
            {
                return this.aboutDialogUrlText;
            }
            set
            {
                this.aboutDialogUrlText = value;
            }
        }

        /// <summary>
        /// Written as GridSizeCentimetres under Designer/Appearance. The other three grid sizes go
        /// beside it as GridSizeHundredthsOfInch, GridSizeInch and GridSizeMillimeters.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the report page grid size of the designer in centimetres.")]
        [DefaultValue(0.2)]
        public double GridSizeInCentimetres
        {
            get
            {
                return this.gridSizeInCentimetres;
            }
            set
            {
                this.gridSizeInCentimetres = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the report page grid size of the designer in hundredths of inches.")]
        [DefaultValue(10)]
        public double GridSizeInHundredthsOfInches
        {
            get
            {
                return this.gridSizeInHundredthsOfInches;
            }
            set
            {
                this.gridSizeInHundredthsOfInches = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the report page grid size of the designer in inches.")]
        [DefaultValue(0.1)]
        public double GridSizeInInches
        {
            get
            {
                return this.gridSizeInInches;
            }
            set
            {
                this.gridSizeInInches = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets the report page grid size of the designer in millimeters.")]
        [DefaultValue(2)]
        public double GridSizeInMillimeters
        {
            get
            {
                return this.gridSizeInMillimeters;
            }
            set
            {
                this.gridSizeInMillimeters = value;
            }
        }

        /// <summary>
        /// Written as Appearance/ShowTooltips, and ShowTooltipsHelp goes beside it under its own
        /// name.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a value which indicates that show or hide tooltips.")]
        [DefaultValue(true)]
        public bool ShowTooltips
        {
            get
            {
                return this.showTooltips;
            }
            set
            {
                this.showTooltips = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a value which indicates that show or hide the help link in tooltips.")]
        [DefaultValue(true)]
        public bool ShowTooltipsHelp
        {
            get
            {
                return this.showTooltipsHelp;
            }
            set
            {
                this.showTooltipsHelp = value;
            }
        }

        /// <summary>
        /// Sent as ShowFormsHelp, and ShowDialogsHints as ShowFormsHints, in the top-level
        /// Appearance section.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a value which indicates that show or hide the help button in dialogs.")]
        [DefaultValue(true)]
        public bool ShowDialogsHelp
        {
            get
            {
                return this.showDialogsHelp;
            }
            set
            {
                this.showDialogsHelp = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a value which indicates that show or hide help tips in dialogs.")]
        [DefaultValue(true)]
        public bool ShowDialogsHints
        {
            get
            {
                return this.showDialogsHints;
            }
            set
            {
                this.showDialogsHints = value;
            }
        }

        /// <summary>
        /// Written to Designer/Appearance rather than the top-level Appearance section.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the value that displays or hides the More Details button in the error dialog.")]
        [DefaultValue(true)]
        public bool ShowMoreDetailsButton
        {
            get
            {
                return this.showMoreDetailsButton;
            }
            set
            {
                this.showMoreDetailsButton = value;
            }
        }

        /// <summary>
        /// Written to the Connection section rather than Appearance, next to the timeout and repeat
        /// settings.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the value that displays or hides the Cancel button in the window of getting the data from the server.")]
        [DefaultValue(false)]
        public bool ShowCancelButton
        {
            get
            {
                return this.showCancelButton;
            }
            set
            {
                this.showCancelButton = value;
            }
        }

        /// <summary>
        /// Only reaches the client through the wmode embed parameter, lowercased. It is not part of
        /// the XML config.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the Window Mode property of the SWF file for transparency, layering, positioning, and rendering in the browser.")]
        [DefaultValue(StiWMode.Window)]
        public StiWMode FlashWMode
        {
            get
            {
                return this.flashWMode;
            }
            set
            {
                this.flashWMode = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a date format for datetime values in designer. To use a server date format please set the StiDateFormatMode.FromServer or \"FromServer\" string value. The default is the client system date format.")]
        public string DateFormat
        {
            // "FromServer" is replaced by the server's ShortDatePattern, a space and
            // LongTimePattern, which under en-US gives "M/d/yyyy h:mm:ss tt". Any other value,
            // including empty, is returned untouched.
            get
            {
                if (this.dateFormat == "FromServer")
                    return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

                return this.dateFormat;
            }
            set
            {
                this.dateFormat = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets an images quality for the report components such as Rich Text, Rotated Text, Charts, Bar Codes.")]
        [DefaultValue(StiImagesQuality.Medium)]
        public StiImagesQuality ImagesQuality
        {
            // Not stored on this instance: the getter and setter go through the static
            // StiReportHelperFx.ImagesQuality, so the value is not per-control state.
            get
            {
                return StiReportHelperFx.ImagesQuality;
            }
            set
            {
                StiReportHelperFx.ImagesQuality = value;
            }
        }

        [Category("Appearance")]
        [Description("The designer window title in full screen moode.")]
        public string BrowserTitle
        {
            // Used both as Designer/Title in the config and as the page title in Design(), where
            // empty falls back to "Report Designer".
            get
            {
                return this.browserTitle;
            }
            set
            {
                this.browserTitle = value;
            }
        }

        /// <summary>
        /// Goes to Viewer/Appearance, so it concerns the preview rather than the design surface.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the value that allows automatically hide report scrollbars in preview if not required.")]
        [DefaultValue(false)]
        public bool AutoHideScrollbars
        {
            get
            {
                return this.autoHideScrollbars;
            }
            set
            {
                this.autoHideScrollbars = value;
            }
        }

        [Category("Appearance")]
        [TypeConverter(typeof(WebColorConverter))]
        [Description("Gets or sets a color of the border of the current report page in preview.")]
        [DefaultValue(typeof(Color), "Gold")]
        public Color CurrentPageBorderColor
        {
            // RenderConfig formats this as "A, R, G, B", so the default Gold becomes "255, 255,
            // 215, 0".
            get
            {
                return this.currentPageBorderColor;
            }
            set
            {
                this.currentPageBorderColor = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a browser window to open links from the report.")]
        [DefaultValue("_blank")]
        public string OpenLinksWindow
        {
            // Passed through GetLinksTarget, so "Blank", "Self" and "Top" become "_blank", "_self"
            // and "_top". Other strings, such as a frame name, are sent unchanged as
            // OpenLinksTarget.
            get
            {
                return this.openLinksWindow;
            }
            set
            {
                this.openLinksWindow = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a browser window to open the exported report.")]
        [DefaultValue("_blank")]
        public string OpenExportedReportWindow
        {
            get
            {
                return this.openExportedReportWindow;
            }
            set
            {
                this.openExportedReportWindow = value;
            }
        }

        /// <summary>
        /// Sent as VariablesPanelColumns, and the editor width as VariablesPanelEditorWidth, both
        /// without range checks.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a count columns in preview parameters panel.")]
        [DefaultValue(2)]
        public int ParametersPanelColumnsCount
        {
            get
            {
                return this.parametersPanelColumnsCount;
            }
            set
            {
                this.parametersPanelColumnsCount = value;
            }
        }

        [Category("Appearance")]
        [Description("Gets or sets a editor width in preview parameters panel.")]
        [DefaultValue(200)]
        public int ParametersPanelEditorWidth
        {
            get
            {
                return this.parametersPanelEditorWidth;
            }
            set
            {
                this.parametersPanelEditorWidth = value;
            }
        }

        /// <summary>
        /// Also read by InvokeSaveReport, where only Hidden lets a plain save return the template
        /// to the client. The value is sent to the client as Designer/SaveMode.
        /// </summary>
        [Category("Behaviour")]
        [Description("Gets or sets the save report mode - Hidden (AJAX mode), Visible (POST mode) or New Window.")]
        [DefaultValue(StiSaveMode.Hidden)]
        public StiSaveMode SaveReportMode
        {
            get
            {
                return saveReportMode;
            }
            set
            {
                saveReportMode = value;
            }
        }

        /// <summary>
        /// Same rule for Save As, sent as SaveAsMode. Separately, SaveAsOnServer in the config
        /// reports whether a SaveReportAs handler is attached.
        /// </summary>
        [Category("Behaviour")]
        [Description("Gets or sets the save report mode - Hidden (AJAX mode), Visible (POST mode) or New Window.")]
        [DefaultValue(StiSaveMode.Hidden)]
        public StiSaveMode SaveReportAsMode
        {
            get
            {
                return saveReportAsMode;
            }
            set
            {
                saveReportAsMode = value;
            }
        }

        /// <summary>
        /// Sent as Designer/RunWizardAfterLoad, next to AutoSaveInterval.
        /// </summary>
        [Category("Behaviour")]
        [Description("Gets or sets the value that displays the new report wizard at designer startup.")]
        [DefaultValue(false)]
        public bool RunWizardAfterLoad
        {
            get
            {
                return this.runWizardAfterLoad;
            }
            set
            {
                this.runWizardAfterLoad = value;
            }
        }

        /// <summary>
        /// Sent as ShowSaveFileDialog under Designer/Appearance.
        /// </summary>
        [Category("Behaviour")]
        [Description("Gets or sets the value that displays or hides the report name dialog at saving.")]
        [DefaultValue(false)]
        public bool ShowSaveDialog
        {
            get
            {
                return this.showSaveDialog;
            }
            set
            {
                this.showSaveDialog = value;
            }
        }

        /// <summary>
        /// Sent under Designer/Appearance beside the grid sizes.
        /// </summary>
        [Category("Behaviour")]
        [Description("Gets or sets the value that marks a report as modified when it is opened.")]
        [DefaultValue(false)]
        public bool SetReportModifiedWhenOpening
        {
            get
            {
                return this.setReportModifiedWhenOpening;
            }
            set
            {
                this.setReportModifiedWhenOpening = value;
            }
        }

        [Category("Behaviour")]
        [Description("Gets or sets an auto save interval of the report in minutes. The default value is 0 (auto save feature is disabled).")]
        [DefaultValue(0)]
        public int AutoSaveInterval
        {
            get
            {
                return this.autoSaveInterval;
            }
            set
            {
                this.autoSaveInterval = value;
            }
        }

        [Category("Behaviour")]
        [Description("Gets or sets the name of the JavaScript function that will be called by the designer when performing actions.")]
        [DefaultValue("")]
        public string DesignerEventFunction
        {
            get
            {
                return this.designerEventFunction;
            }
            set
            {
                this.designerEventFunction = value;
            }
        }

        /// <summary>
        /// Combined with the Exit event when RenderConfig decides ShowExitButton, so setting a URL
        /// alone can make the Exit item appear.
        /// </summary>
        [Category("Behaviour")]
        [Description("The URL address, by which transfer will be done when clicking the Exit button in the main menu.")]
        [DefaultValue("")]
        public string ExitUrl
        {
            get
            {
                return this.exitUrl;
            }
            set
            {
                this.exitUrl = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that enables or disables the ability to modify the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool AllowModifyDictionary
        {
            get
            {
                return this.allowModifyDictionary;
            }
            set
            {
                this.allowModifyDictionary = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that enables or disables the ability to modify connections in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool AllowModifyConnections
        {
            get
            {
                return this.allowModifyConnections;
            }
            set
            {
                this.allowModifyConnections = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that enables or disables the ability to modify data sources in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool AllowModifyDataSources
        {
            get
            {
                return this.allowModifyDataSources;
            }
            set
            {
                this.allowModifyDataSources = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that enables or disables the ability to modify relations in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool AllowModifyRelations
        {
            get
            {
                return this.allowModifyRelations;
            }
            set
            {
                this.allowModifyRelations = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that enables or disables the ability to modify variables in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool AllowModifyVariables
        {
            get
            {
                return this.allowModifyVariables;
            }
            set
            {
                this.allowModifyVariables = value;
            }
        }

        /// <summary>
        /// This flag and the next two go to Designer/Dictionary under their own names.
        /// </summary>
        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the connection type in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool ShowConnectionType
        {
            get
            {
                return this.showConnectionType;
            }
            set
            {
                this.showConnectionType = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the actions menu in the dictionary of the designer.")]
        [DefaultValue(true)]
        public bool ShowActionsMenu
        {
            get
            {
                return this.showActionsMenu;
            }
            set
            {
                this.showActionsMenu = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the test connection button in the connection dialog.")]
        [DefaultValue(true)]
        public bool ShowTestConnectionButton
        {
            get
            {
                return this.showTestConnectionButton;
            }
            set
            {
                this.showTestConnectionButton = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for bisiness objects in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForBusinessObjects
        {
            get
            {
                return this.showOnlyAliasForBusinessObjects;
            }
            set
            {
                this.showOnlyAliasForBusinessObjects = value;
            }
        }

        /// <summary>
        /// Maps to ShowOnlyAliasForDatabase in the config, not to a name containing Connection.
        /// </summary>
        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for connections in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForConnections
        {
            get
            {
                return this.showOnlyAliasForConnections;
            }
            set
            {
                this.showOnlyAliasForConnections = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for data sources in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForDataSources
        {
            get
            {
                return this.showOnlyAliasForDataSources;
            }
            set
            {
                this.showOnlyAliasForDataSources = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for data relations in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForDataRelations
        {
            get
            {
                return this.showOnlyAliasForDataRelations;
            }
            set
            {
                this.showOnlyAliasForDataRelations = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for data columns in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForDataColumns
        {
            get
            {
                return this.showOnlyAliasForDataColumns;
            }
            set
            {
                this.showOnlyAliasForDataColumns = value;
            }
        }

        [Category("Dictionary")]
        [Description("Gets or sets the value that displays or hides the alias for variables in the designer.")]
        [DefaultValue(false)]
        public bool ShowOnlyAliasForVariables
        {
            get
            {
                return this.showOnlyAliasForVariables;
            }
            set
            {
                this.showOnlyAliasForVariables = value;
            }
        }

        /// <summary>
        /// Both email dialog flags are written to Viewer/Appearance rather than to a separate email
        /// section.
        /// </summary>
        [Category("Email")]
        [Description("Gets or sets a value which allows to display the Email dialog, or send Email with the default settings.")]
        [DefaultValue(true)]
        public bool ShowEmailDialog
        {
            get
            {
                return this.showEmailDialog;
            }
            set
            {
                this.showEmailDialog = value;
            }
        }

        [Category("Email")]
        [Description("Gets or sets a value which allows to display the export dialog for Email, or export report for Email with the default settings.")]
        [DefaultValue(true)]
        public bool ShowEmailExportDialog
        {
            get
            {
                return this.showEmailExportDialog;
            }
            set
            {
                this.showEmailExportDialog = value;
            }
        }

        /// <summary>
        /// Sent as Viewer/DefaultEmail.
        /// </summary>
        [Category("Email")]
        [Description("Gets or sets the default email address of the message created in the preview.")]
        [DefaultValue("")]
        public string DefaultEmailAddress
        {
            get
            {
                return this.defaultEmailAddress;
            }
            set
            {
                this.defaultEmailAddress = value;
            }
        }

        /// <summary>
        /// Heads the Viewer/Exports section, and the per-format flags follow it.
        /// </summary>
        [Category("Exports")]
        [Description("Gets or sets a value which allows to display the export dialog, or to export with the default settings.")]
        [DefaultValue(true)]
        public bool ShowExportDialog
        {
            get
            {
                return this.showExportDialog;
            }
            set
            {
                this.showExportDialog = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the report document file.")]
        [DefaultValue(true)]
        public bool ShowExportToDocument
        {
            get
            {
                return this.showExportToDocument;
            }
            set
            {
                this.showExportToDocument = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the PDF format.")]
        [DefaultValue(true)]
        public bool ShowExportToPdf
        {
            get
            {
                return this.showExportToPdf;
            }
            set
            {
                this.showExportToPdf = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the XPS format.")]
        [DefaultValue(true)]
        public bool ShowExportToXps
        {
            get
            {
                return this.showExportToXps;
            }
            set
            {
                this.showExportToXps = value;
            }
        }

        /// <summary>
        /// Written to the config as ShowExportToPpt.
        /// </summary>
        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Power Point 2007-2010 format.")]
        [DefaultValue(true)]
        public bool ShowExportToPowerPoint
        {
            get
            {
                return this.showExportToPowerPoint;
            }
            set
            {
                this.showExportToPowerPoint = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the HTML format.")]
        [DefaultValue(true)]
        public bool ShowExportToHtml
        {
            get
            {
                return this.showExportToHtml;
            }
            set
            {
                this.showExportToHtml = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the HTML5 format.")]
        [DefaultValue(true)]
        public bool ShowExportToHtml5
        {
            get
            {
                return this.showExportToHtml5;
            }
            set
            {
                this.showExportToHtml5 = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the MHT (Web Archive) format.")]
        [DefaultValue(true)]
        public bool ShowExportToMht
        {
            get
            {
                return this.showExportToMht;
            }
            set
            {
                this.showExportToMht = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the TEXT format.")]
        [DefaultValue(true)]
        public bool ShowExportToText
        {
            get
            {
                return this.showExportToText;
            }
            set
            {
                this.showExportToText = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Rich Text format.")]
        [DefaultValue(true)]
        public bool ShowExportToRtf
        {
            get
            {
                return this.showExportToRtf;
            }
            set
            {
                this.showExportToRtf = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Word 2007-2010 format.")]
        [DefaultValue(true)]
        public bool ShowExportToWord2007
        {
            get
            {
                return this.showExportToWord2007;
            }
            set
            {
                this.showExportToWord2007 = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Open Document Text format.")]
        [DefaultValue(true)]
        public bool ShowExportToOpenDocumentWriter
        {
            get
            {
                return this.showExportToOpenDocumentWriter;
            }
            set
            {
                this.showExportToOpenDocumentWriter = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Excel BIFF format.")]
        [DefaultValue(true)]
        public bool ShowExportToExcel
        {
            get
            {
                return this.showExportToExcel;
            }
            set
            {
                this.showExportToExcel = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Excel XML format.")]
        [DefaultValue(true)]
        public bool ShowExportToExcelXml
        {
            get
            {
                return this.showExportToExcelXml;
            }
            set
            {
                this.showExportToExcelXml = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Excel 2007-2010 format.")]
        [DefaultValue(true)]
        public bool ShowExportToExcel2007
        {
            get
            {
                return this.showExportToExcel2007;
            }
            set
            {
                this.showExportToExcel2007 = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Open Document Calc format.")]
        [DefaultValue(true)]
        public bool ShowExportToOpenDocumentCalc
        {
            get
            {
                return this.showExportToOpenDocumentCalc;
            }
            set
            {
                this.showExportToOpenDocumentCalc = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the CSV format.")]
        [DefaultValue(true)]
        public bool ShowExportToCsv
        {
            get
            {
                return this.showExportToCsv;
            }
            set
            {
                this.showExportToCsv = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the DBF format.")]
        [DefaultValue(true)]
        public bool ShowExportToDbf
        {
            get
            {
                return this.showExportToDbf;
            }
            set
            {
                this.showExportToDbf = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the XML format.")]
        [DefaultValue(true)]
        public bool ShowExportToXml
        {
            get
            {
                return this.showExportToXml;
            }
            set
            {
                this.showExportToXml = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the DIF format.")]
        [DefaultValue(true)]
        public bool ShowExportToDif
        {
            get
            {
                return this.showExportToDif;
            }
            set
            {
                this.showExportToDif = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Sylk format.")]
        [DefaultValue(true)]
        public bool ShowExportToSylk
        {
            get
            {
                return this.showExportToSylk;
            }
            set
            {
                this.showExportToSylk = value;
            }
        }

        /// <summary>
        /// Written as ShowExportToBmp. The other image formats likewise lose "Image" from their
        /// element names.
        /// </summary>
        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the BMP image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageBmp
        {
            get
            {
                return this.showExportToImageBmp;
            }
            set
            {
                this.showExportToImageBmp = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the GIF image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageGif
        {
            get
            {
                return this.showExportToImageGif;
            }
            set
            {
                this.showExportToImageGif = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the JPEG image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageJpeg
        {
            get
            {
                return this.showExportToImageJpeg;
            }
            set
            {
                this.showExportToImageJpeg = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the PCX image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImagePcx
        {
            get
            {
                return this.showExportToImagePcx;
            }
            set
            {
                this.showExportToImagePcx = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the PNG image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImagePng
        {
            get
            {
                return this.showExportToImagePng;
            }
            set
            {
                this.showExportToImagePng = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the TIFF image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageTiff
        {
            get
            {
                return this.showExportToImageTiff;
            }
            set
            {
                this.showExportToImageTiff = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the Metafile image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageMetafile
        {
            get
            {
                return this.showExportToImageMetafile;
            }
            set
            {
                this.showExportToImageMetafile = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the SVG image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageSvg
        {
            get
            {
                return this.showExportToImageSvg;
            }
            set
            {
                this.showExportToImageSvg = value;
            }
        }

        [Category("Exports")]
        [Description("Gets or sets a value which indicates that the user can save the report from the preview to the SVGZ image format.")]
        [DefaultValue(true)]
        public bool ShowExportToImageSvgz
        {
            get
            {
                return this.showExportToImageSvgz;
            }
            set
            {
                this.showExportToImageSvgz = value;
            }
        }

        /// <summary>
        /// Written as MainMenu/ShowNew. The New Report, New Report with Wizard and New Page flags
        /// go to ShowNewReport, ShowNewReportWithWizard and ShowNewPage.
        /// </summary>
        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the New item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuNew
        {
            get
            {
                return this.showFileMenuNew;
            }
            set
            {
                this.showFileMenuNew = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the New Report item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuNewReport
        {
            get
            {
                return this.showFileMenuNewReport;
            }
            set
            {
                this.showFileMenuNewReport = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the New Report with Wizard item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuNewReportWithWizard
        {
            get
            {
                return this.showFileMenuNewReportWithWizard;
            }
            set
            {
                this.showFileMenuNewReportWithWizard = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the New Page item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuNewPage
        {
            get
            {
                return this.showFileMenuNewPage;
            }
            set
            {
                this.showFileMenuNewPage = value;
            }
        }

        /// <summary>
        /// Written as ShowOpenReport, while Save and Save As go to ShowSaveReport and ShowSaveAs.
        /// </summary>
        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Open Report item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuOpen
        {
            get
            {
                return this.showFileMenuOpen;
            }
            set
            {
                this.showFileMenuOpen = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Save Report item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuSave
        {
            get
            {
                return this.showFileMenuSave;
            }
            set
            {
                this.showFileMenuSave = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Save Report As item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuSaveAs
        {
            get
            {
                return this.showFileMenuSaveAs;
            }
            set
            {
                this.showFileMenuSaveAs = value;
            }
        }

        /// <summary>
        /// The four preview items map to ShowPreview, ShowPreviewAsPdf, ShowPreviewAsHtml and
        /// ShowPreviewAsXps in MainMenu.
        /// </summary>
        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Preview item in the file menu. Only for Office2007 theme.")]
        [DefaultValue(true)]
        public bool ShowFileMenuPreview
        {
            get
            {
                return this.showFileMenuPreview;
            }
            set
            {
                this.showFileMenuPreview = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Preview as PDF item in the file menu. Only for Office2007 theme.")]
        [DefaultValue(true)]
        public bool ShowFileMenuPreviewAsPdf
        {
            get
            {
                return this.showFileMenuPreviewAsPdf;
            }
            set
            {
                this.showFileMenuPreviewAsPdf = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Preview as HTML item in the file menu. Only for Office2007 theme.")]
        [DefaultValue(true)]
        public bool ShowFileMenuPreviewAsHtml
        {
            get
            {
                return this.showFileMenuPreviewAsHtml;
            }
            set
            {
                this.showFileMenuPreviewAsHtml = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Preview as XPS item in the file menu. Only for Office2007 theme.")]
        [DefaultValue(true)]
        public bool ShowFileMenuPreviewAsXps
        {
            get
            {
                return this.showFileMenuPreviewAsXps;
            }
            set
            {
                this.showFileMenuPreviewAsXps = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Close item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuClose
        {
            get
            {
                return this.showFileMenuClose;
            }
            set
            {
                this.showFileMenuClose = value;
            }
        }

        /// <summary>
        /// Despite its FileMenu category, this is written as ShowAboutButton in Designer/Toolbar.
        /// </summary>
        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the About item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuAbout
        {
            get
            {
                return this.showFileMenuAbout;
            }
            set
            {
                this.showFileMenuAbout = value;
            }
        }

        /// <summary>
        /// On its own this does not show the Exit item. RenderConfig also requires an Exit handler
        /// or a non-empty ExitUrl.
        /// </summary>
        [Category("FileMenu")]
        [Description("Gets or sets a visibility of the Exit item in the file menu.")]
        [DefaultValue(true)]
        public bool ShowFileMenuExit
        {
            get
            {
                return this.showFileMenuExit;
            }
            set
            {
                this.showFileMenuExit = value;
            }
        }

        [Category("FileMenu")]
        [Description("Gets or sets the text to display in the top of the file menu.")]
        [DefaultValue("")]
        public string FileMenuCaption
        {
            // Same design-time rule as Localization: empty reads as "Default" only while a request
            // is running, and that value goes to MainMenu/Caption.
            get
            {
                if (!IsDesignMode && string.IsNullOrEmpty(fileMenuCaption)) return "Default";
                return fileMenuCaption;
            }
            set
            {
                fileMenuCaption = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows to display the Print dialog, or print report with the default settings.")]
        [DefaultValue(true)]
        public bool ShowPrintDialog
        {
            get
            {
                return this.showPrintDialog;
            }
            set
            {
                this.showPrintDialog = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows the automatic page orientation when printing the report.")]
        [DefaultValue(true)]
        public bool AutoPageOrientation
        {
            get
            {
                return this.autoPageOrientation;
            }
            set
            {
                this.autoPageOrientation = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows the automatic page scale when printing the report.")]
        [DefaultValue(true)]
        public bool AutoPageScale
        {
            get
            {
                return this.autoPageScale;
            }
            set
            {
                this.autoPageScale = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows Default printing (by Flash engine).")]
        [DefaultValue(true)]
        public bool AllowDefaultPrint
        {
            get
            {
                return this.allowDefaultPrint;
            }
            set
            {
                this.allowDefaultPrint = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows printing in PDF format.")]
        [DefaultValue(true)]
        public bool AllowPrintToPdf
        {
            get
            {
                return this.allowPrintToPdf;
            }
            set
            {
                this.allowPrintToPdf = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows printing in HTML format.")]
        [DefaultValue(true)]
        public bool AllowPrintToHtml
        {
            get
            {
                return this.allowPrintToHtml;
            }
            set
            {
                this.allowPrintToHtml = value;
            }
        }

        [Category("Print")]
        [Description("Gets or sets a value which allows send the report to print as Image (only for Default format).")]
        [DefaultValue(true)]
        public bool PrintAsBitmap
        {
            get
            {
                return this.printAsBitmap;
            }
            set
            {
                this.printAsBitmap = value;
            }
        }

        [Category("Toolbar")]
        [Description("Gets or sets a visibility of the Select Language control of the designer.")]
        [DefaultValue(true)]
        public bool ShowSelectLanguage
        {
            get
            {
                return this.showSelectLanguage;
            }
            set
            {
                this.showSelectLanguage = value;
            }
        }

        /// <summary>
        /// Defaults to false, unlike the other tab flags, and is sent as
        /// Designer/Toolbar/ShowCodeTab.
        /// </summary>
        [Category("Toolbar")]
        [Description("Gets or sets a visibility of the Code Tab of the designer.")]
        [DefaultValue(false)]
        public bool ShowCodeTab
        {
            get
            {
                return this.showCodeTab;
            }
            set
            {
                this.showCodeTab = value;
            }
        }

        [Category("Toolbar")]
        [Description("Gets or sets a visibility of the Preview Report Tab of the designer.")]
        [DefaultValue(true)]
        public bool ShowPreviewReportTab
        {
            get
            {
                return this.showPreviewReportTab;
            }
            set
            {
                this.showPreviewReportTab = value;
            }
        }

        [Category("Toolbar")]
        [Description("Gets or sets a visibility of the Dictionary Tab of the designer.")]
        [DefaultValue(true)]
        public bool ShowDictionaryTab
        {
            get
            {
                return this.showDictionaryTab;
            }
            set
            {
                this.showDictionaryTab = value;
            }
        }

        [Category("Toolbar")]
        [Description("Gets or sets a visibility of the Events Tab of the designer.")]
        [DefaultValue(true)]
        public bool ShowEventsTab
        {
            get
            {
                return this.showEventsTab;
            }
            set
            {
                this.showEventsTab = value;
            }
        }

        [Category("Toolbar")]
        [Description("Gets or sets the report page zoom.")]
        [DefaultValue(0)]
        public int Zoom
        {
            get
            {
                return this.zoom;
            }
            // Values above 500 become 500, negatives and 5 through 9 become 10, and 0 to 4 and 10
            // to 500 are kept. So 700 gives 500, -3 gives 10, 7 gives 10 and 3 stays 3.
            set
            {
                if (value > 500) this.zoom = 500;
                else if (value < 0 || (value < 10 && value > 4)) this.zoom = 10;
                else this.zoom = value;
            }
        }

        /// <summary>
        /// Sent as ShowMainToolbar. The navigate and view mode panels become ShowNavigateToolbar
        /// and ShowViewModeToolbar.
        /// </summary>
        [Category("Preview")]
        [Description("Gets or sets a value which indicates that toolbar will be shown in the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewToolbar
        {
            get
            {
                return this.showPreviewToolbar;
            }
            set
            {
                this.showPreviewToolbar = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a value which indicates that navigate panel will be shown in the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewNavigatePanel
        {
            get
            {
                return this.showPreviewNavigatePanel;
            }
            set
            {
                this.showPreviewNavigatePanel = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a value which indicates that view mode panel will be shown in the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewViewModePanel
        {
            get
            {
                return this.showPreviewViewModePanel;
            }
            set
            {
                this.showPreviewViewModePanel = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Print button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewPrintButton
        {
            get
            {
                return this.showPreviewPrintButton;
            }
            set
            {
                this.showPreviewPrintButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Open button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewOpenButton
        {
            get
            {
                return this.showPreviewOpenButton;
            }
            set
            {
                this.showPreviewOpenButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Save button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewSaveButton
        {
            get
            {
                return this.showPreviewSaveButton;
            }
            set
            {
                this.showPreviewSaveButton = value;
            }
        }

        /// <summary>
        /// Defaults to false, unlike the other preview buttons, and is written as
        /// ShowSendEMailButton.
        /// </summary>
        [Category("Preview")]
        [Description("Gets or sets a visibility of the Send Email button in the toolbar of the preview.")]
        [DefaultValue(false)]
        public bool ShowPreviewSendEmailButton
        {
            get
            {
                return this.showPreviewSendEmailButton;
            }
            set
            {
                this.showPreviewSendEmailButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Bookmarks button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewBookmarksButton
        {
            get
            {
                return this.showPreviewBookmarksButton;
            }
            set
            {
                this.showPreviewBookmarksButton = value;
            }
        }

        /// <summary>
        /// This one flag drives both ShowParametersButton and ShowParametersPanel in
        /// Viewer/Toolbar.
        /// </summary>
        [Category("Preview")]
        [Description("Gets or sets a visibility of the Parameters button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewParametersButton
        {
            get
            {
                return this.showPreviewParametersButton;
            }
            set
            {
                this.showPreviewParametersButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Thumbnails button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewThumbnailsButton
        {
            get
            {
                return this.showPreviewThumbnailsButton;
            }
            set
            {
                this.showPreviewThumbnailsButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Find button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewFindButton
        {
            get
            {
                return this.showPreviewFindButton;
            }
            set
            {
                this.showPreviewFindButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Full Screen button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewFullScreenButton
        {
            get
            {
                return this.showPreviewFullScreenButton;
            }
            set
            {
                this.showPreviewFullScreenButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the First Page button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewFirstPageButton
        {
            get
            {
                return this.showPreviewFirstPageButton;
            }
            set
            {
                this.showPreviewFirstPageButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Prev Page button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewPreviousPageButton
        {
            get
            {
                return this.showPreviewPreviousPageButton;
            }
            set
            {
                this.showPreviewPreviousPageButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Go To Page button in the navigate panel of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewGoToPageButton
        {
            get
            {
                return this.showPreviewGoToPageButton;
            }
            set
            {
                this.showPreviewGoToPageButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Next Page button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewNextPageButton
        {
            get
            {
                return this.showPreviewNextPageButton;
            }
            set
            {
                this.showPreviewNextPageButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Last Page button in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewLastPageButton
        {
            get
            {
                return this.showPreviewLastPageButton;
            }
            set
            {
                this.showPreviewLastPageButton = value;
            }
        }

        /// <summary>
        /// The three view mode flags map to ShowPageViewModeSingleButton,
        /// ShowPageViewModeContinuousButton and ShowPageViewModeMultipleButton.
        /// </summary>
        [Category("Preview")]
        [Description("Gets or sets a visibility of the Single Page button in the view mode panel of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewSinglePageViewModeButton
        {
            get
            {
                return this.showPreviewSinglePageViewModeButton;
            }
            set
            {
                this.showPreviewSinglePageViewModeButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Continuous Page button in the view mode panel of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewContinuousPageViewModeButton
        {
            get
            {
                return this.showPreviewContinuousPageViewModeButton;
            }
            set
            {
                this.showPreviewContinuousPageViewModeButton = value;
            }
        }

        [Category("Preview")]
        [Description("Gets or sets a visibility of the Multiple Page button in the view mode panel of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewMultiplePageViewModeButton
        {
            get
            {
                return this.showPreviewMultiplePageViewModeButton;
            }
            set
            {
                this.showPreviewMultiplePageViewModeButton = value;
            }
        }

        /// <summary>
        /// Sent as ShowZoom in Viewer/Toolbar.
        /// </summary>
        [Category("Preview")]
        [Description("Gets or sets a visibility of Zoom buttons in the toolbar of the preview.")]
        [DefaultValue(true)]
        public bool ShowPreviewZoomButtons
        {
            get
            {
                return this.showPreviewZoomButtons;
            }
            set
            {
                this.showPreviewZoomButtons = value;
            }
        }

        [Browsable(false)]
        [Description("Gets or sets an instance of the StiCacheHelper class that will be used for report caching on the server side.")]
        public static StiCacheHelper CacheHelper
        {
            // Creates the helper on first read. The setter replaces it for every params bundle
            // built afterwards by GetRequestParams or CreateRequestParams, while bundles already
            // built keep the old one.
            get
            {
                if (cacheHelper == null) cacheHelper = new StiCacheHelper();
                return cacheHelper;
            }
            set
            {
                cacheHelper = value;
            }
        }

        [Category("Server")]
        [Description("Gets or sets time which indicates how many seconds the client side will wait for the response from the server side. The default value is 30 seconds.")]
        [DefaultValue(30)]
        public int RequestTimeout
        {
            get
            {
                return this.requestTimeout;
            }
            // Clamped to 1 through 21600 seconds, so 0 becomes 1 and 50000 becomes 21600.
            set
            {
                this.requestTimeout = Math.Max(1, Math.Min(21600, value));
            }
        }

        [Category("Server")]
        [Description("Gets or sets time which indicates how many minutes the result of the report rendering will be stored in the server cache or session. The default value is 10 minutes.")]
        [DefaultValue(10)]
        public int CacheTimeout
        {
            get
            {
                return this.cacheTimeout;
            }
            // No range check here. The value goes into Cache.Timeout and into the cachetimeout
            // embed parameter as given.
            set
            {
                this.cacheTimeout = value;
            }
        }

        /// <summary>
        /// Used by CreateRequestParams and sent to the client as the cachemode embed parameter by
        /// its enum name.
        /// </summary>
        [Category("Server")]
        [Description("Gets or sets the mode of the report caching.")]
        [DefaultValue(StiServerCacheMode.ObjectCache)]
        public StiServerCacheMode CacheMode
        {
            get
            {
                return this.cacheMode;
            }
            set
            {
                this.cacheMode = value;
            }
        }

        /// <summary>
        /// Sent to the client as cacheitempriority by enum name, and used for params built by
        /// CreateRequestParams.
        /// </summary>
        [Category("Server")]
        [Description("Specifies the relative priority of report, stored in the system cache.")]
        [DefaultValue(CacheItemPriority.Normal)]
        public CacheItemPriority CacheItemPriority
        {
            get
            {
                return this.cacheItemPriority;
            }
            set
            {
                this.cacheItemPriority = value;
            }
        }

        /// <summary>
        /// Sent as ClientRepeatCount, with RequestTimeout next to it as ClientRequestTimeout.
        /// </summary>
        [Category("Server")]
        [Description("Gets or sets the the number of repeats of requests of the server side to the client side, when getting errors of obtaining data.")]
        [DefaultValue(1)]
        public int RepeatCount
        {
            get
            {
                return repeatCount;
            }
            set
            {
                this.repeatCount = value;
            }
        }

        [Category("Server")]
        [Description("Gets or sets the value that enables or disables the logging of all requests/responses.")]
        [DefaultValue(false)]
        public bool EnableDataLogger
        {
            get
            {
                return enableDataLogger;
            }
            set
            {
                enableDataLogger = value;
            }
        }

        /// <summary>
        /// Read by RenderMainScript, RenderFlashScript and CreateRequestParams. In relative mode,
        /// URLs keep only the path, plus the query where required.
        /// </summary>
        [Category("Server")]
        [Description("Gets or sets a value which indicates that the designer will use relative or absolute URLs.")]
        [DefaultValue(true)]
        public bool UseRelativeUrls
        {
            get
            {
                return this.useRelativeUrls;
            }
            set
            {
                this.useRelativeUrls = value;
            }
        }

        /// <summary>
        /// Affects only resource URLs. The server URL given to the client always keeps the query
        /// string.
        /// </summary>
        [Category("Server")]
        [Description("Gets or sets a value which enables or disables the transfer of URL parameters when requesting the scripts and styles of the designer.")]
        [DefaultValue(true)]
        public bool PassQueryParametersForResources
        {
            get
            {
                return this.passQueryParametersForResources;
            }
            set
            {
                this.passQueryParametersForResources = value;
            }
        }

        [Browsable(false)]
        [Description("Gets or sets a report object which to edit in the designer.")]
        public StiReport Report
        {
            // Lazily loads the cached template for the current request's params. A null from the
            // cache stays in the field, so the next read tries the cache again.
            get
            {
                if (report == null)
                   report = DorlaRelDesignerFx.GetReportObject(this.RequestParams);

                return report;
            }
            // The value is saved to the cache at once. If the current params were not parsed from
            // a DesignerFx request, fresh params for this control's ID and ClientGuid are built
            // first, so the template is stored where this designer's later requests look for it.
            set
            {
                this.report = value;
                if (this.RequestParams.ComponentType != StiComponentType.DesignerFx)
                    this.requestParams = CreateRequestParams();

                this.RequestParams.Cache.Helper.SaveReportInternal(this.RequestParams, this.report);
            }
        }

        private static bool IsDesignMode
        {
            // A missing HTTP context is the only test. A design surface has none, and neither has
            // code running outside a request, which is also treated as design time.
            get
            {
                return HttpContext.Current == null;
            }
        }

        private StiRequestParams RequestParams
        {
            // Built from the current request on first use and then reused for this control's
            // lifetime, unless the Report setter swaps it.
            get
            {
                if (requestParams == null)
                   requestParams = DorlaRelDesignerFx.GetRequestParams();

                return requestParams;
            }
        }

        private string clientGuid = null;
        private string ClientGuid
        {
            // A new GUID is made on first read unless OnInit has already copied in the client's
            // guid. The value is sent to the client as clientguid and put into params built by
            // CreateRequestParams.
            get
            {
                if (clientGuid == null)
                    clientGuid = StiGuidUtils.NewGuid();

                return clientGuid;
            }
            set
            {
                clientGuid = value;
            }
        }

        /// <summary>
        /// Overridden only to hide the inherited property from the property grid and editor
        /// browsing. Behaviour is the base class's.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Hidden in the same way, since the constructor fixes it to Static and the embed script
        /// depends on the resulting id.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override System.Web.UI.ClientIDMode ClientIDMode
        {
            get
            {
                return base.ClientIDMode;
            }
            set
            {
                base.ClientIDMode = value;
            }
        }

        /// <summary>
        /// Either bare JavaScript or the same code wrapped in one tag. RenderUserScript keeps only
        /// the text between the first "&gt;" and the last "&lt;/".
        /// </summary>
        [Browsable(false)]
        public string UserScript { get; set; }

        #endregion

        #region Constructor
        public DorlaRelDesignerFx()
        {
            // The library's web setup runs before anything else on this control.
            DorlaRelHelper.InitWeb();
            // Static IDs keep the rendered id equal to ID. The embed script builds the movie id
            // "<ID>_swf" from it, and the wrapper panel uses "<ID>_FxDesignerMainPanel".
            this.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // A new control starts with an empty BackColor, so white is set here.
            if (this.BackColor.IsEmpty) this.BackColor = Color.White;
            // Both sizes start empty. RenderFlashWrapper treats empty width and height as "fill
            // the positioned ancestor" and switches to absolute positioning.
            this.Width = Unit.Empty;
            this.Height = Unit.Empty;
        }
        #endregion

        #region Config
        /// <summary>
        /// Maps the three friendly names to their underscore-prefixed HTML targets. The comparison
        /// is exact, so "blank" in lower case is passed through as is.
        /// </summary>
        private string GetLinksTarget(string value)
        {
            if (value == "Blank") return "_blank";
            if (value == "Self") return "_self";
            if (value == "Top") return "_top";
            return value;
        }

        /// <summary>
        /// Returns the inner XML of a LocalizationsList element, with one Value child per usable
        /// file, or empty when the folder cannot be found. RenderConfig omits the list on empty.
        /// </summary>
        private string GetLocalizationsList()
        {
            if (string.IsNullOrEmpty(LocalizationDirectory)) return string.Empty;

            var directoryPath = LocalizationDirectory;
            // Resolution order is the path as given (absolute, or relative to the process working
            // directory), then MapPath relative to the current request, then MapPath from the site
            // root. For "Localization" the last try is "/Localization".
            if (!Directory.Exists(directoryPath)) directoryPath = HttpContext.Current.Server.MapPath(LocalizationDirectory);
            if (!Directory.Exists(directoryPath)) directoryPath = HttpContext.Current.Server.MapPath("/" + LocalizationDirectory);

            // If none of the three attempts exists, the method falls through to the empty return
            // at the end.
            if (Directory.Exists(directoryPath))
            {
                var directoryInfo = new DirectoryInfo(directoryPath);
                var doc = new XmlDocument();
                var listElement = doc.CreateElement("LocalizationsList");
                doc.AppendChild(listElement);

                foreach (var file in directoryInfo.GetFiles())
                {
                    // Only names ending in lowercase ".xml" are read, and names ending in
                    // ".ext.xml" are skipped.
                    if (file.FullName.EndsWith(".xml") && !file.FullName.EndsWith(".ext.xml"))
                    {
                        try
                        {
                            string language, description, cultureName;
                            // A file that fails to parse is dropped by the empty catch below, and
                            // a file with an empty language is skipped, so one bad file never
                            // stops the list.
                            StiLocalization.GetParam(file.FullName, out language, out description, out cultureName, null);
                            if (!string.IsNullOrEmpty(language))
                            {
                                var valueElement = doc.CreateElement("Value");
                                listElement.AppendChild(valueElement);
                                // FileName is the full server path built from the resolved folder,
                                // not the configured name. Description and culture come straight
                                // from the file's parameters.
                                AddConfigElement(doc, valueElement, "FileName", Path.Combine(directoryPath, file.Name));
                                AddConfigElement(doc, valueElement, "Language", language);
                                AddConfigElement(doc, valueElement, "Description", description);
                                AddConfigElement(doc, valueElement, "CultureName", cultureName);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Only the children are returned. RenderConfig creates its own LocalizationsList
                // element and assigns this as its InnerXml.
                return listElement.InnerXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reports to the client which data adapter types are enabled on the server, as "True" or
        /// "False" text in a fixed list of elements.
        /// </summary>
        private string GetDataAdaptersList()
        {
            var adapters = string.Empty;
            foreach (var adapter in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
            {
                // Full type names of enabled services are joined with newlines into one string,
                // which hasAdapter searches.
                adapters = adapters + adapter.GetType() + "\n";
            }

            // A substring test, so a name also matches when it is part of a longer type name in
            // the list.
            Func<string, bool> hasAdapter = name => adapters.IndexOf(name) >= 0;

            // Format index 0 fills both the XML and the JSON elements from the data table adapter
            // check, and the business object element is always False. Booleans are formatted as
            // "True" or "False".
            return string.Format("<AdapterXmlData>{0}</AdapterXmlData><AdapterJsonData>{0}</AdapterJsonData><AdapterDB2>{1}</AdapterDB2><AdapterFirebird>{2}</AdapterFirebird><AdapterInformix>{3}</AdapterInformix><AdapterMSAccess>{4}</AdapterMSAccess><AdapterMySql>{5}</AdapterMySql><AdapterOdbc>{6}</AdapterOdbc><AdapterOleDb>{7}</AdapterOleDb><AdapterOracle>{8}</AdapterOracle><AdapterOracleODP>{9}</AdapterOracleODP><AdapterPostgreSQL>{10}</AdapterPostgreSQL><AdapterSql>{11}</AdapterSql><AdapterSqlCe>{12}</AdapterSqlCe><AdapterSQLite>{13}</AdapterSQLite><AdapterSybaseAds>{14}</AdapterSybaseAds><AdapterSybaseAse>{15}</AdapterSybaseAse><AdapterUniDirect>{16}</AdapterUniDirect><AdapterDataView>{17}</AdapterDataView><AdapterVistaDB>{18}</AdapterVistaDB><AdapterVirtual>{19}</AdapterVirtual><AdapterDBase>{20}</AdapterDBase><AdapterUser>{21}</AdapterUser><AdapterBusinessObject>{22}</AdapterBusinessObject><AdapterCrossTab>{23}</AdapterCrossTab><AdapterCsv>{24}</AdapterCsv><AdapterDotConnectUniversal>{25}</AdapterDotConnectUniversal><AdapterEffiProz>{26}</AdapterEffiProz>",
                hasAdapter("StiDataTableAdapterService"),
                hasAdapter("StiDB2AdapterService"),
                hasAdapter("StiFirebirdAdapterService"),
                hasAdapter("StiInformixAdapterService"),
                hasAdapter("StiMSAccessAdapterService"),
                hasAdapter("StiMySqlAdapterService"),
                hasAdapter("StiOdbcAdapterService"),
                hasAdapter("StiOleDbAdapterService"),
                hasAdapter("StiOracleAdapterService"),
                hasAdapter("StiOracleODPAdapterService"),
                hasAdapter("StiPostgreSQLAdapterService"),
                hasAdapter("StiSqlAdapterService"),
                hasAdapter("StiSqlCeAdapterService"),
                hasAdapter("StiSQLiteAdapterService"),
                hasAdapter("StiSybaseAdsAdapterService"),
                hasAdapter("StiSybaseAseAdapterService"),
                hasAdapter("StiUniDirectAdapterService"),
                hasAdapter("StiDataViewAdapterService"),
                hasAdapter("StiVistaDBAdapterService"),
                hasAdapter("StiVirtualAdapterService"),
                hasAdapter("StiDBaseAdapterService"),
                hasAdapter("StiUserAdapterService"),
                false,
                hasAdapter("StiCrossTabAdapterService"),
                hasAdapter("StiCsvAdapterService"),
                hasAdapter("StiDotConnectUniversalAdapterService"),
                hasAdapter("StiEffiProzAdapterService"));
        }

        /// <summary>
        /// Creates an empty child element under parent and returns it, so callers can nest further
        /// elements.
        /// </summary>
        private static XmlElement AddConfigSection(XmlDocument doc, XmlElement parent, string name)
        {
            var element = doc.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Uses InnerText, so markup characters in value are escaped rather than parsed. This
        /// differs from the raw InnerXml assignments used for the localization list and database
        /// sections.
        /// </summary>
        private static XmlElement AddConfigElement(XmlDocument doc, XmlElement parent, string name, string value)
        {
            var element = doc.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Builds the client config as one XML document with a StiSerializer root and sections in a
        /// fixed order, then packs it into a string for the config embed parameter. Booleans are
        /// written through ToString, so they arrive as "True" or "False".
        /// </summary>
        private string RenderConfig()
        {
            var doc = new XmlDocument();
            var declaration = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.AppendChild(declaration);

            var mainElement = doc.CreateElement("StiSerializer");
            // The root attributes are constants and do not depend on any property.
            mainElement.SetAttribute("type", "Net");
            mainElement.SetAttribute("version", "1.02");
            mainElement.SetAttribute("application", "StiOptions");
            doc.AppendChild(mainElement);

            // Connection settings: retry count, clamped timeout, logging, and the cancel button of
            // the data-loading window.
            var connection = AddConfigSection(doc, mainElement, "Connection");
            AddConfigElement(doc, connection, "ClientRepeatCount", RepeatCount.ToString());
            AddConfigElement(doc, connection, "ClientRequestTimeout", RequestTimeout.ToString());
            AddConfigElement(doc, connection, "EnableDataLogger", EnableDataLogger.ToString());
            AddConfigElement(doc, connection, "ShowCancelButton", ShowCancelButton.ToString());

            var appearance = AddConfigSection(doc, mainElement, "Appearance");
            AddConfigElement(doc, appearance, "ShowTooltips", ShowTooltips.ToString());
            AddConfigElement(doc, appearance, "ShowTooltipsHelp", ShowTooltipsHelp.ToString());
            AddConfigElement(doc, appearance, "ShowFormsHelp", ShowDialogsHelp.ToString());
            AddConfigElement(doc, appearance, "ShowFormsHints", ShowDialogsHints.ToString());
            // DateFormat goes through its getter, so "FromServer" is already expanded at this
            // point.
            AddConfigElement(doc, appearance, "DateFormat", DateFormat);

            var aboutDialog = AddConfigSection(doc, mainElement, "AboutDialog");
            AddConfigElement(doc, aboutDialog, "TextLine1", AboutDialogTextLine1);
            AddConfigElement(doc, aboutDialog, "TextLine2", AboutDialogTextLine2);
            AddConfigElement(doc, aboutDialog, "Url", AboutDialogUrl);
            AddConfigElement(doc, aboutDialog, "UrlText", AboutDialogUrlText);
            // FrameworkType is always ASP.NET, whatever the properties say.
            AddConfigElement(doc, aboutDialog, "FrameworkType", "ASP.NET");

            var localizations = AddConfigSection(doc, mainElement, "Localizations");
            // Goes through the Localization getter, so at run time an empty value is sent as
            // "Default".
            AddConfigElement(doc, localizations, "Localization", Localization);
            var localizationsList = GetLocalizationsList();
            if (!string.IsNullOrEmpty(localizationsList))
            {
                var listElement = AddConfigSection(doc, localizations, "LocalizationsList");
                // The list is raw XML from GetLocalizationsList and is assigned as InnerXml rather
                // than escaped.
                listElement.InnerXml = localizationsList;
            }

            var print = AddConfigSection(doc, mainElement, "Print");
            AddConfigElement(doc, print, "ShowPrintDialog", ShowPrintDialog.ToString());
            AddConfigElement(doc, print, "AutoPageOrientation", AutoPageOrientation.ToString());
            AddConfigElement(doc, print, "AutoPageScale", AutoPageScale.ToString());
            AddConfigElement(doc, print, "AllowDefaultPrint", AllowDefaultPrint.ToString());
            AddConfigElement(doc, print, "AllowPrintToPdf", AllowPrintToPdf.ToString());
            AddConfigElement(doc, print, "AllowPrintToHtml", AllowPrintToHtml.ToString());
            AddConfigElement(doc, print, "PrintAsBitmap", PrintAsBitmap.ToString());

            // The theme prefix is stripped here as well, so Office2007Blue is written as "Blue".
            AddConfigElement(doc, mainElement, "Theme", Theme.ToString().Replace("Office2007", string.Empty));
            AddConfigElement(doc, mainElement, "DesignerEventFunction", DesignerEventFunction);

            var designer = AddConfigSection(doc, mainElement, "Designer");
            AddConfigElement(doc, designer, "SaveMode", SaveReportMode.ToString());
            AddConfigElement(doc, designer, "SaveAsMode", SaveReportAsMode.ToString());
            // These three tell the client whether server handlers are attached. For example, with
            // no CreateReport subscriber, CreateReportOnServer is "False".
            AddConfigElement(doc, designer, "SaveAsOnServer", (SaveReportAs != null).ToString());
            AddConfigElement(doc, designer, "ExitOnServer", (Exit != null).ToString());
            AddConfigElement(doc, designer, "CreateReportOnServer", (CreateReport != null).ToString());
            AddConfigElement(doc, designer, "AutoSaveInterval", AutoSaveInterval.ToString());
            AddConfigElement(doc, designer, "RunWizardAfterLoad", RunWizardAfterLoad.ToString());
            AddConfigElement(doc, designer, "Title", BrowserTitle);
            AddConfigElement(doc, designer, "ExitUrl", ExitUrl);

            var designerAppearance = AddConfigSection(doc, designer, "Appearance");
            AddConfigElement(doc, designerAppearance, "GridSizeCentimetres", GridSizeInCentimetres.ToString());
            AddConfigElement(doc, designerAppearance, "GridSizeHundredthsOfInch", GridSizeInHundredthsOfInches.ToString());
            AddConfigElement(doc, designerAppearance, "GridSizeInch", GridSizeInInches.ToString());
            AddConfigElement(doc, designerAppearance, "GridSizeMillimeters", GridSizeInMillimeters.ToString());
            AddConfigElement(doc, designerAppearance, "ShowSaveFileDialog", ShowSaveDialog.ToString());
            AddConfigElement(doc, designerAppearance, "ShowMoreDetailsButton", ShowMoreDetailsButton.ToString());
            AddConfigElement(doc, designerAppearance, "SetReportModifiedWhenOpening", SetReportModifiedWhenOpening.ToString());

            var database = AddConfigSection(doc, designer, "Database");
            // The adapter list is a run of sibling elements set as raw XML under Database.
            database.InnerXml = GetDataAdaptersList();

            var dictionary = AddConfigSection(doc, designer, "Dictionary");
            AddConfigElement(doc, dictionary, "AllowModifyConnections", AllowModifyConnections.ToString());
            AddConfigElement(doc, dictionary, "AllowModifyDataSources", AllowModifyDataSources.ToString());
            AddConfigElement(doc, dictionary, "AllowModifyDictionary", AllowModifyDictionary.ToString());
            AddConfigElement(doc, dictionary, "AllowModifyRelations", AllowModifyRelations.ToString());
            AddConfigElement(doc, dictionary, "AllowModifyVariables", AllowModifyVariables.ToString());
            AddConfigElement(doc, dictionary, "ShowConnectionType", ShowConnectionType.ToString());
            AddConfigElement(doc, dictionary, "ShowActionsMenu", ShowActionsMenu.ToString());
            AddConfigElement(doc, dictionary, "ShowTestConnectionButton", ShowTestConnectionButton.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForBusinessObject", ShowOnlyAliasForBusinessObjects.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForDatabase", ShowOnlyAliasForConnections.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForDataSource", ShowOnlyAliasForDataSources.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForDataRelation", ShowOnlyAliasForDataRelations.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForDataColumn", ShowOnlyAliasForDataColumns.ToString());
            AddConfigElement(doc, dictionary, "ShowOnlyAliasForVariable", ShowOnlyAliasForVariables.ToString());

            var mainMenu = AddConfigSection(doc, designer, "MainMenu");
            AddConfigElement(doc, mainMenu, "ShowClose", ShowFileMenuClose.ToString());
            // Exit is shown only when the menu flag is on and there is somewhere to go, either an
            // Exit handler or an ExitUrl. With ShowFileMenuExit true, no handler and an empty
            // ExitUrl, the value is "False".
            AddConfigElement(doc, mainMenu, "ShowExitButton", (ShowFileMenuExit && (Exit != null || !string.IsNullOrEmpty(ExitUrl))).ToString());
            AddConfigElement(doc, mainMenu, "ShowNew", ShowFileMenuNew.ToString());
            AddConfigElement(doc, mainMenu, "ShowNewPage", ShowFileMenuNewPage.ToString());
            AddConfigElement(doc, mainMenu, "ShowNewReport", ShowFileMenuNewReport.ToString());
            AddConfigElement(doc, mainMenu, "ShowNewReportWithWizard", ShowFileMenuNewReportWithWizard.ToString());
            AddConfigElement(doc, mainMenu, "ShowOpenReport", ShowFileMenuOpen.ToString());
            AddConfigElement(doc, mainMenu, "ShowPreview", ShowFileMenuPreview.ToString());
            AddConfigElement(doc, mainMenu, "ShowPreviewAsPdf", ShowFileMenuPreviewAsPdf.ToString());
            AddConfigElement(doc, mainMenu, "ShowPreviewAsHtml", ShowFileMenuPreviewAsHtml.ToString());
            AddConfigElement(doc, mainMenu, "ShowPreviewAsXps", ShowFileMenuPreviewAsXps.ToString());
            AddConfigElement(doc, mainMenu, "ShowSaveAs", ShowFileMenuSaveAs.ToString());
            AddConfigElement(doc, mainMenu, "ShowSaveReport", ShowFileMenuSave.ToString());
            // The FileMenuCaption getter supplies "Default" for an empty caption at run time.
            AddConfigElement(doc, mainMenu, "Caption", FileMenuCaption);

            var designerToolbar = AddConfigSection(doc, designer, "Toolbar");
            AddConfigElement(doc, designerToolbar, "ShowSelectLanguage", ShowSelectLanguage.ToString());
            // The designer toolbar's About button is driven by the file-menu About flag.
            AddConfigElement(doc, designerToolbar, "ShowAboutButton", ShowFileMenuAbout.ToString());
            AddConfigElement(doc, designerToolbar, "ShowCodeTab", ShowCodeTab.ToString());
            AddConfigElement(doc, designerToolbar, "ShowPreviewReportTab", ShowPreviewReportTab.ToString());
            AddConfigElement(doc, designerToolbar, "ShowDictionaryTab", ShowDictionaryTab.ToString());
            AddConfigElement(doc, designerToolbar, "ShowEventsTab", ShowEventsTab.ToString());
            AddConfigElement(doc, designerToolbar, "Zoom", Zoom.ToString());

            var viewer = AddConfigSection(doc, mainElement, "Viewer");
            AddConfigElement(doc, viewer, "DefaultEmail", DefaultEmailAddress);

            var viewerAppearance = AddConfigSection(doc, viewer, "Appearance");
            AddConfigElement(doc, viewerAppearance, "AutoHideScrollbars", AutoHideScrollbars.ToString());
            var borderColor = CurrentPageBorderColor;
            // With the default Gold this writes "255, 255, 215, 0".
            AddConfigElement(doc, viewerAppearance, "CurrentPageBorderColor", string.Format("{0}, {1}, {2}, {3}", borderColor.A, borderColor.R, borderColor.G, borderColor.B));
            // Passed through GetLinksTarget, so "Blank" is written as "_blank".
            AddConfigElement(doc, viewerAppearance, "OpenLinksTarget", GetLinksTarget(OpenLinksWindow));
            AddConfigElement(doc, viewerAppearance, "VariablesPanelColumns", ParametersPanelColumnsCount.ToString());
            AddConfigElement(doc, viewerAppearance, "VariablesPanelEditorWidth", ParametersPanelEditorWidth.ToString());
            AddConfigElement(doc, viewerAppearance, "ShowEmailDialog", ShowEmailDialog.ToString());
            AddConfigElement(doc, viewerAppearance, "ShowEmailExportDialog", ShowEmailExportDialog.ToString());

            var viewerToolbar = AddConfigSection(doc, viewer, "Toolbar");
            AddConfigElement(doc, viewerToolbar, "ShowMainToolbar", ShowPreviewToolbar.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowNavigateToolbar", ShowPreviewNavigatePanel.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowViewModeToolbar", ShowPreviewViewModePanel.ToString());
            // The preview's own About, Design and Exit buttons are always written as False,
            // whatever the properties hold.
            AddConfigElement(doc, viewerToolbar, "ShowAboutButton", "False");
            AddConfigElement(doc, viewerToolbar, "ShowBookmarksButton", ShowPreviewBookmarksButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowFindButton", ShowPreviewFindButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowFirstPageButton", ShowPreviewFirstPageButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowFullScreenButton", ShowPreviewFullScreenButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowGoToPageButton", ShowPreviewGoToPageButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowLastPageButton", ShowPreviewLastPageButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowNextPageButton", ShowPreviewNextPageButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowOpenButton", ShowPreviewOpenButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowPageViewModeContinuousButton", ShowPreviewContinuousPageViewModeButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowPageViewModeMultipleButton", ShowPreviewMultiplePageViewModeButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowPageViewModeSingleButton", ShowPreviewSinglePageViewModeButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowParametersButton", ShowPreviewParametersButton.ToString());
            // ShowParametersPanel reuses the parameters button flag, so the two cannot differ.
            AddConfigElement(doc, viewerToolbar, "ShowParametersPanel", ShowPreviewParametersButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowPreviousPageButton", ShowPreviewPreviousPageButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowPrintButton", ShowPreviewPrintButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowSaveButton", ShowPreviewSaveButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowSendEMailButton", ShowPreviewSendEmailButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowThumbnailsButton", ShowPreviewThumbnailsButton.ToString());
            AddConfigElement(doc, viewerToolbar, "ShowDesignButton", "False");
            AddConfigElement(doc, viewerToolbar, "ShowExitButton", "False");
            AddConfigElement(doc, viewerToolbar, "ShowZoom", ShowPreviewZoomButtons.ToString());

            var exports = AddConfigSection(doc, viewer, "Exports");
            AddConfigElement(doc, exports, "ShowExportDialog", ShowExportDialog.ToString());
            AddConfigElement(doc, exports, "ShowExportToDocument", ShowExportToDocument.ToString());
            AddConfigElement(doc, exports, "ShowExportToPdf", ShowExportToPdf.ToString());
            AddConfigElement(doc, exports, "ShowExportToXps", ShowExportToXps.ToString());
            AddConfigElement(doc, exports, "ShowExportToPpt", ShowExportToPowerPoint.ToString());
            AddConfigElement(doc, exports, "ShowExportToHtml", ShowExportToHtml.ToString());
            AddConfigElement(doc, exports, "ShowExportToMht", ShowExportToMht.ToString());
            AddConfigElement(doc, exports, "ShowExportToText", ShowExportToText.ToString());
            AddConfigElement(doc, exports, "ShowExportToRtf", ShowExportToRtf.ToString());
            AddConfigElement(doc, exports, "ShowExportToWord2007", ShowExportToWord2007.ToString());
            AddConfigElement(doc, exports, "ShowExportToOpenDocumentWriter", ShowExportToOpenDocumentWriter.ToString());
            AddConfigElement(doc, exports, "ShowExportToExcel", ShowExportToExcel.ToString());
            AddConfigElement(doc, exports, "ShowExportToExcelXml", ShowExportToExcelXml.ToString());
            AddConfigElement(doc, exports, "ShowExportToExcel2007", ShowExportToExcel2007.ToString());
            AddConfigElement(doc, exports, "ShowExportToOpenDocumentCalc", ShowExportToOpenDocumentCalc.ToString());
            AddConfigElement(doc, exports, "ShowExportToCsv", ShowExportToCsv.ToString());
            AddConfigElement(doc, exports, "ShowExportToDbf", ShowExportToDbf.ToString());
            AddConfigElement(doc, exports, "ShowExportToXml", ShowExportToXml.ToString());
            AddConfigElement(doc, exports, "ShowExportToDif", ShowExportToDif.ToString());
            AddConfigElement(doc, exports, "ShowExportToSylk", ShowExportToSylk.ToString());
            AddConfigElement(doc, exports, "ShowExportToBmp", ShowExportToImageBmp.ToString());
            AddConfigElement(doc, exports, "ShowExportToGif", ShowExportToImageGif.ToString());
            AddConfigElement(doc, exports, "ShowExportToJpeg", ShowExportToImageJpeg.ToString());
            AddConfigElement(doc, exports, "ShowExportToPcx", ShowExportToImagePcx.ToString());
            AddConfigElement(doc, exports, "ShowExportToPng", ShowExportToImagePng.ToString());
            AddConfigElement(doc, exports, "ShowExportToTiff", ShowExportToImageTiff.ToString());
            AddConfigElement(doc, exports, "ShowExportToMetafile", ShowExportToImageMetafile.ToString());
            AddConfigElement(doc, exports, "ShowExportToSvg", ShowExportToImageSvg.ToString());
            AddConfigElement(doc, exports, "ShowExportToSvgz", ShowExportToImageSvgz.ToString());

            // The packed output is a string, which RenderFlashScript URL-encodes into the config
            // parameter.
            return StiGZipHelper.Pack(doc.OuterXml);
        }
        #endregion

        #region Request processing
        /// <summary>
        /// Intercepts only requests that carry an action and target the DesignerFx component. A
        /// normal page request, with no action, goes straight to base.OnInit. The first
        /// RequestParams read here is what parses the request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (RequestParams.Action != StiAction.None && RequestParams.ComponentType == StiComponentType.DesignerFx)
            {
                // Resource requests are served by any DesignerFx instance whatever its ID. All
                // other actions need an ID match, so each designer on a page answers only its own
                // calls.
                if (RequestParams.Id == this.ID || RequestParams.Action == StiAction.Resource)
                {
                    StiExportSettings settings = null;
                    DorlaRelActionResult result = null;
                    // The client's guid is copied before any handler runs, so a later
                    // CreateRequestParams or embed script in this request uses the same guid.
                    this.ClientGuid = RequestParams.ClientGuid;

                    switch (RequestParams.Action)
                    {
                        case StiAction.Resource:
                            // Static resources need no report and raise no event.
                            result = StiDesignerResourcesHelper.Get(RequestParams);
                            break;

                        case StiAction.GetReport:
                            InvokeGetReport();
                            // Report is non-null here, because InvokeGetReport always assigns it.
                            result = StiReportHelperFx.GetReportTemplateResult(RequestParams, this.Report, null);
                            break;

                        case StiAction.CreateReport:
                            InvokeCreateReport();
                            // If no CreateReport handler set a report, this returns whatever the
                            // Report getter yields for the current params.
                            result = StiReportHelperFx.GetReportTemplateResult(RequestParams, this.Report, null);
                            break;

                        case StiAction.SaveReport:
                            InvokeSaveReport();
                            // See InvokeSaveReport: the template plus the error string when it may
                            // go back, otherwise the error string alone.
                            if (this.SaveReportSendToClient)
                                result = StiReportHelperFx.GetReportTemplateResult(RequestParams, this.Report, this.SaveReportErrorString);
                            else
                                result = DorlaRelActionResult.StringResult(RequestParams, this.SaveReportErrorString);
                            break;

                        case StiAction.Variables:
                        case StiAction.Sorting:
                        case StiAction.DrillDown:
                        case StiAction.Collapsing:
                            // All four interaction kinds share the PreviewReport event and one
                            // interaction result helper.
                            InvokePreviewReport();
                            result = StiReportHelperFx.GetInteractionResult(RequestParams, this.Report);
                            break;

                        case StiAction.PrintReport:
                            settings = GetExportSettings(RequestParams);
                            InvokePrintReport(settings);
                            // Set after the event, so a PDF print always uses the dialog
                            // auto-print mode whatever a handler chose.
                            if (settings is StiPdfExportSettings)
                                ((StiPdfExportSettings)settings).AutoPrintMode = StiPdfAutoPrintMode.Dialog;

                            result = StiExportsHelper.ExportReportResult(RequestParams, this.Report, settings);
                            break;

                        case StiAction.ExportReport:
                            settings = GetExportSettings(RequestParams);
                            InvokeExportReport(settings);
                            result = StiExportsHelper.ExportReportResult(RequestParams, this.Report, settings);
                            // Only when there are subscribers is the result copied into a
                            // MemoryStream, offered to them, and rebuilt from that stream. Without
                            // subscribers, the first result is sent as is.
                            if (this.ExportReportResponse != null)
                            {
                                var stream = new MemoryStream(result.Data);
                                InvokeExportReportResponse(settings, stream, result.FileName, result.ContentType);
                                result = new DorlaRelActionResult(stream, result.ContentType, result.FileName, true);
                            }
                            break;

                        case StiAction.EmailReport:
                            {
                                // The braces scope the options variable to this case.
                                settings = GetExportSettings(RequestParams);
                                var options = GetEmailOptions(RequestParams);
                                InvokeEmailReport(settings, options);
                                result = StiExportsHelper.EmailReportResult(RequestParams, this.Report, settings, options);
                                break;
                            }

                        case StiAction.GetLocalization:
                            // Localization, connection tests, column retrieval, report code and
                            // component images are answered by helpers without raising any event.
                            result = StiLocalizationHelperFx.GetLocalizationResult(RequestParams);
                            break;

                        case StiAction.TestConnection:
                            result = StiDictionaryHelperFx.TestConnection(RequestParams);
                            break;

                        case StiAction.RetrieveColumns:
                            result = StiDictionaryHelperFx.RetrieveColumns(RequestParams);
                            break;

                        case StiAction.GetReportCode:
                            result = StiReportHelperFx.GetReportCodeResult(RequestParams);
                            break;

                        case StiAction.GetComponentImage:
                            result = StiReportHelperFx.GetComponentImageResult(RequestParams);
                            break;

                        case StiAction.Exit:
                            // Exit builds no result, so nothing is written to the response for it.
                            InvokeExit();
                            break;
                    }

                    if (result != null)
                    {
                        // Only resource responses may be cached by the browser. Every other answer
                        // is written with caching disabled.
                        var enableBrowserCache = RequestParams.Action == StiAction.Resource;
                        StiReportResponse.ResponseBuffer(result.Data, result.ContentType, enableBrowserCache, result.FileName, true);
                    }
                }
            }

            // Runs for requests that were not handled above as well, so the control's normal
            // initialization still takes place.
            base.OnInit(e);
        }

        /// <summary>
        /// Returns null when there is no HTTP context.
        /// </summary>
        private static string GetRequestUrl(bool useRelativeUrls, bool passQueryParameters)
        {
            if (HttpContext.Current == null) return null;

            // The absolute URI is used as is when relative URLs are off, and then it always keeps
            // the query string.
            var url = HttpContext.Current.Request.Url.AbsoluteUri;
            if (useRelativeUrls)
            {
                // Relative mode uses the path, with the query only when passQueryParameters is
                // set, run through ApplyAppPathModifier. For a request to /app/Design.aspx?id=5
                // this yields "/app/Design.aspx?id=5" or "/app/Design.aspx".
                url = HttpContext.Current.Response.ApplyAppPathModifier(passQueryParameters
                    ? HttpContext.Current.Request.Url.PathAndQuery
                    : HttpContext.Current.Request.Url.AbsolutePath);
            }

            return url;
        }

        /// <summary>
        /// The result is a format string with {0} where the resource name goes. Callers fill in
        /// "scripts", "DesignerFx_Web.swf" or "Install.swf".
        /// </summary>
        private static string GetResourceUrl(bool useRelativeUrls, bool passQueryParameters)
        {
            var url = GetRequestUrl(useRelativeUrls, passQueryParameters);
            // Joins with "&" when the URL already has a query, meaning a "?" after position 0, and
            // otherwise starts one with "?".
            url += url.IndexOf("?") > 0 ? "&" : "?";
            // The assembly version is part of every resource URL, so the URL changes whenever the
            // assembly version changes.
            url += "dorlarel_component=DesignerFx&dorlarel_action=Resource&dorlarel_data={0}&dorlarel_version=" + StiVersionHelper.AssemblyVersion;

            return url;
        }

        /// <summary>
        /// Builds params as if this control had received a GetReport request, with its own ID,
        /// cache settings and client guid. Used by the Report setter and by design-time rendering.
        /// </summary>
        private StiRequestParams CreateRequestParams()
        {
            var parameters = new StiRequestParams();
            parameters.Action = StiAction.GetReport;
            parameters.ComponentType = StiComponentType.DesignerFx;
            parameters.Id = this.ID;
            // CacheTimeout is in minutes.
            parameters.Cache.Timeout = this.CacheTimeout;
            parameters.Cache.Mode = this.CacheMode;
            parameters.Cache.Priority = this.CacheItemPriority;
            parameters.ClientGuid = this.ClientGuid;
            // Reads the static helper at call time, so these params follow the most recent
            // CacheHelper assignment.
            parameters.Cache.Helper = CacheHelper;
            parameters.Server.UseRelativeUrls = this.UseRelativeUrls;
            parameters.Server.UseCompression = true;
            parameters.Server.PassQueryParametersForResources = this.PassQueryParametersForResources;

            return parameters;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the resource URL with "scripts" and returns a script tag whose source is that URL.
        /// </summary>
        StiJavaScript RenderMainScript()
        {
            var url = GetResourceUrl(this.UseRelativeUrls, this.PassQueryParametersForResources);

            var script = new StiJavaScript();
            script.ScriptUrl = string.Format(url, "scripts");

            return script;
        }

        /// <summary>
        /// Returns null when UserScript is empty. RenderContents checks for that null, and
        /// RenderControlToHtml turns it into an empty string.
        /// </summary>
        StiJavaScript RenderUserScript()
        {
            if (!string.IsNullOrEmpty(this.UserScript))
            {
                var script = new StiJavaScript();
                // After trimming, a leading "<" means the code is wrapped in markup. For
                // "<script>alert(1)</script>" the text becomes "alert(1)".
                if (!this.UserScript.Trim().StartsWith("<"))
                {
                    script.Text = this.UserScript;
                }
                else
                {
                    // The offsets come from the untrimmed string. That still works with leading
                    // spaces, because the first ">" is found either way.
                    script.Text = this.UserScript.Substring(this.UserScript.IndexOf(">") + 1, this.UserScript.LastIndexOf("</") - this.UserScript.IndexOf(">") - 1);
                }
                return script;
            }
            return null;
        }

        /// <summary>
        /// Builds the swfobject embed call, with the key text, the packed config, the server URL
        /// and the cache and identity parameters the movie receives.
        /// </summary>
        private StiJavaScript RenderFlashScript()
        {
            // Starts as the trimmed product version. It may get a trailing space from the check
            // below before being Base64 encoded as the version parameter.
            var key = StiVersionHelper.ProductVersion.Trim();
            var licenseKey = StiLicenseKeyValidator.GetLicenseKey();

            // This local flag is the negation of the validator's result, so it is true when
            // IsValid returns false.
            var isValid = !StiLicenseKeyValidator.IsValid(StiProductIdent.DesignerFx, licenseKey);
            // Compares the license type's assembly-qualified name with a fixed public key token.
            // Without a match, the flag is forced true.
            var isSigned = typeof(StiLicense).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a");
            if (!isSigned) isValid = true;

            // Only while the flag is still false is the key's signature checked against the
            // embedded RSA public key with SHA-1. The flag becomes the negation of VerifyData, and
            // any exception sets it true.
            if (!isValid)
            {
                try
                {
                    using (RSACryptoServiceProvider rsaHelper = new RSACryptoServiceProvider(512))
                    {
                        using (SHA1CryptoServiceProvider shaHelper = new SHA1CryptoServiceProvider())
                        {
                            rsaHelper.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                            isValid = !rsaHelper.VerifyData(licenseKey.GetCheckBytes(), shaHelper, licenseKey.GetSignatureBytes());
                        }
                    }
                }
                catch (Exception)
                {
                    isValid = true;
                }
            }
            // The space is appended only when the flag ends false.
            if (!isValid) key += " ";

            var dllsUrl = GetResourceUrl(this.UseRelativeUrls, this.PassQueryParametersForResources);
            var configText = RenderConfig();

            // Always uses the query-preserving URL, whatever PassQueryParametersForResources says,
            // so server calls go back to the same page with its query. Base64 keeps the value to a
            // small character set.
            var serverUrl = Convert.ToBase64String(Encoding.UTF8.GetBytes(GetRequestUrl(this.UseRelativeUrls, true)));
            var keyBytes = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));

            var script = new StiJavaScript();
            // Doubled braces produce literal JavaScript object braces. Index 6 is reused for the
            // id and for the movie element's id and name. The target div 'flashContent' must match
            // the placeholder in RenderFlashWrapper, and the Base64 and packed values are
            // URL-encoded because they can contain characters such as + and =.
            script.Text = string.Format("swfobject.embedSWF('{0}','flashContent','100%','100%','11.1.0','{1}',{{config:'{2}',url:'{3}',version:'{4}',theme:'{5}',id:'{6}',cachetimeout:'{7}',cachemode:'{8}',cacheitempriority:'{9}',clientguid:'{10}'}},{{quality:'high',bgcolor:'{11}',allowscriptaccess:'always',allowfullscreen:true,wmode:'{12}'}},{{id:'{6}_swf',name:'{6}_swf',align:'middle'}});",
                HttpUtility.JavaScriptStringEncode(string.Format(dllsUrl, "DesignerFx_Web.swf")),
                HttpUtility.JavaScriptStringEncode(string.Format(dllsUrl, "Install.swf")),
                HttpUtility.UrlEncode(configText),             //config
                HttpUtility.UrlEncode(serverUrl),              //url
                HttpUtility.UrlEncode(keyBytes),               //version
                this.Theme.ToString().Replace("Office2007", string.Empty), //theme
                this.ID,                                       //id
                this.CacheTimeout,                             //cachetimeout
                this.CacheMode,                                //cachemode
                this.CacheItemPriority,                        //cacheitempriority
                this.ClientGuid,                               //clientguid
                StiReportHelper.GetHtmlColor(System.Drawing.Color.White),   //bgcolor
                this.FlashWMode.ToString().ToLower());         //wmode

            return script;
        }

        private Panel RenderFlashWrapper()
        {
            var stiHtmlText = new LiteralControl();
            // Fallback content that stays visible if the embed call does not replace the div. The
            // div id must stay the one named in the embed call.
            stiHtmlText.Text = 
            "<div id='flashContent'>" +
            "<p>To view this page ensure that Adobe Flash Player 11.1 or greater is installed.</p>" +
            "<a href=\"http://www.adobe.com/go/getflashplayer\"><img src='data:image/gif;base64,R0lGODlhngAnALMAAAcHB////35+fkNDQ84gJ9vV1aCgoMw+Q8MnLYiIiLy7u2ZmZtx6feWcniIiIgAAACH5BAkAAA8ALAAAAACeACcAAAT+kMhJq7046827/2AojldgnmiqrmzrvnAsxyQ533iu73Qt8sCg0CUoGo0t32/IbPKO0KQS5KxaY9CjdDo5HDLXsBiVRbK4h0bB1AC3EnDFzSA3FeAJwxplgO8DfXkneAl/YWVFWzUMKW0YLAYDCQoJCyyFKgMDJwoOcAsAAieaCQKhJgMLCZomAHiGV4iiZzUHsAGOJSqRLIYDsAYCDnsKmycOBgEDsyYOcgN1AK1jKbKKIre4bikOLJqeygADyaMFAgkmxXwLBdIolcpyq9PUJ9a0I3UquRa7lgGUMP2aVsDYiQLdEKYzCBAaw4bhACBrpelhLETXPjBq5EWDCjj+6RI4M+AJjjQD/wZB67RG3YlILl9ughagoBwACnLWu7fCRgoGHT4yCyCtUk4Fa0CicFBxGcRRyQAYUhXPBEh3VmRp1RJgxMYTQIOmaPen6EOaBw22e1rQ2Ko686oivCmm1FaMJkaM/bDCgDhSqCqaEEYuwDkU4xQAWCyJj4PFKQcsdtVqMjond+5m+SPiwE8vXza0uJWtHjVzmo0YEtGgFwLRpmPvUJBaQOG8IDy3eO1Rtm8cwe7exv2h9W7Yv5PHCC5rOHEPpU3w3qa8eout+Drodo3cunehWS73/AALNGgOu/DIW4HpIJxkBW7rQRGw/fwUdAbxia8e4CsdmR3+0d542v20BGKqTEKUCp2I59c5m8RUlUql4DQhYgaNY8dMCcojiSnOxYCaai6Ql0JoVKSAFj0oqNINKrdJuGIASvEyIyDCEPOihjPWaJEMtBWhT3YaGHcCP3ypOCRWxyizhwApPYXKkEqpc+Mvh8HoUo+XocRDHyGmsMEBDNyCYooYarIGk4BY4uVglAH0lyYWDoJOQcnMqJBCdjjgTGBq0vjhQDxEh4IGpZ2J5iiTRKPiJH6h0FZDRxVDpWVTvrPSMCcsEFmjVkmiYT0ZbNdIDZksKemcEyGWE0NcKrlUU8wodSGNl3FKTakrIBlCqigwWYpMgKxBloxUipfphgdhYWVrrID8WAWvkoaFqqwnTOYKodMksNhEyL6jbETiZAmjVeJJxhiujO6KwXYFWOvDd/QGocF5XBBQ77465OsBvwDP4K9YARec0cD9GKywCgh3t/DCDff28MMRV2zxxQhHAAA7' alt='Get Adobe Flash Player' border='0'/></a>" +
            "</div>";

            var panel = new Panel();
            // Suffixing the control ID keeps this wrapper's id apart from the control's own
            // element, which uses ID itself.
            panel.ID = this.ID + "_FxDesignerMainPanel";
            panel.Style.Add("display", "inline-block");
            // Empty width and height (the constructor default) make the panel cover its positioned
            // ancestor absolutely, with a high z-index. An explicit size is copied instead, as
            // happens in Design(), which sets 100%.
            if (this.Width == Unit.Empty && this.Height == Unit.Empty)
            {
                panel.Height = Unit.Empty;
                panel.Style.Add("position", "absolute");
                panel.Style.Add("top", "0px");
                panel.Style.Add("right", "0px");
                panel.Style.Add("bottom", "0px");
                panel.Style.Add("left", "0px");
                panel.Style.Add("z-index", "10000");
            }
            else
            {
                panel.Width = this.Width;
                panel.Height = this.Height;
            }
            panel.Controls.Add(stiHtmlText);

            return panel;
        }

        /// <summary>
        /// Renders HTML based control content into the specified HtmlTextWriter object.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (IsDesignMode)
            {
                // Params are built here only so that GetImageUrl can form image URLs. They are not
                // stored on the control.
                var requestParams = this.CreateRequestParams();

                var panel = new Panel();
                // Empty sizes become 100% in this preview only. The control's own properties are
                // left unchanged.
                panel.Width = this.Width == Unit.Empty ? Unit.Percentage(100) : this.Width;
                panel.Height = this.Height == Unit.Empty ? Unit.Percentage(100) : this.Height;
                panel.Style.Add("overflow", "hidden");

                var table = new Table();
                table.CellPadding = 0;
                table.CellSpacing = 0;
                table.Width = Unit.Percentage(100);
                table.Height = Unit.Percentage(100);
                table.BorderColor = this.BorderColor.IsEmpty ? Color.DarkGray : this.BorderColor;
                // The border defaults to DarkGray, 2 px and Solid, unless these are set on the
                // control.
                table.BorderWidth = this.BorderWidth.IsEmpty ? (Unit)2 : this.BorderWidth;
                table.BorderStyle = this.BorderStyle == System.Web.UI.WebControls.BorderStyle.NotSet ? System.Web.UI.WebControls.BorderStyle.Solid : this.BorderStyle;
                panel.Controls.Add(table);

                var row1 = new TableRow();
                row1.VerticalAlign = VerticalAlign.Top;
                table.Rows.Add(row1);

                var row1Cell1 = new TableCell();
                // The left and right strips have fixed widths of 845 and 153 px, the middle strip
                // fills the rest, and all three are 119 px high.
                row1Cell1.Style.Add("width", "845px");
                row1Cell1.Style.Add("height", "119px");
                row1Cell1.Style.Add("background", string.Format("url('{0}')", DorlaRelDesigner.GetImageUrl(requestParams, "DesignToolbarLeftHalf.png")));
                row1.Cells.Add(row1Cell1);

                var row1Cell2 = new TableCell();
                row1Cell2.Style.Add("height", "119px");
                row1Cell2.Style.Add("background", string.Format("url('{0}')", DorlaRelDesigner.GetImageUrl(requestParams, "DesignToolbarMiddleHalf.png")));
                row1.Cells.Add(row1Cell2);

                var row1Cell3 = new TableCell();
                row1Cell3.Style.Add("width", "153px");
                row1Cell3.Style.Add("height", "119px");
                row1.Cells.Add(row1Cell3);

                var row1Cell3Panel = new Panel();
                row1Cell3Panel.Style.Add("width", "153px");
                row1Cell3Panel.Style.Add("height", "119px");
                row1Cell3Panel.Style.Add("background", string.Format("url('{0}')", DorlaRelDesigner.GetImageUrl(requestParams, "DesignToolbarRightHalf.png")));
                row1Cell3.Controls.Add(row1Cell3Panel);

                var row2 = new TableRow();
                table.Rows.Add(row2);

                var row2Cell1 = new TableCell();
                row2Cell1.ColumnSpan = 3;
                row2Cell1.Height = Unit.Percentage(100);
                row2Cell1.Font.Name = "Arial";
                row2Cell1.Text = "<strong>Flash Web Designer</strong><br />" + this.ID;
                row2Cell1.HorizontalAlign = HorizontalAlign.Center;
                row2.Cells.Add(row2Cell1);

                panel.RenderControl(writer);
            }

            else
            {
                // Children render in the order they are added: main script, optional user script,
                // embed call, then the placeholder div.
                var mainScript = RenderMainScript();
                this.Controls.Add(mainScript);

                var userScript = RenderUserScript();
                if (userScript != null)
                    this.Controls.Add(userScript);

                var flashScript = RenderFlashScript();
                this.Controls.Add(flashScript);

                var flashWrapper = RenderFlashWrapper();
                this.Controls.Add(flashWrapper);
            }

            // On the run-time path this renders the children just added. On the design-time path
            // it renders whatever children already exist.
            base.RenderContents(writer);
        }

        private string RenderControlToHtml(Control control)
        {
            // Returning empty for null is how Design() copes with a missing user script.
            if (control == null) return string.Empty;

            var sb = new StringBuilder();
            var stringWriter = new StringWriter(sb);

            var htmlWriter = new HtmlTextWriter(stringWriter);
            control.RenderControl(htmlWriter);

            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes a complete HTML page for the designer instead of rendering inside a page. A
        /// non-null report is assigned through Report, so it is saved to the cache before the page
        /// goes out.
        /// </summary>
        public void Design(StiReport report)
        {
            if (report != null)
                this.Report = report;

            // A 100% size makes RenderFlashWrapper take its explicit-size branch, and the page CSS
            // gives body full height.
            this.Width = Unit.Percentage(100);
            this.Height = Unit.Percentage(100);

            var mainScript = RenderMainScript();
            var userScript = RenderUserScript();
            var flashScript = RenderFlashScript();
            var flashWrapper = RenderFlashWrapper();

            // Doubled braces in the style block are literal CSS braces. The four rendered pieces
            // keep the same order as in RenderContents.
            var content = string.Format(@"<!doctype html><head><title>{0}</title><style>html,body{{margin:0;padding:0;overflow:hidden;background-color:#e8e8e8;width:100%;height:100%}}</style></head><body>{1}{2}{3}{4}</body></html>",
                string.IsNullOrEmpty(this.BrowserTitle) ? "Report Designer" : this.BrowserTitle,
                this.RenderControlToHtml(mainScript), 
                this.RenderControlToHtml(userScript), 
                this.RenderControlToHtml(flashScript), 
                this.RenderControlToHtml(flashWrapper));
            // The page is written as text/html with browser caching disabled.
            StiReportResponse.ResponseString(content, "text/html", false, null, true);
        }

        /// <summary>
        /// Passes null, so whatever report is already cached for this client is used.
        /// </summary>
        public void Design()
        {
            this.Design(null);
        }

        #endregion

        #region Obsolete classes
        [Obsolete("This class is obsolete. It is no longer used and will be removed in next versions.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiPreInitEventArgs : EventArgs
        {
            /// <summary>
            /// Holds the viewer given to the constructor, and only a getter exposes it.
            /// </summary>
            private DorlaRelViewerFx viewer;
            public DorlaRelViewerFx Viewer
            {
                get
                {
                    return this.viewer;
                }
            }
            public StiPreInitEventArgs(DorlaRelViewerFx viewer)
            {
                this.viewer = viewer;
            }
        }

        [Obsolete("This class is obsolete. Please use StiReportDataEventArgs instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiGetReportEventArgs : StiReportDataEventArgs
        {
            /// <summary>
            /// Adds nothing to the base args and passes both values straight through.
            /// </summary>
            public StiGetReportEventArgs(StiRequestParams requestParams, StiReport report) : base(requestParams, report) { }
        }

        [Obsolete("This class is obsolete. Please use StiReportDataEventArgs instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiPreviewDataSetEventArgs : StiReportDataEventArgs
        {
            /// <summary>
            /// Adds a settable DataSet alongside the base report data.
            /// </summary>
            private DataSet previewDataSet;
            public DataSet PreviewDataSet
            {
                get
                {
                    return previewDataSet;
                }
                set
                {
                    this.previewDataSet = value;
                }
            }

            public StiPreviewDataSetEventArgs(StiRequestParams requestParams, StiReport report) : base(requestParams, report) { }
        }

        [Obsolete("This class is obsolete. Please use StiReportDataEventArgs instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiPreviewReportEventArgs : StiReportDataEventArgs
        {
            /// <summary>
            /// Same shape as StiPreviewDataSetEventArgs: a settable DataSet alongside the report
            /// data.
            /// </summary>
            private DataSet previewDataSet;
            public DataSet PreviewDataSet
            {
                get
                {
                    return this.previewDataSet;
                }
                set
                {
                    this.previewDataSet = value;
                }
            }

            public StiPreviewReportEventArgs(StiRequestParams requestParams, StiReport report) : base(requestParams, report) { }
        }

        [Obsolete("This class is obsolete. Please use StiReportDataEventArgs instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiExitEventArgs : StiReportDataEventArgs
        {
            public StiExitEventArgs(StiRequestParams requestParams, StiReport report) : base(requestParams, report) { }
        }

        [Obsolete("This class is obsolete. Please use StiReportDataEventArgs instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class StiProcessReportBeforeRenderEventArgs : StiReportDataEventArgs
        {
            public StiProcessReportBeforeRenderEventArgs(StiRequestParams requestParams, StiReport report) : base(requestParams, report) { }
        }

        /// <summary>
        /// The delegate signatures match the obsolete argument types declared above.
        /// </summary>
        [Obsolete("This delegate is obsolete. It is no longer used and will be removed in next versions.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiPreInitEventHandler(object sender, StiPreInitEventArgs e);

        [Obsolete("This delegate is obsolete. Please use StiReportDataEventHandler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiGetReportEventHandler(object sender, StiGetReportEventArgs e);

        [Obsolete("This delegate is obsolete. Please use StiReportDataEventHandler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiPreviewDataSetEventHandler(object sender, StiPreviewDataSetEventArgs e);

        [Obsolete("This delegate is obsolete. Please use StiReportDataEventHandler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiPreviewReportEventHandler(object sender, StiPreviewReportEventArgs e);

        [Obsolete("This delegate is obsolete. Please use StiReportDataEventHandler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiExitEventHandler(object sender, StiExitEventArgs e);

        [Obsolete("This delegate is obsolete. Please use StiReportDataEventHandler instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public delegate void StiProcessReportBeforeRenderEventHandler(object sender, StiProcessReportBeforeRenderEventArgs e);
        #endregion
    }
}
