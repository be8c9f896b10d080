using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.QuickButtons;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf.Helpers;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The members of the designer control that its parts, services, panels and actions call and that no part holds:
    /// the lock flags of the ribbon, the events the services listen to (toolbox, dictionary, status bar, selection) with
    /// their Invoke… methods, the visibility of the designer's pieces, the selection handed to the property grid, the
    /// open/save checks, auto save and the handlers of the ribbon that the generated part wires.
    /// </summary>
    public partial class StiWpfDesignerControl : IStiDesigner
    {
        #region Fields
        internal bool lockRefreshRibbon;
        internal bool lockRefreshColors;
        internal bool lockFontSize;
        internal bool lockLineSpacingCustom;
        internal bool lineSpacingCustomChanged;
        internal bool updateRibbonTabHome = true;
        internal bool updateRibbonTabLayout = true;
        internal bool updateRibbonTabPage = true;
        internal bool skipSaveReport;
        internal bool dontAskSaveReportInDesigner;
        internal MessageBoxResult messageBoxResult = MessageBoxResult.None;
        internal Window lastParentWindow;
        internal DependencyObject oldParent;
        internal int lastSelectedTabIndex = -1;
        internal StiHighlightComponentService highlightComponentService;
        internal StiPlacementComponentService placementComponentService;
        internal StiCheckHelper checkHelper = new StiCheckHelper();
        internal System.Windows.Forms.Timer timerAutoSave;

        /// <summary>
        /// The sign-in menu of the ribbon; none is built here (no account service), so the sign-in steps are skipped.
        /// </summary>
        internal FrameworkElement loginControl;

        /// <summary>
        /// Set while the customer's localization files are read, so that the language menu is not built meanwhile.
        /// </summary>
        internal static bool isLoadCustomerLocalization;
        #endregion

        #region Events
        public event EventHandler BuidingToolbox;
        public event EventHandler ResetingToolbox;
        public event EventHandler RefreshDesigner;
        public event EventHandler RefreshDictionary;
        public event EventHandler RefreshStatusBar;
        public event EventHandler SelectedObjectsChanged;
        public event EventHandler ClearingCompilerResults;
        public event EventHandler ShowingCompilerResults;
        public event EventHandler ShowingReportRenderingMessages;
        public event EventHandler ShowingReportCheckerResults;
        public event EventHandler RebuildDesigner;
        public event EventHandler ShowPreview;
        public event CancelEventHandler PreviewProcessing;
        public event HandledEventHandler ProcessAutoSave;
        #endregion

        #region Properties
        /// <summary>
        /// The tooltips of the ribbon, the toolbars and the toolbox.
        /// </summary>
        [Browsable(false)]
        public StiSuperToolTipService ToolTipService { get; } = new StiSuperToolTipService();

        /// <summary>
        /// What the toolbox has built (tools, components and their categories), kept between its builds.
        /// </summary>
        [Browsable(false)]
        public StiWpfToolboxInfo Toolbox { get; } = new StiWpfToolboxInfo();

        /// <summary>
        /// The editor of the code tab (the builder makes it).
        /// </summary>
        [Browsable(false)]
        public StiWpfCodeEditor CodeEditor { get; set; }

        /// <summary>
        /// The viewer of the preview tab (the preview control sets itself here).
        /// </summary>
        [Browsable(false)]
        public StiWpfDesignerPreviewControl DesignerPreviewControl { get; set; }

        [Browsable(false)]
        public StiWpfDesignerHtmlPreviewControl DesignerHtmlPreviewControl { get; set; }

        [Browsable(false)]
        public StiWpfStyleToolService StyleTool { get; set; }

        [Browsable(false)]
        public StiWpfDictionaryPanelService DictionaryPanelService { get; set; }

        [Browsable(false)]
        public Window CurrentMapEditor { get; set; }

        /// <summary>
        /// Gets whether the WPF viewer can show the preview: its assembly (Stimulsoft.Report.Wpf) is referenced by this one.
        /// </summary>
        [Browsable(false)]
        public bool IsViewerPresent => true;

        [Browsable(false)]
        public bool IsStatusBarPresent { get; set; } = true;

        [Browsable(false)]
        public bool IsToolBarsPresent { get; set; } = true;

        [Browsable(false)]
        public bool IsMainMenuPresent { get; set; } = true;

        public bool ShowToolbarStandard { get; set; } = true;
        public bool ShowToolbarFormatting { get; set; } = true;
        public bool ShowToolbarBorders { get; set; } = true;
        public bool ShowToolbarLayout { get; set; } = true;
        public bool ShowToolbarStyle { get; set; } = true;
        public bool ShowToolbarStatusBar { get; set; } = true;

        public bool ShowLineNumbersInEditor { get; set; } = true;
        public bool ShowAutoGeneratedCode { get; set; }

        /// <summary>
        /// Gets or sets whether a column dropped from the dictionary brings a label with it, and whether a double click
        /// on a column creates its text on the page.
        /// </summary>
        public bool CreateLabel { get; set; }
        public bool CreateFieldOnDoubleClick { get; set; } = true;

        public Size DictionaryDesignerSize { get; set; } = new Size(400, 500);

        public bool LockTabControlRefresh { get; set; }
        public bool LockReportPreview { get; set; }
        public bool LockRefreshDesigner { get; set; }
        public bool UpdateAllComponents { get; set; }
        public bool IsCloudSaving { get; set; }
        public bool InplaceTextEditorActivated { get; set; }
        public int PreviousSelectedIndex { get; set; } = -1;

        /// <summary>
        /// The index of the HTML preview tab: it follows the preview tab.
        /// </summary>
        public int PageHtmlPreviewIndex => PagePreviewIndex + 1;

        /// <summary>
        /// The password of the report (.mrx), kept for its next save.
        /// </summary>
        public string ReportKey { get; set; }

        public object GoogleDocsEntry { get; set; }

        public StiWpfNodesMemory WpfNodesMemory { get; } = new StiWpfNodesMemory();

        public List<StiRecentFile> RecentFiles => StiRecent.Current.RecentFiles;
        #endregion

        #region IStiDesigner
        /// <summary>
        /// The control is the designer of its report (report.Designer); the window that hosts it is the designer's window.
        /// </summary>
        [Browsable(false)]
        public bool ShowInTaskbar
        {
            get => FindWindow()?.ShowInTaskbar ?? true;
            set
            {
                var window = FindWindow();
                if (window != null) window.ShowInTaskbar = value;
            }
        }

        /// <summary>
        /// A WPF designer has no WinForms MDI parent.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Forms.Form MdiParent { get; set; }

        [Browsable(false)]
        public bool TopLevel { get; set; } = true;

        /// <summary>
        /// The component is painted again on the next refresh.
        /// </summary>
        public void Invalidate(StiComponent component)
        {
            if (component != null && !ComponentsToUpdate.Contains(component))
                ComponentsToUpdate.Add(component);
        }

        public void ShowDesigner() => ShowDesigner(null);

        /// <summary>
        /// Shows the window that hosts the control (owned by the window given).
        /// </summary>
        public void ShowDesigner(object win32Window)
        {
            var window = FindWindow();
            if (window == null) return;
            if (win32Window is Window owner) window.Owner = owner;
            window.Show();
        }

        public System.Windows.Forms.DialogResult ShowDialogDesigner() => ShowDialogDesigner(null);

        /// <summary>
        /// Shows the window that hosts the control as a dialog; OK when it closes with a true result.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialogDesigner(object win32Window)
        {
            var window = FindWindow();
            if (window == null) return System.Windows.Forms.DialogResult.Cancel;
            if (win32Window is Window owner) window.Owner = owner;
            return window.ShowDialog() == true ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

        #region Methods.Invoke
        public void InvokeBuidingToolbox() => BuidingToolbox?.Invoke(this, EventArgs.Empty);

        public void InvokeResetingToolbox() => ResetingToolbox?.Invoke(this, EventArgs.Empty);

        public void InvokeRefreshDesigner() => RefreshDesigner?.Invoke(this, EventArgs.Empty);

        public void InvokeRefreshDictionary() => RefreshDictionary?.Invoke(this, EventArgs.Empty);

        public void InvokeRefreshStatusBar() => RefreshStatusBar?.Invoke(this, EventArgs.Empty);

        public void InvokeSelectedObjectsChanged() => SelectedObjectsChanged?.Invoke(this, EventArgs.Empty);

        public void InvokeClearingCompilerResults() => ClearingCompilerResults?.Invoke(this, EventArgs.Empty);

        public void InvokeShowingCompilerResults(CompilerResults results) => ShowingCompilerResults?.Invoke(results, EventArgs.Empty);

        public void InvokeShowingReportRenderingMessages() => ShowingReportRenderingMessages?.Invoke(this, EventArgs.Empty);

        public void InvokeShowingReportCheckerResults() => ShowingReportCheckerResults?.Invoke(this, EventArgs.Empty);

        public void InvokeRebuildDesigner() => RebuildDesigner?.Invoke(this, EventArgs.Empty);

        public void InvokeShowPreview() => ShowPreview?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Asks the listeners whether they show the preview themselves; true when one of them did (cancelled the
        /// designer's own preview).
        /// </summary>
        public bool InvokePreviewProcessing()
        {
            var e = new CancelEventArgs();
            PreviewProcessing?.Invoke(this, e);
            return e.Cancel;
        }

        /// <summary>
        /// Asks the listeners to save the report on the auto-save tick; true when one of them did.
        /// </summary>
        public bool InvokeProcessAutoSave()
        {
            var e = new HandledEventArgs();
            ProcessAutoSave?.Invoke(this, e);
            return e.Handled;
        }
        #endregion

        #region Methods.Selection
        /// <summary>
        /// Hands the selection of the current page (or the page itself when nothing on it is selected) to the property
        /// grid and tells the listeners.
        /// </summary>
        public void AddSelectedToPropertyGrid() => AddSelectedToPropertyGrid(false);

        public void AddSelectedToPropertyGrid(bool refreshAlways)
        {
            var page = Report?.GetCurrentPage();
            object[] objects;
            if (page == null)
                objects = new object[0];
            else
            {
                var selected = page.GetSelectedComponents();
                objects = selected.Count > 0 ? selected.ToList().Cast<object>().ToArray() : new object[] { page };
            }

            if (!refreshAlways && SelectedObjects != null && SelectedObjects.SequenceEqual(objects)) return;

            SelectedObjects = objects;
            InvokeSelectedObjectsChanged();
        }

        /// <summary>
        /// The style of the selected components becomes the current style (none when they differ or have none).
        /// </summary>
        public void GetStyleFromComponents()
        {
            var styles = SelectedComponentsOnPage.ToList().Select(c => c.ComponentStyle).Distinct().ToList();
            CurrentStyle = styles.Count == 1 && !string.IsNullOrEmpty(styles[0]) && Report != null ? Report.Styles[styles[0]] : null;
        }

        /// <summary>
        /// The components of the page are painted again on the next refresh.
        /// </summary>
        public void MarkAllComponentsAsInvalid()
        {
            UpdateAllComponents = true;
            ComponentsToUpdate.Clear();
        }

        /// <summary>
        /// The selected components are painted again on the next refresh.
        /// </summary>
        public void MarkSelectedComponentsAsInvalid()
        {
            foreach (StiComponent comp in SelectedComponentsOnPage)
            {
                if (!ComponentsToUpdate.Contains(comp))
                    ComponentsToUpdate.Add(comp);
            }
        }

        /// <summary>
        /// Shows the tab of the page.
        /// </summary>
        public void SelectTabPage(StiPage page)
        {
            if (Report == null || page == null) return;
            var index = Report.Pages.IndexOf(page);
            if (index >= 0 && index < tabControlDesigner.Items.Count)
                tabControlDesigner.SelectedIndex = index;
        }

        /// <summary>
        /// Orders the components of each page by their priority (bands first, as the engine renders them).
        /// </summary>
        public void SortItems()
        {
            if (Report == null) return;
            foreach (StiPage page in Report.Pages)
                page.SortByPriority();
        }

        /// <summary>
        /// Selects the component the checker's error names, on its page.
        /// </summary>
        public void ShowReportCheckerError(StiReportCheckerErrorParameters parameters)
        {
            var component = parameters?.Check?.Element as StiComponent;
            if (component?.Page == null || Report == null) return;

            SelectTabPage(component.Page);
            Report.CurrentPage = Report.Pages.IndexOf(component.Page);
            Report.GetCurrentPage().ResetSelection();
            component.Select();
            AddSelectedToPropertyGrid(true);
            Refresh();
        }

        /// <summary>
        /// The context menu's services (of the options) that serve the component on its kind of page.
        /// </summary>
        public StiServiceContainer GetComponentsContextServices(StiComponent component)
        {
            var page = component?.Page;
            var pageType = page == null ? StiPageType.Page
                : page.IsDashboard ? StiPageType.Dashboard
                : page.IsForm ? StiPageType.Form
                : page.IsScreen ? StiPageType.Screen
                : StiPageType.Page;

            var list = new StiServiceContainer();
            foreach (StiWpfCTService service in Services.GetServices(typeof(StiWpfCTService)))
            {
                if (service.ServiceEnabled && (service.PageType & pageType) != 0)
                    list.Add(service);
            }
            return list;
        }

        /// <summary>
        /// The engine's quick buttons of the component; the WPF designer draws its own (StiWpfQuickButton), so there
        /// are none of the engine's kind.
        /// </summary>
        public StiQuickButton[] GetQuickButtons(StiComponent component) => new StiQuickButton[0];

        /// <summary>
        /// The picture of a component type's toolbox button.
        /// </summary>
        public Image GetScaleImage(Type type)
        {
            var bitmap = StiServiceBitmapAttribute.GetImage(type);
            return new Image { Width = 16, Height = 16, Source = bitmap?.GetImageSource() };
        }

        /// <summary>
        /// Saves one undo point before a property of the selection is changed in the property grid.
        /// </summary>
        public void CreateUndoRedoProperty()
        {
            UndoRedoSave(StiLocalization.Get("PropertyMain", "Properties"), true);
        }

        public void ActivateHighlightComponentService(StiText highlightedComp, StiText draggingComponent, StiComponent labelComponent)
        {
            if (highlightComponentService == null)
                highlightComponentService = new StiHighlightComponentService(this);
            highlightComponentService.Activate(highlightedComp, draggingComponent, labelComponent);
        }

        public void ActivatePlacementComponentService(StiComponent component, StiComponent labelComponent)
        {
            if (placementComponentService == null)
                placementComponentService = new StiPlacementComponentService(this);
            placementComponentService.Activate(component, labelComponent);
        }

        /// <summary>
        /// Whether a new component at the rectangle lies inside the page's client area.
        /// </summary>
        private static bool CheckAddComponent(RectangleD rect, RectangleD clientRect)
        {
            return rect.Left >= clientRect.Left && rect.Top >= clientRect.Top &&
                   rect.Right <= clientRect.Right && rect.Bottom <= clientRect.Bottom;
        }
        #endregion

        #region Methods.File
        /// <summary>
        /// Asks to save a changed report before it is closed or replaced; true when the user cancels.
        /// </summary>
        public bool TestReportSave()
        {
            messageBoxResult = MessageBoxResult.None;
            if (Report == null || !Report.IsModified || dontAskSaveReportInDesigner || skipSaveReport) return false;

            messageBoxResult = StiMessageBox.Show(StiWindowHelper.FindWindow(this),
                StiLocalization.Get("Questions", "qnSaveChanges").Replace("{0}", Report.ReportName ?? string.Empty),
                StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            if (messageBoxResult == MessageBoxResult.Cancel) return true;
            if (messageBoxResult == MessageBoxResult.Yes)
                return !StiActions.MainMenu.InvokeReportSave(this);
            return false;
        }

        public void OpenFile(string path) => StiWpfReportOpenDialog.OpenReport(this, path);

        /// <summary>
        /// A report of the cloud cannot be opened: no cloud service is reached here.
        /// </summary>
        public void OpenRecentCloudFile(StiRecentFile recentFile)
        {
            StiMessageBox.Show(StiWindowHelper.FindWindow(this), StiLocalization.Get("Cloud", "NotLoggedIn"),
                StiLocalization.Get("FormDesigner", "title"), MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Rebuilds the dictionary panel from the report's dictionary.
        /// </summary>
        public void BuildDictionary() => InvokeRefreshDictionary();

        /// <summary>
        /// Deletes the file of the last HTML preview.
        /// </summary>
        public void DeleteHtmlReportFile()
        {
            try
            {
                if (!string.IsNullOrEmpty(HtmlReportFile) && System.IO.File.Exists(HtmlReportFile))
                    System.IO.File.Delete(HtmlReportFile);
            }
            catch (Exception ex)
            {
                StiLogService.Write(GetType(), ex);
            }
            HtmlReportFile = null;
        }

        /// <summary>
        /// Shows the report's file name in the title and the application menu.
        /// </summary>
        public void RefreshRibbonReportFile()
        {
            var window = StiWindowHelper.FindWindow(this);
            if (window == null || Report == null) return;

            var name = string.IsNullOrEmpty(ReportFileName) ? Report.ReportName : System.IO.Path.GetFileName(ReportFileName);
            window.Title = $"{name} - {StiLocalization.Get("FormDesigner", "title")}";
        }
        #endregion

        #region Methods.Settings
        /// <summary>
        /// Keeps the view options of the designer in the settings.
        /// </summary>
        public void SaveDesignerParam()
        {
            if (Report == null) return;

            StiSettings.Load();
            StiSettings.Set("Designer", "ShowGrid", Report.Info.ShowGrid);
            StiSettings.Set("Designer", "AlignToGrid", Report.Info.AlignToGrid);
            StiSettings.Set("Designer", "ShowHeaders", Report.Info.ShowHeaders);
            StiSettings.Set("Designer", "ShowRulers", Report.Info.ShowRulers);
            StiSettings.Set("Designer", "ShowOrder", Report.Info.ShowOrder);
            StiSettings.Set("Designer", "QuickInfoType", Report.Info.QuickInfoType.ToString());
            StiSettings.Set("Designer", "CreateLabel", CreateLabel);
            StiSettings.Set("Designer", "CreateFieldOnDoubleClick", CreateFieldOnDoubleClick);
            StiSettings.Save();
        }

        /// <summary>
        /// Starts or stops the auto-save timer as the designer's options say.
        /// </summary>
        public void SetAutoSaveMode()
        {
            DisableTimerAutoSave();
            if (Report == null || !Report.Info.EnableAutoSaveMode) return;

            timerAutoSave = new System.Windows.Forms.Timer
            {
                Interval = Math.Max(1, Report.Info.AutoSaveInterval) * 60000
            };
            timerAutoSave.Tick += TimerAutoSave_Tick;
            timerAutoSave.Enabled = true;
        }

        public void DisableTimerAutoSave()
        {
            if (timerAutoSave == null) return;
            timerAutoSave.Enabled = false;
            timerAutoSave.Tick -= TimerAutoSave_Tick;
            timerAutoSave.Dispose();
            timerAutoSave = null;
        }

        public Window FindWindow() => StiWindowHelper.FindWindow(this);

        /// <summary>
        /// Stops auto save, drops the HTML preview's file and the builder's tabs.
        /// </summary>
        private void DisposeDesigner()
        {
            DisableTimerAutoSave();
            DeleteHtmlReportFile();
            Builder.Dispose();
        }
        #endregion

        #region Methods.Localization
        /// <summary>
        /// Localizes the panels' headers again (the builder calls it after a new report).
        /// </summary>
        public void LocalizePanels()
        {
            foreach (StiWpfPanelService service in StiWpfPanelService.GetPanelServices(this))
                service.Localize();
        }

        public void Localize() => LocalizeDesigner();

        /// <summary>
        /// Localizes the ribbon, its tooltips and the panels.
        /// </summary>
        public void LocalizeDesigner()
        {
            LocalizeRibbon();
            LocalizeToolTip();
            LocalizePanels();
        }

        private void OnCustomerLocalizationChanged(EventArgs e)
        {
            LocalizeDesigner();
            InvokeRebuildDesigner();
        }

        private void LocalizeBarArrange()
        {
            this.ribbonBarArrange.Header = StiLocalization.Get("Toolbars", "ribbonBarArrange");
        }

        private void LocalizeBarPageSetup()
        {
            this.ribbonBarPageSetup.Header = StiLocalization.Get("Toolbars", "ribbonBarPageSetup");
        }

        private void LocalizeBarWatermarkText()
        {
            this.biWatermarkLabel.Text = StiLocalization.Get("PropertyMain", "Watermark");
        }

        private void LocalizeBarViewOptions()
        {
            this.ribbonBarViewOptions.Header = StiLocalization.Get("Toolbars", "ribbonBarViewOptions");
        }
        #endregion

        #region Methods.Ribbon
        private void RefreshRibbonClipboard()
        {
            var page = Report?.GetCurrentPage();
            var hasSelection = page != null && page.GetSelectedComponents().Count > 0;
            biCut.IsEnabled = hasSelection;
            biCopy.IsEnabled = hasSelection;
            biDelete.IsEnabled = hasSelection;
            biPaste.IsEnabled = Report != null;
        }

        private void RefreshRibbonFont()
        {
            if (Report == null || lockFontSize) return;
            var font = (Report.GetCurrentPage() as StiContainer)?.GetFont() as System.Drawing.Font;
            if (font == null) return;

            biFontBold.IsChecked = font.Bold;
            biFontItalic.IsChecked = font.Italic;
            biFontUnderline.IsChecked = font.Underline;
        }

        private void RefreshRibbonContentAlignment()
        {
            var text = SelectedComponentsOnPage.ToList().OfType<StiText>().FirstOrDefault();
            biContentAlignLeft.IsChecked = text != null && text.HorAlignment == StiTextHorAlignment.Left;
            biContentAlignCenter.IsChecked = text != null && text.HorAlignment == StiTextHorAlignment.Center;
            biContentAlignRight.IsChecked = text != null && text.HorAlignment == StiTextHorAlignment.Right;
            biContentAlignWidth.IsChecked = text != null && text.HorAlignment == StiTextHorAlignment.Width;
            biContentAlignTop.IsChecked = text != null && text.VertAlignment == StiVertAlignment.Top;
            biContentAlignMiddle.IsChecked = text != null && text.VertAlignment == StiVertAlignment.Center;
            biContentAlignBottom.IsChecked = text != null && text.VertAlignment == StiVertAlignment.Bottom;
            biWordWrap.IsChecked = text != null && text.WordWrap;
        }

        /// <summary>
        /// The licence panel stays hidden: no licence key is given, the designer runs as the trial.
        /// </summary>
        private void RefreshPanelUpdate()
        {
            panelUpdateLicense.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// No account service is reached here: the sign-in menu is not shown.
        /// </summary>
        private void UpdateLoginMenu()
        {
            if (loginControl != null)
                loginControl.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region Handlers.Ribbon
        private void ribbonApplicationButton2010_Checked(object sender, RoutedEventArgs e)
        {
            ribbonMainMenu2010Background.Visibility = Visibility.Visible;
            biGroupInfo2010.IsChecked = true;
        }

        private void ribbonApplicationButton2010_Unchecked(object sender, RoutedEventArgs e)
        {
            ribbonMainMenu2010Background.Visibility = Visibility.Collapsed;
        }

        private void ribbonApplicationBackButton2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
        }

        /// <summary>
        /// The groups of the application menu are exclusive: checking one unchecks the others.
        /// </summary>
        private void CheckAppGroup(System.Windows.Controls.Primitives.ToggleButton group)
        {
            foreach (var other in new System.Windows.Controls.Primitives.ToggleButton[] { biGroupInfo2010, biGroupNew2010, biGroupOpen2010, biGroupReportSaveAs2010 })
            {
                if (other != group) other.IsChecked = false;
            }
        }

        private void biGroupInfo2010_Checked(object sender, RoutedEventArgs e) => CheckAppGroup(biGroupInfo2010);

        private void biGroupNew2010_Checked(object sender, RoutedEventArgs e) => CheckAppGroup(biGroupNew2010);

        private void biGroupOpen2010_Checked(object sender, RoutedEventArgs e) => CheckAppGroup(biGroupOpen2010);

        private void biGroupInfo2010_Click(object sender, RoutedEventArgs e)
        {
            biGroupInfo2010.IsChecked = true;
        }

        private void biGroupNew2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportNew(this);
        }

        private void biGroupOpen2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportOpen(this);
        }

        private void biReportSave2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            biReportSave_Click(sender, e);
        }

        private void biReportSaveAs2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            biReportSaveAs_Click(sender, e);
        }

        private void biReportPreview_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportPreview(this);
        }

        private void biShare2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeShare(this);
        }

        private void biPublish2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokePublish(this);
        }

        private void biClose2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            biClose_Click(sender, e);
        }

        private void biOptions2010_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeOptions(this);
        }

        private void biHelp_Click(object sender, RoutedEventArgs e)
        {
            ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeSupportPage(this);
        }

        /// <summary>
        /// The licence cannot be updated here (no key is made); the button closes the panel.
        /// </summary>
        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            panelUpdateLicense.Visibility = Visibility.Collapsed;
        }

        private void ButtonCloseUpdateLicense_Click(object sender, RoutedEventArgs e)
        {
            panelUpdateLicense.Visibility = Visibility.Collapsed;
        }

        private void biQuickInfoNone_Click(object sender, RoutedEventArgs e)
        {
            biQuickInfoNone.IsChecked = true;
            biQuickInfoShowComponentsNames.IsChecked = false;
            biQuickInfoShowAliases.IsChecked = false;
            biQuickInfoShowContent.IsChecked = false;
            biQuickInfoShowFields.IsChecked = false;
            biQuickInfoShowFieldsOnly.IsChecked = false;
            biQuickInfoShowEvents.IsChecked = false;
            StiActions.ViewOptions.InvokeQuickInfoNone(this);
        }

        private void biQuickInfoShowComponentsNames_Click(object sender, RoutedEventArgs e)
        {
            biQuickInfoNone.IsChecked = false;
            biQuickInfoShowComponentsNames.IsChecked = true;
            biQuickInfoShowAliases.IsChecked = false;
            biQuickInfoShowContent.IsChecked = false;
            biQuickInfoShowFields.IsChecked = false;
            biQuickInfoShowFieldsOnly.IsChecked = false;
            biQuickInfoShowEvents.IsChecked = false;
            StiActions.ViewOptions.InvokeQuickInfoShowComponentsNames(this);
        }

        private void biWatermark_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokePageSetup(this);
        }

        private void biViewShowGrid_Click(object sender, RoutedEventArgs e) => StiActions.ViewOptions.InvokeShowGrid(this);
        private void biViewAlignToGrid_Click(object sender, RoutedEventArgs e) => StiActions.ViewOptions.InvokeAlignToGrid(this);
        private void biViewShowHeaders_Click(object sender, RoutedEventArgs e) => StiActions.ViewOptions.InvokeShowHeaders(this);
        private void biViewShowRulers_Click(object sender, RoutedEventArgs e) => StiActions.ViewOptions.InvokeShowRulers(this);
        private void biViewShowOrder_Click(object sender, RoutedEventArgs e) => StiActions.ViewOptions.InvokeShowOrder(this);

        private void biGridModeLines_Click(object sender, RoutedEventArgs e)
        {
            biGridModeLines.IsChecked = true;
            biGridModeDotes.IsChecked = false;
            StiActions.ViewOptions.InvokeGridModeLines(this);
        }

        private void biGridModeDotes_Click(object sender, RoutedEventArgs e)
        {
            biGridModeLines.IsChecked = false;
            biGridModeDotes.IsChecked = true;
            StiActions.ViewOptions.InvokeGridModeDots(this);
        }

        private void biAlignToGrid_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignToGrid(this);
        private void biAlignLeft_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignLeft(this);
        private void biAlignCenter_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignCenter(this);
        private void biAlignRight_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignRight(this);
        private void biAlignTop_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignTop(this);
        private void biAlignMiddle_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignMiddle(this);
        private void biAlignBottom_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeAlignBottom(this);
        private void biMakeSameSize_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMakeSameSize(this);
        private void biMakeSameWidth_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMakeSameWidth(this);
        private void biMakeSameHeight_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMakeSameHeight(this);
        private void biMakeHorizontalSpacingEqual_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMakeHorizontalSpacingEqual(this);
        private void biMakeVerticalSpacingEqual_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMakeVerticalSpacingEqual(this);
        private void biCenterHorizontally_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeCenterHorizontally(this);
        private void biCenterVertically_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeCenterVertically(this);
        private void biBringToFront_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeBringToFront(this);
        private void biSendToBack_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeSendToBack(this);
        private void biMoveForward_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMoveForward(this);
        private void biMoveBackward_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeMoveBackward(this);
        private void biLock_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeLock(this, biLock.IsChecked == true);
        private void biLink_Click(object sender, RoutedEventArgs e) => StiActions.Layout.InvokeLink(this, biLink.IsChecked == true);

        private void biMarginsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var page = Report?.GetCurrentPage();
            if (page == null) return;
            biMarginsNormal.IsChecked = false;
            biMarginsNarrow.IsChecked = false;
            biMarginsWide.IsChecked = false;
        }

        private void biOrientationMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var page = Report?.GetCurrentPage();
            biOrientationPortrait.IsChecked = page != null && page.Orientation == StiPageOrientation.Portrait;
            biOrientationLandscape.IsChecked = page != null && page.Orientation == StiPageOrientation.Landscape;
        }

        private void biColumnsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var page = Report?.GetCurrentPage();
            biColumnsOne.IsChecked = page != null && page.Columns <= 1;
            biColumnsTwo.IsChecked = page != null && page.Columns == 2;
            biColumnsThree.IsChecked = page != null && page.Columns == 3;
        }

        private void biPageSizeMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            var page = Report?.GetCurrentPage();
            if (page == null) return;
            foreach (var item in biPageSizeMenuItem.Items.OfType<MenuItem>())
                item.IsChecked = item.Tag is System.Drawing.Printing.PaperKind kind && kind == page.PaperSize;
        }
        #endregion
    }
}
