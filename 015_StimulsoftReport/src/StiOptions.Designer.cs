#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Options;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report designer.
        /// </summary>
        public static partial class Designer
        {
            /// <summary>
            /// Gets or sets a value which fills the author of a new report with the name of the signed-in user.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool StoreUserNameInReportAuthor { get; set; } = true;

            /// <summary>
            /// Gets or sets a value which shows the watermark tab of the page setup window.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool ShowWatermarkInPageSetup { get; set; } = true;

            /// <summary>Whether the designer options show the page that picks the look of the designer (colour scheme and style).</summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool ShowSelectTypeOfGuiOption { get; set; } = true;

            /// <summary>
            /// Gets or sets which expressions of dashboard elements the designer checks.
            /// </summary>
            [DefaultValue(StiDashboardExpressionCheckMode.Expressions)]
            [StiSerializable]
            public static StiDashboardExpressionCheckMode CheckDashboardExpressions { get; set; } = StiDashboardExpressionCheckMode.Expressions;

            /// <summary>
            /// Gets or sets a value which sorts the items of the dictionary by their aliases
            /// instead of their names.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool SortDictionaryByAliases { get; set; }

            #region Saving
            /// <summary>
            /// Gets or sets whether the save dialog offers the template with its data.
            /// </summary>
            public static bool AllowSaveReportTemplateWithEmbededData { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the save dialog offers the compiled assembly of the report (.dll).
            /// </summary>
            public static bool AllowSaveToAssembly { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the save dialog offers the source code of the report class.
            /// </summary>
            public static bool AllowSaveToSourceCode { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the save dialog also offers the source code of the report class for Silverlight.
            /// </summary>
            public static bool AllowSaveToSourceCodeForSilverlight { get; set; }

            /// <summary>
            /// Gets or sets whether the save dialog offers the source code for reports that inherit the template.
            /// </summary>
            public static bool AllowSaveSourceCodeForInheritedReports { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the save dialog offers the report as a standalone program (.exe).
            /// </summary>
            public static bool AllowSaveStandaloneReport { get; set; } = true;
            #endregion

            #region Window
            /// <summary>
            /// Gets or sets whether the designer runs in design mode (as a designer inside Visual Studio).
            /// </summary>
            public static bool RunInDesignMode { get; set; }

            /// <summary>
            /// Gets or sets whether the designer may change the file name of the report it saves.
            /// </summary>
            public static bool CanDesignerChangeReportFileName { get; set; } = true;

            /// <summary>
            /// Gets or sets the state the designer window opens in.
            /// </summary>
            public static FormWindowState DesignerWindowState { get; set; } = FormWindowState.Maximized;

            /// <summary>
            /// Gets or sets the size the designer window opens with; null keeps the size of the form.
            /// </summary>
            public static Size? DesignerWindowSize { get; set; }

            /// <summary>
            /// Gets or sets the icon of the designer window; null keeps the icon of the form.
            /// </summary>
            public static Icon DesignerIcon { get; set; }

            /// <summary>
            /// Gets or sets whether the designer window is shown in the taskbar.
            /// </summary>
            public static bool ShowDesignerInTaskbar { get; set; } = true;

            /// <summary>
            /// Gets or sets how the designer program scales its windows on screens of high DPI; its start
            /// makes the process aware of each monitor's DPI for Auto.
            /// </summary>
            public static StiDesignerScaleMode DesignerScale { get; set; } = StiDesignerScaleMode.Auto;

            /// <summary>
            /// Gets or sets the wizard service (its full type name) that the designer runs once it is
            /// loaded; null runs none. The designer start sets it from "-runwizard=".
            /// </summary>
            public static string RunSpecificWizardAfterLoad { get; set; }

            /// <summary>
            /// Gets or sets whether the designer opens in the mode of the style designer (a ".sts" file given to the start).
            /// </summary>
            public static bool ShowDesignerInStylesMode { get; set; }

            /// <summary>
            /// Gets or sets whether the account settings offer to sign in with a licence key file ("-lkey" of the start).
            /// </summary>
            public static bool AllowAuthorizeWithLicenseKey { get; set; }

            /// <summary>
            /// Gets or sets whether the preview window is shown as an MDI child of the designer.
            /// </summary>
            public static bool ShowPreviewInMdi { get; set; }

            /// <summary>
            /// Gets or sets whether the title of the designer shows the full path of the report file.
            /// </summary>
            public static bool ShowFullFileNameInTitle { get; set; }

            /// <summary>
            /// Gets or sets whether the windows of the designer keep their places and sizes between runs (false) or not (true).
            /// </summary>
            public static bool DontSaveFormsSettings { get; set; }

            /// <summary>
            /// Gets or sets the format of the title of the designer: {0} is the report file, {1} the title of the designer.
            /// </summary>
            public static string DesignerTitleMask { get; set; } = "{0} - {1}";

            /// <summary>
            /// Gets or sets the title of the designer window (null: the localized title).
            /// </summary>
            public static string DesignerTitleText { get; set; }

            /// <summary>
            /// Gets or sets how the V2 designer's preview renders the report (WPF by default, or GDI).
            /// </summary>
            public static StiGuiMode DesignerV2RenderMode { get; set; } = StiGuiMode.Wpf;

            /// <summary>
            /// Returns the title of the designer window.
            /// </summary>
            public static string GetDesignerTitle()
            {
                return StiLocalization.Get("FormDesigner", "title");
            }

            /// <summary>
            /// Returns the title of the designer with the name of the report file, in the format of DesignerTitleMask.
            /// </summary>
            public static string GetDesignerTitleWithMask(string reportFile)
            {
                return string.Format(DesignerTitleMask, reportFile, GetDesignerTitle());
            }

            /// <summary>
            /// Gets or sets the color of the background of the design surface; null takes the color of the theme.
            /// </summary>
            public static Color? BackgroundColor { get; set; }

            /// <summary>
            /// Gets or sets whether the items of the ribbon and toolbars show super tooltips.
            /// </summary>
            public static bool ShowSuperToolTip { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the font list draws each font name in its own font.
            /// </summary>
            public static bool AllowCustomFontDrawing { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the title of the designer is drawn in several colors.
            /// </summary>
            public static bool AllowMultiColorTitle { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the user may customize the ribbon (quick access toolbar).
            /// </summary>
            public static bool CanCustomizeRibbon { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the publish button is shown whatever the product.
            /// </summary>
            public static bool ForceShowPublish { get; set; }

            /// <summary>
            /// Gets or sets whether the designer is the designer of a reporting product (not of the BI products).
            /// </summary>
            public static bool IsNotBIProduct { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a new band takes the height of its largest component.
            /// </summary>
            public static bool AutoLargeHeight { get; set; }

            /// <summary>
            /// Gets or sets whether items can be dragged from the toolbox and the dictionary onto the page.
            /// </summary>
            public static bool AllowUseDragDrop { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the toolbox offers the component that hosts a Windows Forms control.
            /// </summary>
            public static bool AllowUseWinControl { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the designer opens a report that is calculated by compilation: as it
            /// is, in interpretation, after asking, or not at all.
            /// </summary>
            public static StiCompilationAccess CompilationAccess { get; set; } = StiCompilationAccess.Allow;

            /// <summary>
            /// Gets or sets the intervals of the auto save, in minutes, that the options form offers.
            /// </summary>
            public static int[] AutoSaveIntervals { get; set; } = { 1, 3, 5, 10, 15, 20, 30, 60 };

            /// <summary>
            /// Gets or sets how many levels of relations the dictionary trees open below a data source; zero or less is no limit.
            /// </summary>
            public static int MaxLevelOfDictionaryObjects { get; set; }
            #endregion

            #region Configuration
            /// <summary>
            /// Gets or sets whether the layout of the docking panels is not saved when the designer closes.
            /// </summary>
            public static bool DontSaveDockingPanelsConfig { get; set; }

            /// <summary>
            /// Gets or sets whether the settings of the designer are not saved when the designer closes.
            /// </summary>
            public static bool DontSaveDesignerConfig { get; set; }

            /// <summary>
            /// Gets or sets whether the settings of the editors are not saved.
            /// </summary>
            public static bool DontSaveEditorConfig { get; set; }

            /// <summary>
            /// Gets or sets whether the designer closes a changed report without asking to save it.
            /// </summary>
            public static bool DontAskSaveReport { get; set; }

            /// <summary>
            /// Gets or sets the file of the layout of the docking panels; empty takes the default file.
            /// </summary>
            public static string DefaultDockingPanelsConfigPath { get; set; }

            /// <summary>
            /// Gets or sets the file of the settings of the designer; empty takes the default file.
            /// </summary>
            public static string DefaultDesignerConfigPath { get; set; }

            /// <summary>
            /// Gets or sets the folder of the report templates.
            /// </summary>
            public static string DefaultTemplatesPath { get; set; }

            /// <summary>
            /// Gets or sets the file of the layout of the ribbon designer; empty takes the default file.
            /// </summary>
            public static string DefaultRibbonDesignerConfigPath { get; set; }

            /// <summary>
            /// Gets or sets the file of the setup of the toolbox; empty takes the default file.
            /// </summary>
            public static string DefaultToolboxSetupConfigPath { get; set; }

            /// <summary>
            /// Gets or sets the file of the quick access toolbar of the ribbon; empty takes the default file.
            /// </summary>
            public static string DefaultRibbonDesignerQatConfigPath { get; set; }
            #endregion

            #region Tabs
            /// <summary>
            /// Gets or sets whether the code tab is shown.
            /// </summary>
            public static bool CodeTabVisible { get; set; } = true;

            /// <summary>
            /// Gets whether the designer shows the code tab.
            /// </summary>
            public static bool IsCodeTabVisible => CodeTabVisible;

            /// <summary>
            /// Gets or sets whether the preview tab is shown.
            /// </summary>
            public static bool PreviewReportVisible { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the WPF designer shows the preview tab.
            /// </summary>
            public static bool WpfPreviewReportVisible { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the HTML preview shows the report exported in this mode.
            /// </summary>
            public static Stimulsoft.Report.Export.StiHtmlExportMode PreviewHtmlExportMode { get; set; } = Stimulsoft.Report.Export.StiHtmlExportMode.Table;

            /// <summary>
            /// Gets or sets whether the tabs' menu offers to save a page to a file.
            /// </summary>
            public static bool AllowPageSaveAs { get; set; } = true;

            /// <summary>
            /// Gets or sets whether a data band dropped on the page starts the wizard that places its columns.
            /// </summary>
            public static bool AllowRunDataBandPlacementWizard { get; set; } = true;

            /// <summary>
            /// Gets or sets whether saving ignores that the report was never saved (Save does not ask for a file then).
            /// </summary>
            public static bool IgnoreOptionReportNeverSaved { get; set; }

            /// <summary>
            /// Gets or sets whether the property grid shows the events tab.
            /// </summary>
            public static bool IsShowEventsTab { get; set; } = true;
            #endregion

            #region Undo
            /// <summary>
            /// Gets or sets the format in which the undo list keeps the states of the report.
            /// </summary>
            public static StiUndoRedoMode UndoRedoMode { get; set; } = StiUndoRedoMode.Json;

            /// <summary>
            /// Gets or sets whether every state of the undo list keeps the whole report (not only the current page).
            /// </summary>
            public static bool AdvancedModeOfUndoRedoService { get; set; }
            #endregion

            #region Files
            /// <summary>
            /// Gets or sets the folder the dialogs of reports open in; empty takes the folder used last.
            /// </summary>
            public static string ReportSaveLoadPath { get; set; }

            /// <summary>
            /// Gets or sets the folder the dialogs of pages open in; empty takes the folder used last.
            /// </summary>
            public static string PageSaveLoadPath { get; set; }

            /// <summary>
            /// Gets or sets whether a report is still written when the designer does not ask to save it.
            /// </summary>
            public static bool SaveReportWhenDontAskSaveReport { get; set; }

            /// <summary>
            /// Gets or sets whether Save writes a report never saved to its file name without asking for one.
            /// </summary>
            public static bool IgnoreOptionReportNewerSaved { get; set; }

            /// <summary>
            /// Options of a new report: what it takes over from the report it replaces.
            /// </summary>
            public static class NewReport
            {
                public static bool AllowRegisterDataStoreFromOldReportInNewReport { get; set; } = true;
                public static bool AllowRegisterDatabasesFromOldReportInNewReport { get; set; }
                public static bool AllowRegisterDataSourcesFromOldReportInNewReport { get; set; }
                public static bool AllowRegisterRelationsFromOldReportInNewReport { get; set; }
                public static bool AllowRegisterVariablesFromOldReportInNewReport { get; set; }
                public static bool AllowRegisterRestrictionsFromOldReportInNewReport { get; set; }
                public static bool AllowRegisterResourcesFromOldReportInNewReport { get; set; }

                /// <summary>
                /// Gets or sets what the dictionary of a new report takes from the report it replaces (StiDictionaryInitializer).
                /// </summary>
                public static StiNewReportDictionaryBehavior DictionaryBehavior { get; set; } = StiNewReportDictionaryBehavior.MergeDictionary;
            }
            #endregion

            #region CrossTab
            /// <summary>
            /// Options of the cross-tab in the designer.
            /// </summary>
            public static class CrossTab
            {
                /// <summary>
                /// The palette of the cross-tab styles that the style galleries offer: each color stands for an unnamed
                /// cross-tab style of that color; a cross-tab keeps the index of the one chosen (CrossTabStyleIndex).
                /// </summary>
                public static Color[] StyleColors { get; set; } =
                {
                    Color.FromArgb(68, 114, 196),
                    Color.FromArgb(237, 125, 49),
                    Color.FromArgb(165, 165, 165),
                    Color.FromArgb(255, 192, 0),
                    Color.FromArgb(91, 155, 213),
                    Color.FromArgb(112, 173, 71),
                    Color.FromArgb(38, 68, 120),
                    Color.FromArgb(158, 72, 14)
                };
            }
            #endregion

            #region StyleDesigner
            /// <summary>
            /// Options of the style designer.
            /// </summary>
            public static class StyleDesigner
            {
                /// <summary>
                /// Raised when the style designer opens; a handler may add kinds of custom styles to its add menus.
                /// </summary>
                public static event EventHandler<Stimulsoft.Report.Events.StiStyleDesignerOpeningEventArgs> Opening;

                public static void InvokeOpening(object sender, Stimulsoft.Report.Events.StiStyleDesignerOpeningEventArgs e)
                {
                    Opening?.Invoke(sender, e);
                }
            }
            #endregion

            #region Restrictions
            /// <summary>
            /// Options of the restrictions of the components in the designer.
            /// </summary>
            public static class Restrictions
            {
                /// <summary>
                /// When true, the designer's commands also change the components whose restrictions forbid a change
                /// (AllowChange off); false by default.
                /// </summary>
                public static bool IgnoreAllowChange { get; set; }
            }
            #endregion

            #region Ribbon
            /// <summary>
            /// Options of the ribbon of the designer.
            /// </summary>
            public static class Ribbon
            {
                public static StiRibbonLayoutType RibbonLayoutType { get; set; } = StiRibbonLayoutType.Classic;
                /// <summary>
                /// What the designer shows at its start (read by StiWelcomeScreenHelper).
                /// </summary>
                public static StiWelcomeScreenType WelcomeScreen { get; set; } = StiWelcomeScreenType.ShowWelcomeScreen;
                public static bool ShowRibbonLayoutSetting { get; set; } = true;
                public static bool ShowCaption { get; set; } = true;
                public static bool ShowControlBox { get; set; } = true;
                public static bool ShowOfficeButton { get; set; } = true;
                public static bool ShowLocalizationMenu { get; set; } = true;
                public static bool ShowHelp { get; set; } = true;
                public static bool ShowTabHome { get; set; } = true;
                public static bool ShowTabHomeBarClipboard { get; set; } = true;
                public static bool ShowTabHomeBarFont { get; set; } = true;
                public static bool ShowTabHomeBarAlignment { get; set; } = true;
                public static bool ShowTabHomeBarBorders { get; set; } = true;
                public static bool ShowTabHomeBarTextFormat { get; set; } = true;
                public static bool ShowTabHomeBarStyle { get; set; } = true;
                public static bool ShowTabPage { get; set; } = true;
                public static bool ShowTabPageBarPageSetup { get; set; } = true;
                public static bool ShowTabLayout { get; set; } = true;
                public static bool ShowTabLayoutBarArrange { get; set; } = true;
                public static bool ShowTabViewBarViewOptions { get; set; } = true;
                public static bool ShowTabPreview { get; set; } = true;
                public static bool ShowMainMenuNew { get; set; } = true;
                public static bool ShowMainMenuReportNew { get; set; } = true;
                public static bool ShowMainMenuDashboardNew { get; set; } = true;
                public static bool ShowMainMenuScreenNew { get; set; } = true;
                public static bool ShowMainMenuReportOpen { get; set; } = true;
                public static bool ShowMainMenuReportSave { get; set; } = true;
                public static bool ShowMainMenuReportSaveAs { get; set; } = true;
                public static bool ShowMainMenuCheckForIssues { get; set; } = true;
                public static bool ShowMainMenuReportSetup { get; set; } = true;
                public static bool ShowMainMenuRecentFiles { get; set; } = true;
                public static bool ShowMainMenuClose { get; set; } = true;
                public static bool ShowMainMenuOptions { get; set; } = true;
                public static bool ShowMainMenuExit { get; set; } = true;
                public static bool ShowMainMenuHelp { get; set; }
                public static bool ShowAbout { get; set; } = true;
            }
            #endregion

            #region MainMenu
            /// <summary>
            /// The importers of templates of other report formats that the main menu offers; a null
            /// importer hides its item. The designer programs set them at their start.
            /// </summary>
            public static class MainMenu
            {
                public static Func<byte[], StiImportResult> ImportActiveReports { get; set; }
                public static Func<byte[], StiImportResult> ImportComponentOneReports { get; set; }
                public static Func<byte[], StiImportResult> ImportFastReports { get; set; }
                public static Func<byte[], StiImportResult> ImportReportSharpShooter { get; set; }
                public static Func<byte[], StiImportResult> ImportRtf { get; set; }
                public static Func<byte[], StiImportResult> ImportTelerikReports { get; set; }
                public static Func<byte[], byte[], StiImportResult> ImportVisualFoxPro { get; set; }
                public static Func<byte[], StiImportResult> ImportMicrosoftReportingServices { get; set; }
                public static Func<byte[], StiImportResult> ImportXtraReports { get; set; }
                public static Func<byte[], StiImportResult> ImportListAndLabel { get; set; }

                // The items of the WPF designer's main menu that are shown (all by default) and the web pages its help items open
                // (none set here: a host sets them).
                public static bool ShowEdit { get; set; } = true;
                public static bool ShowEditClearContents { get; set; } = true;
                public static bool ShowEditCopy { get; set; } = true;
                public static bool ShowEditCut { get; set; } = true;
                public static bool ShowEditDelete { get; set; } = true;
                public static bool ShowEditPaste { get; set; } = true;
                public static bool ShowEditRedo { get; set; } = true;
                public static bool ShowEditSelectAll { get; set; } = true;
                public static bool ShowEditUndo { get; set; } = true;
                public static bool ShowFile { get; set; } = true;
                public static bool ShowFileExit { get; set; } = true;
                public static bool ShowFileFormNew { get; set; } = true;
                public static bool ShowFilePageDelete { get; set; } = true;
                public static bool ShowFilePageNew { get; set; } = true;
                public static bool ShowFilePageOpen { get; set; } = true;
                public static bool ShowFilePageSaveAs { get; set; } = true;
                public static bool ShowFilePageSetup { get; set; } = true;
                public static bool ShowFileRecentFiles { get; set; } = true;
                public static bool ShowFileReportNew { get; set; } = true;
                public static bool ShowFileReportOpen { get; set; } = true;
                public static bool ShowFileReportPreview { get; set; } = true;
                public static bool ShowFileReportSave { get; set; } = true;
                public static bool ShowFileReportSaveAs { get; set; } = true;
                public static bool ShowFileReportSetup { get; set; } = true;
                public static bool ShowHelp { get; set; } = true;
                public static bool ShowHelpAboutProgramm { get; set; } = true;
                public static bool ShowHelpFaqPage { get; set; } = true;
                public static bool ShowHelpProductHomePage { get; set; } = true;
                public static bool ShowHelpSupport { get; set; } = true;
                public static bool ShowSelectLanguage { get; set; } = true;
                public static bool ShowToolsOptions { get; set; } = true;
                public static bool ShowView { get; set; } = true;
                public static bool ShowViewAlignToGrid { get; set; } = true;
                public static bool ShowViewNormal { get; set; } = true;
                public static bool ShowViewPageBreakPreview { get; set; } = true;
                public static bool ShowViewShowGrid { get; set; } = true;
                public static bool ShowViewShowHeaders { get; set; } = true;
                public static bool ShowViewShowOrder { get; set; } = true;
                public static bool ShowViewShowRulers { get; set; } = true;
                public static bool ShowViewToolbars { get; set; } = true;
                public static string ProductHomePageWPF { get; set; } = string.Empty;
                public static string FaqPageWPF { get; set; } = string.Empty;
                public static string Support { get; set; } = string.Empty;
                public static string SupportPage { get; set; } = string.Empty;
            }
            #endregion

            #region PropertyGrid
            /// <summary>
            /// Options of the property grid of the designer.
            /// </summary>
            public static class PropertyGrid
            {
                public static bool ShowDescription { get; set; } = true;
                public static bool ShowSearch { get; set; } = true;
                public static bool ShowComponents { get; set; } = true;
                public static bool Localizable { get; set; } = true;
                public static bool AllowEditStyle { get; set; } = true;
                public static bool AllowShowConfiguration { get; set; } = true;
                public static bool AllowShowChoosePropertyLevel { get; set; } = true;
                public static StiLevel? PropertyLevel { get; set; } = StiLevel.Standard;
            }
            #endregion

            #region TabsContextMenu
            /// <summary>
            /// Options of the context menu of the tabs of the pages.
            /// </summary>
            public static class TabsContextMenu
            {
                public static bool ShowPageNew { get; set; } = true;
                public static bool ShowFormNew { get; set; } = true;
                public static bool ShowScreenNew { get; set; } = true;
                public static bool ShowDashboardNew { get; set; } = true;
                public static bool ShowPageSetup { get; set; } = true;
                public static bool ShowPageDelete { get; set; } = true;
                public static bool ShowPageMoveLeft { get; set; } = true;
                public static bool ShowPageMoveRight { get; set; } = true;
                public static bool ShowPageClone { get; set; } = true;
            }
            #endregion

            #region WebView2
            /// <summary>
            /// Options of the browser windows (WebView2) of the designer and the viewers: the folder of their user data.
            /// </summary>
            public static class WebView2
            {
                /// <summary>The folder of the user data; empty: LocalApplicationData\Stimulsoft\WebView2.</summary>
                public static string UserDataFolder { get; set; }

                /// <summary>The user data folder (UserDataFolder, or the default one), made when it is missing.</summary>
                public static string GetFolder()
                {
                    var path = string.IsNullOrEmpty(UserDataFolder)
                        ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "WebView2")
                        : UserDataFolder;

                    System.IO.Directory.CreateDirectory(path);
                    return path;
                }
            }
            #endregion
        }

        /// <summary>
        /// Options of the Windows desktop the windows of the program use.
        /// </summary>
        public static partial class Windows
        {
            /// <summary>
            /// Gets or sets whether the windows show their progress and buttons on the taskbar of Windows 7 and later.
            /// </summary>
            public static bool Windows7TaskBarSupport { get; set; } = true;

            /// <summary>
            /// Gets or sets the global look the bars of the windows were given last (the style helper switches it once).
            /// </summary>
            public static StiGlobalGuiStyle LastGlobalGuiStyle { get; set; } = StiGlobalGuiStyle.Office2010;

            /// <summary>
            /// Gets or sets the look that the user picked for the windows (the window choosing the look sets it).
            /// </summary>
            public static StiGlobalGuiStyle GlobalGuiStyle { get; set; } = StiGlobalGuiStyle.Office2010;

            /// <summary>
            /// Gets or sets whether the user has picked the look of the windows.
            /// </summary>
            public static bool IsGuiTypeSelected { get; set; }

            /// <summary>
            /// Returns whether the windows take the pictures of the Office 2013 look; the style helper of this version
            /// gives every window the flat (Metro) look, which those pictures belong to.
            /// </summary>
            public static bool IsOffice2013Enabled()
            {
                return true;
            }

            /// <summary>
            /// Returns whether the windows of the program use the ribbon interface; the designer of this
            /// version has only the ribbon one (the older designer start, 002, asks it to choose its window).
            /// </summary>
            public static bool IsRibbonGuiEnabled()
            {
                return true;
            }
        }

        public static partial class Engine
        {
            /// <summary>
            /// Gets or sets whether the messages of a rendering are shown in the designer's list of errors.
            /// </summary>
            public static bool ShowReportRenderingMessages { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the designer waits for the finalizers when it lets go of a previewed report.
            /// </summary>
            public static bool AllowWaitForPendingFinalizers { get; set; } = true;

            /// <summary>
            /// Gets or sets the class of the reports the designer creates; a descendant of StiReport.
            /// </summary>
            public static Type BaseReportType { get; set; } = typeof(StiReport);

            /// <summary>
            /// The events that the report designer raises; the sender is the designer control.
            /// </summary>
            public static partial class GlobalEvents
            {
                public static event EventHandler LoadingDesigner;
                public static event EventHandler LoadedDesigner;
                public static event CancelEventHandler ClosingDesigner;
                public static event EventHandler ClosedDesigner;
                public static event StiSavingObjectEventHandler SavingReportInDesigner;
                public static event EventHandler SavedReportInDesigner;
                public static event StiLoadingObjectEventHandler LoadingReportInDesigner;
                public static event EventHandler LoadedReportInDesigner;
                public static event StiCreatingObjectEventHandler CreatingReportInDesigner;
                public static event EventHandler CreatedReportInDesigner;
                public static event EventHandler SavingPageInDesigner;
                public static event EventHandler LoadingPageInDesigner;
                public static event EventHandler PreviewingReportInDesigner;
                public static event EventHandler ReportChangedInDesigner;
                public static event EventHandler SavingConfigurationInDesigner;
                public static event EventHandler SavedConfigurationInDesigner;
                public static event EventHandler LoadingConfigurationInDesigner;
                public static event EventHandler LoadedConfigurationInDesigner;
                public static event EventHandler<StiComponentCreationEventArgs> ComponentCreated;
                public static event EventHandler WizardStart;
                public static event EventHandler WizardFinish;
                public static event DragEventHandler DragDropToPageInDesigner;
                public static event DragEventHandler DragEnterToPageInDesigner;
                public static event EventHandler DragLeaveFromPageInDesigner;
                public static event DragEventHandler DragOverPageInDesigner;
                public static event QueryContinueDragEventHandler QueryContinueDragOverPageInDesigner;

                public static void InvokeLoadingDesigner(object sender, EventArgs e) => LoadingDesigner?.Invoke(sender, e);
                public static void InvokeLoadedDesigner(object sender, EventArgs e) => LoadedDesigner?.Invoke(sender, e);
                public static void InvokeClosingDesigner(object sender, CancelEventArgs e) => ClosingDesigner?.Invoke(sender, e);
                public static void InvokeClosedDesigner(object sender, EventArgs e) => ClosedDesigner?.Invoke(sender, e);

                /// <summary>
                /// Raises SavingReportInDesigner; returns true when a handler saved the report itself.
                /// </summary>
                public static bool InvokeSavingReportInDesigner(object sender, bool saveAs, StiSaveEventSource eventSource)
                {
                    var e = new StiSavingObjectEventArgs(saveAs, eventSource);
                    SavingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeSavedReportInDesigner(object sender) => SavedReportInDesigner?.Invoke(sender, EventArgs.Empty);

                /// <summary>
                /// Raises LoadingReportInDesigner; returns true when a handler loaded the report itself.
                /// </summary>
                public static bool InvokeLoadingReportInDesigner(object sender)
                {
                    var e = new StiLoadingObjectEventArgs();
                    LoadingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeLoadedReportInDesigner(object sender) => LoadedReportInDesigner?.Invoke(sender, EventArgs.Empty);

                /// <summary>
                /// Raises CreatingReportInDesigner; returns true when a handler created the report itself.
                /// </summary>
                public static bool InvokeCreatingReportInDesigner(object sender)
                {
                    var e = new StiCreatingObjectEventArgs();
                    CreatingReportInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokeCreatedReportInDesigner(object sender) => CreatedReportInDesigner?.Invoke(sender, EventArgs.Empty);
                public static void InvokeSavingPageInDesigner(object sender, EventArgs e) => SavingPageInDesigner?.Invoke(sender, e);
                public static void InvokeLoadingPageInDesigner(object sender, EventArgs e) => LoadingPageInDesigner?.Invoke(sender, e);

                /// <summary>
                /// Raises LoadingPageInDesigner; returns true when a handler loaded the page itself.
                /// </summary>
                public static bool InvokeLoadingPageInDesigner(object sender)
                {
                    var e = new StiLoadingObjectEventArgs();
                    LoadingPageInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }

                public static void InvokePreviewingReportInDesigner(object sender) => PreviewingReportInDesigner?.Invoke(sender, EventArgs.Empty);
                public static void InvokeReportChangedInDesigner(object sender, EventArgs e) => ReportChangedInDesigner?.Invoke(sender, e);
                public static void InvokeSavingConfigurationInDesigner(object sender, EventArgs e) => SavingConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeSavedConfigurationInDesigner(object sender, EventArgs e) => SavedConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeLoadingConfigurationInDesigner(object sender, EventArgs e) => LoadingConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeLoadedConfigurationInDesigner(object sender, EventArgs e) => LoadedConfigurationInDesigner?.Invoke(sender, e);
                public static void InvokeComponentCreated(object sender, StiComponentCreationEventArgs e) => ComponentCreated?.Invoke(sender, e);
                public static void InvokeWizardStart(object sender, EventArgs e) => WizardStart?.Invoke(sender, e);
                public static void InvokeWizardFinish(object sender, EventArgs e) => WizardFinish?.Invoke(sender, e);
                public static void InvokeDragDropToPageInDesigner(object sender, DragEventArgs e) => DragDropToPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragEnterToPageInDesigner(object sender, DragEventArgs e) => DragEnterToPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragLeaveFromPageInDesigner(object sender, EventArgs e) => DragLeaveFromPageInDesigner?.Invoke(sender, e);
                public static void InvokeDragOverPageInDesigner(object sender, DragEventArgs e) => DragOverPageInDesigner?.Invoke(sender, e);
                public static void InvokeQueryContinueDragOverPageInDesigner(object sender, QueryContinueDragEventArgs e) => QueryContinueDragOverPageInDesigner?.Invoke(sender, e);
            }
        }
    }
}
