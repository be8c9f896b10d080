using System.Drawing;
using Microsoft.Extensions.Caching.Memory;
using Stimulsoft.Report.Web;
using Stimulsoft.System.Web.UI.WebControls;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The options of the ASP.NET Core Flash designer (StiNetCoreDesignerFx): the controller actions that its client calls, how
    /// the server keeps the report, and the settings that the client is given in its configuration.
    /// </summary>
    public class StiNetCoreDesignerFxOptions
    {
        public class ActionOptions
        {
            public string CreateReport { get; set; } = null;

            public string DesignerEvent { get; set; } = "DesignerEvent";

            public string EmailReport { get; set; } = null;

            public string Exit { get; set; } = null;

            public string ExportReport { get; set; } = null;

            public string GetLocalization { get; set; } = null;

            public string GetReport { get; set; } = "GetReport";

            public string PreviewReport { get; set; } = null;

            public string SaveReport { get; set; } = null;

            public string SaveReportAs { get; set; } = null;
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

            public bool AutoHideScrollbars { get; set; } = true;

            public string BrowserTitle { get; set; } = string.Empty;

            public Color CurrentPageBorderColor { get; set; } = Color.Gold;

            public string DateFormat { get; set; } = string.Empty;

            public StiFlashWMode FlashWMode { get; set; } = StiFlashWMode.Window;

            public double GridSizeInCentimetres { get; set; } = 0.2;

            public double GridSizeInHundredthsOfInches { get; set; } = 10;

            public double GridSizeInInches { get; set; } = 0.1;

            public double GridSizeInMillimeters { get; set; } = 2;

            public string OpenLinksWindow { get; set; } = "_blank";

            public int ParametersPanelColumnsCount { get; set; } = 2;

            public int ParametersPanelEditorWidth { get; set; } = 200;

            public bool ShowCancelButton { get; set; } = true;

            public bool ShowDialogsHelp { get; set; } = true;

            public bool ShowDialogsHints { get; set; } = true;

            public bool ShowMoreDetailsButton { get; set; } = true;

            public bool ShowTooltips { get; set; } = true;

            public bool ShowTooltipsHelp { get; set; } = true;
        }

        public class BehaviorOptions
        {
            public int AutoSaveInterval { get; set; } = 0;

            public string DesignerEventFunction { get; set; } = string.Empty;

            public string ExitUrl { get; set; } = string.Empty;

            public bool RunWizardAfterLoad { get; set; } = false;

            public StiSaveMode SaveReportAsMode { get; set; } = StiSaveMode.Hidden;

            public StiSaveMode SaveReportMode { get; set; } = StiSaveMode.Hidden;

            public bool SetReportModifiedWhenOpening { get; set; } = false;

            public bool ShowSaveDialog { get; set; } = true;
        }

        public class DictionaryOptions
        {
            public bool AllowModifyConnections { get; set; } = true;

            public bool AllowModifyDataSources { get; set; } = true;

            public bool AllowModifyDictionary { get; set; } = true;

            public bool AllowModifyRelations { get; set; } = true;

            public bool AllowModifyVariables { get; set; } = true;

            public bool ShowActionsMenu { get; set; } = true;

            public bool ShowConnectionType { get; set; } = true;

            public bool ShowOnlyAliasForBusinessObjects { get; set; } = true;

            public bool ShowOnlyAliasForConnections { get; set; } = true;

            public bool ShowOnlyAliasForDataColumns { get; set; } = true;

            public bool ShowOnlyAliasForDataRelations { get; set; } = true;

            public bool ShowOnlyAliasForDataSources { get; set; } = true;

            public bool ShowOnlyAliasForVariables { get; set; } = true;

            public bool ShowTestConnectionButton { get; set; } = true;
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

        public class FileMenuOptions
        {
            public string Caption { get; set; } = string.Empty;

            public bool ShowAbout { get; set; } = true;

            public bool ShowClose { get; set; } = true;

            public bool ShowExit { get; set; } = true;

            public bool ShowNew { get; set; } = true;

            public bool ShowNewPage { get; set; } = true;

            public bool ShowNewReport { get; set; } = true;

            public bool ShowNewReportWithWizard { get; set; } = true;

            public bool ShowOpen { get; set; } = true;

            public bool ShowPreview { get; set; } = true;

            public bool ShowPreviewAsHtml { get; set; } = true;

            public bool ShowPreviewAsPdf { get; set; } = true;

            public bool ShowPreviewAsXps { get; set; } = true;

            public bool ShowSave { get; set; } = true;

            public bool ShowSaveAs { get; set; } = true;
        }

        public class PreviewToolbarOptions
        {
            public bool ShowBookmarksButton { get; set; } = true;

            public bool ShowContinuousPageViewModeButton { get; set; } = true;

            public bool ShowFindButton { get; set; } = true;

            public bool ShowFirstPageButton { get; set; } = true;

            public bool ShowFullScreenButton { get; set; } = true;

            public bool ShowGoToPageButton { get; set; } = true;

            public bool ShowLastPageButton { get; set; } = true;

            public bool ShowMultiplePageViewModeButton { get; set; } = true;

            public bool ShowNavigatePanel { get; set; } = true;

            public bool ShowNextPageButton { get; set; } = true;

            public bool ShowOpenButton { get; set; } = true;

            public bool ShowParametersButton { get; set; } = true;

            public bool ShowPreviousPageButton { get; set; } = true;

            public bool ShowPrintButton { get; set; } = true;

            public bool ShowSaveButton { get; set; } = true;

            public bool ShowSendEmailButton { get; set; } = true;

            public bool ShowSinglePageViewModeButton { get; set; } = true;

            public bool ShowThumbnailsButton { get; set; } = true;

            public bool ShowViewModePanel { get; set; } = true;

            public bool Visible { get; set; } = true;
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

        public class ToolbarOptions
        {
            public bool ShowCodeTab { get; set; } = true;

            public bool ShowDictionaryTab { get; set; } = true;

            public bool ShowEventsTab { get; set; } = true;

            public bool ShowPreviewReportTab { get; set; } = true;

            public bool ShowSelectLanguage { get; set; } = true;

            public int Zoom { get; set; } = 100;
        }

        public ActionOptions Actions { get; set; } = new ActionOptions();

        public ServerOptions Server { get; set; } = new ServerOptions();

        public AppearanceOptions Appearance { get; set; } = new AppearanceOptions();

        public BehaviorOptions Behavior { get; set; } = new BehaviorOptions();

        public DictionaryOptions Dictionary { get; set; } = new DictionaryOptions();

        public ExportOptions Exports { get; set; } = new ExportOptions();

        public FileMenuOptions FileMenu { get; set; } = new FileMenuOptions();

        public PreviewToolbarOptions PreviewToolbar { get; set; } = new PreviewToolbarOptions();

        public PrintOptions Print { get; set; } = new PrintOptions();

        public ToolbarOptions Toolbar { get; set; } = new ToolbarOptions();

        public StiDesignerFxTheme Theme { get; set; } = StiDesignerFxTheme.Office2007Blue;

        /// <summary>
        /// The localization file of the designer's client.
        /// </summary>
        public string Localization { get; set; }

        /// <summary>
        /// The folder of the localization files that the designer offers (its path, or a path of the site).
        /// </summary>
        public string LocalizationDirectory { get; set; }

        public Unit Width { get; set; } = Unit.Empty;

        public Unit Height { get; set; } = Unit.Empty;
    }
}
