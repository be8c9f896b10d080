using System.Drawing;
using Microsoft.Extensions.Caching.Memory;
using Stimulsoft.System.Web.UI.WebControls;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The options of the ASP.NET Core Flash viewer (StiNetCoreViewerFx): the controller actions that its client calls, how the
    /// server keeps the report, and the appearance, toolbar, print, export and e-mail settings that the client is
    /// given in its configuration.
    /// </summary>
    public class StiNetCoreViewerFxOptions
    {
        #region Options
        public class ActionOptions
        {
            public string DesignReport { get; set; } = null;

            public string EmailReport { get; set; } = null;

            public string Exit { get; set; } = null;

            public string ExportReport { get; set; } = null;

            public string GetLocalization { get; set; } = null;

            public string GetReport { get; set; } = "GetReport";

            public string ViewerEvent { get; set; } = "ViewerEvent";
        }

        public class ServerOptions
        {
            public CacheItemPriority CacheItemPriority { get; set; } = CacheItemPriority.Normal;

            public StiServerCacheMode CacheMode { get; set; } = StiServerCacheMode.ObjectCache;

            public int CacheTimeout { get; set; } = 20;

            public string Controller { get; set; } = null;

            public bool EnableDataLogger { get; set; } = false;

            public bool PassQueryParametersForResources { get; set; } = true;

            public int RepeatCount { get; set; } = 1;

            public int RequestTimeout { get; set; } = 30;

            public string RouteTemplate { get; set; } = null;

            public bool UseRelativeUrls { get; set; } = true;
        }

        public class AppearanceOptions
        {
            public string AboutDialogTextLine1 { get; set; } = string.Empty;

            public string AboutDialogTextLine2 { get; set; } = string.Empty;

            public string AboutDialogUrl { get; set; } = string.Empty;

            public string AboutDialogUrlText { get; set; } = string.Empty;

            public bool AutoHideScrollbars { get; set; } = false;

            public Color BackgroundColor { get; set; } = Color.White;

            public string BrowserTitle { get; set; } = string.Empty;

            public Color CurrentPageBorderColor { get; set; } = Color.Gold;

            public StiFlashWMode FlashWMode { get; set; } = StiFlashWMode.Window;

            public string OpenExportedReportWindow { get; set; } = "_blank";

            public string OpenLinksWindow { get; set; } = "_blank";

            public int ParametersPanelColumnsCount { get; set; } = 2;

            public string ParametersPanelDateFormat { get; set; } = string.Empty;

            public int ParametersPanelEditorWidth { get; set; } = 200;

            public bool ShowCancelButton { get; set; } = true;

            public bool ShowFormsHelp { get; set; } = true;

            public bool ShowFormsHints { get; set; } = true;

            public bool ShowTooltips { get; set; } = true;

            public bool ShowTooltipsHelp { get; set; } = true;
        }

        public class ToolbarOptions
        {
            public bool ShowAboutButton { get; set; } = true;

            public bool ShowBookmarksButton { get; set; } = true;

            public bool ShowContinuousPageViewModeButton { get; set; } = true;

            public bool ShowDesignButton { get; set; } = false;

            public bool ShowExitButton { get; set; } = false;

            public bool ShowFindButton { get; set; } = true;

            public bool ShowFirstPageButton { get; set; } = true;

            public bool ShowFullScreenButton { get; set; } = false;

            public bool ShowGoToPageButton { get; set; } = true;

            public bool ShowLastPageButton { get; set; } = true;

            public bool ShowMultiplePageViewModeButton { get; set; } = true;

            public bool ShowNavigatePanel { get; set; } = true;

            public bool ShowNextPageButton { get; set; } = true;

            public bool ShowOpenButton { get; set; } = false;

            public bool ShowParametersButton { get; set; } = true;

            public bool ShowPreviousPageButton { get; set; } = true;

            public bool ShowPrintButton { get; set; } = true;

            public bool ShowSaveButton { get; set; } = true;

            public bool ShowSendEmailButton { get; set; } = true;

            public bool ShowSinglePageViewModeButton { get; set; } = true;

            public bool ShowThumbnailsButton { get; set; } = true;

            public bool ShowViewModePanel { get; set; } = true;

            public bool ShowZoomButtons { get; set; } = true;

            public bool Visible { get; set; } = true;

            public int Zoom { get; set; } = 100;
        }

        public class PrintOptions
        {
            public bool AllowDefaultPrint { get; set; } = true;

            public bool AllowPrintToHtml { get; set; } = true;

            public bool AllowPrintToPdf { get; set; } = true;

            public bool AutoPageOrientation { get; set; } = true;

            public bool AutoPageScale { get; set; } = true;

            public bool PrintAsBitmap { get; set; } = false;

            public bool ShowPrintDialog { get; set; } = true;
        }

        public class ExportOptions
        {
            public bool ShowExportDialog { get; set; } = true;

            public bool ShowExportToCsv { get; set; } = true;

            public bool ShowExportToDbf { get; set; } = true;

            public bool ShowExportToDif { get; set; } = true;

            public bool ShowExportToDocument { get; set; } = true;

            public bool ShowExportToExcel { get; set; } = true;

            public bool ShowExportToExcel2007 { get; set; } = true;

            public bool ShowExportToExcelXml { get; set; } = true;

            public bool ShowExportToHtml { get; set; } = true;

            public bool ShowExportToHtml5 { get; set; } = true;

            public bool ShowExportToImageBmp { get; set; } = true;

            public bool ShowExportToImageGif { get; set; } = true;

            public bool ShowExportToImageJpeg { get; set; } = true;

            public bool ShowExportToImageMetafile { get; set; } = true;

            public bool ShowExportToImagePcx { get; set; } = true;

            public bool ShowExportToImagePng { get; set; } = true;

            public bool ShowExportToImageSvg { get; set; } = true;

            public bool ShowExportToImageSvgz { get; set; } = true;

            public bool ShowExportToImageTiff { get; set; } = true;

            public bool ShowExportToMht { get; set; } = true;

            public bool ShowExportToOpenDocumentCalc { get; set; } = true;

            public bool ShowExportToOpenDocumentWriter { get; set; } = true;

            public bool ShowExportToPdf { get; set; } = true;

            public bool ShowExportToPowerPoint { get; set; } = true;

            public bool ShowExportToRtf { get; set; } = true;

            public bool ShowExportToSylk { get; set; } = true;

            public bool ShowExportToText { get; set; } = true;


            public bool ShowExportToWord2007 { get; set; } = true;

            public bool ShowExportToXml { get; set; } = true;

            public bool ShowExportToXps { get; set; } = true;
        }

        public class EmailOptions
        {
            public string DefaultEmailAddress { get; set; } = string.Empty;

            public bool ShowEmailDialog { get; set; } = true;

            public bool ShowExportDialog { get; set; } = true;
        }
        #endregion

        #region Properties
        public ActionOptions Actions { get; set; } = new ActionOptions();

        public ServerOptions Server { get; set; } = new ServerOptions();

        public AppearanceOptions Appearance { get; set; } = new AppearanceOptions();

        public ToolbarOptions Toolbar { get; set; } = new ToolbarOptions();

        public PrintOptions Print { get; set; } = new PrintOptions();

        public ExportOptions Exports { get; set; } = new ExportOptions();

        public EmailOptions Email { get; set; } = new EmailOptions();

        public StiViewerFxTheme Theme { get; set; } = StiViewerFxTheme.Office2007Blue;

        /// <summary>
        /// The localization file of the viewer's client ("Default" when empty).
        /// </summary>
        public string Localization { get; set; }

        public Unit Width { get; set; } = Unit.Empty;

        public Unit Height { get; set; } = Unit.Empty;
        #endregion
    }
}
