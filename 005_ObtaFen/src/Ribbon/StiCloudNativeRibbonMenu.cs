/*
 * Builds the slide-in File menu of a WPF report designer and hooks it into the designer control
 * passed to the constructor. The constructor localizes captions and reads recent files. When an
 * account is current, it also adds the account login panel, the notification dialogs and a Publish
 * button. It can then show a start screen whose report, path and recent-file events replace the
 * designer's report and remove the overlay. Init must be called after construction: it moves
 * panelApplication into the designer's ribbon border and adds the preview tab, whose selection
 * builds a native viewer on a later dispatcher pass. Checking the application button slides the
 * menu in and hides the designer, and the left-hand group buttons show one page at a time in the
 * right panel through CheckStateButtons.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base.Wizards;
using ObtaFen.Images;
using ObtaFen.Native;
//TMPusing ObtaFen.Tools;
using ObtaFen.Wizards;
using ObtaFen.Tools;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.Wpf;
using StiAccountMessageEventArgs = Stimulsoft.Base.Server.StiAccountMessageEventArgs;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudNativeRibbonMenu : UserControl
    {
        #region Fields
        /// <summary>
        /// Start-screen wizard control placed over panelApplication by CheckStartScreenMode. The
        /// report, path and recent-file handlers remove it from the panel once they have run.
        /// </summary>
        private Control controlStartScreen;
        /// <summary>
        /// Publish tab item created only when an account is current, so it stays null otherwise;
        /// Localize and DesignerControl_RefreshDesigner test for that.
        /// </summary>
        private StiRibbonTabItemAccountV2 publishButton;
        /// <summary>
        /// The designer's quick-access save button, taken in the constructor so its Click runs the
        /// account save action directly.
        /// </summary>
        private RibbonSmallButton quickButtonReportSave;
        /// <summary>
        /// Set by CheckCurrentAccount from the current account's factory. It is null when no
        /// account exists, which is why Localize calls it with a null-conditional.
        /// </summary>
        internal IStiLoginMenuControl loginMenuControl;
        /// <summary>
        /// Re-entrancy guard for CheckStateButtons. Setting IsChecked inside that method can raise
        /// Checked handlers that call it again; the flag makes those nested calls return at once,
        /// so the right panel is filled only by the outer call.
        /// </summary>
        private bool isLock = false;
        /// <summary>
        /// Lets InitWindowButtons subscribe to the window and caption buttons once, although it
        /// runs every time the menu opens.
        /// </summary>
        private bool isInitWindowButtons = false;
        /// <summary>
        /// Cached by OpenFilesControl and reused on each opening, unlike the Info, New, Save and
        /// Scheduler pages, which CheckStateButtons creates anew every time.
        /// </summary>
        private StiRibbon22OpenUserControl openFilesControl = null;
        /// <summary>
        /// Cached by SaveAsControl and reused, so the same Save As page instance is shown by both
        /// CheckStateButtons and RibbonApplicationButton_Checked.
        /// </summary>
        private StiRibbon22SaveAsUserControl saveAsControl = null;
        /// <summary>
        /// Viewer created by OnPreviewTick. TabPreview_Unchecked treats a non-null value as proof
        /// that a preview was shown before it copies the zoom back, then clears it.
        /// </summary>
        private StiNativeViewerControl nativeViewerWindow;
        #endregion

        #region Properties
        /// <summary>
        /// The designer this menu serves; assigned once in the constructor and used by every
        /// handler.
        /// </summary>
        internal StiDesignerControl DesignerControl { get; }

        /// <summary>
        /// Recent-file list; filled by Read in the constructor.
        /// </summary>
        internal StiRecentFileHelper RecentFiles { get; set; } = new StiRecentFileHelper();

        /// <summary>
        /// True from the moment the preview tab is selected until TabPreview_Unchecked resets it.
        /// </summary>
        public bool IsPreviewMode { get; private set; }

        /// <summary>
        /// Creates the open page on first access and returns the same instance afterwards, so its
        /// state survives between menu openings.
        /// </summary>
        private StiRibbon22OpenUserControl OpenFilesControl
        {
            get
            {
                if (this.openFilesControl == null)
                    this.openFilesControl = new StiRibbon22OpenUserControl(this);

                return this.openFilesControl;
            }
        }

        /// <summary>
        /// Creates the Save As page on first access and returns the same instance afterwards.
        /// </summary>
        private StiRibbon22SaveAsUserControl SaveAsControl
        {
            get
            {
                if (this.saveAsControl == null)
                    this.saveAsControl = new StiRibbon22SaveAsUserControl(this);

                return this.saveAsControl;
            }
        }

        /// <summary>
        /// One-shot request read by RibbonApplicationButton_Checked. When it is true at the next
        /// opening, the menu shows the Save As page on its This PC tab and resets the flag to
        /// false.
        /// </summary>
        internal bool IsSaveAsRibbonMode { get; set; }
        #endregion

        #region Methods
        public StiCloudNativeRibbonMenu(StiDesignerControl designerControl, bool startScreen)
        {
            this.InitializeComponent();
            this.DesignerControl = designerControl;

            // Outside a StiRibbonWindowV2 owner, the back button gets a fixed margin of 23 on the
            // left, 30 on top and 12 on the bottom.
            if (!(designerControl.Parameters.OwnerWindow is StiRibbonWindowV2))
            {
                this.ribbonApplicationBackButtonInternal.Margin = new Thickness(23, 30, 0, 12);
            }

            // The scheduler group shows only when both hold: the designer app is running and
            // scheduler settings exist.
            this.biGroupScheduler.Visibility = StiDesignerAppStatus.IsRunning && StiTaskSchedulerSettings.Current != null ? Visibility.Visible : Visibility.Collapsed;
            this.biGroupOpen.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuReportOpen.ToVisibility();
            this.biGroupReportSave.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuReportSave.ToVisibility();

            // The toolbar save button calls InvokeReportSave directly. The menu's Save item first
            // checks ReportNeverSaved and the account state.
            this.quickButtonReportSave = designerControl.quickButtonReportSave;
            this.quickButtonReportSave.Click += this.QuickButtonReportSave_Click;

            // Runs before CheckCurrentAccount, so loginMenuControl and publishButton are still
            // null here and Localize skips them. CheckCurrentAccount sets the Publish header
            // itself.
            this.Localize();
            this.RecentFiles.Read();
            this.DoScale();
            this.CheckCurrentAccount();

            // The start screen is considered only when requested, and CheckStartScreenMode itself
            // still requires a current account.
            if (startScreen)
            {
                this.CheckStartScreenMode();
            }
        }

        /// <summary>
        /// Refreshes every caption from StiLocalization and can be called again after a language
        /// change. Menu texts are stripped of "&amp;" accelerator marks and "..." ellipses, so
        /// "&amp;Open..." becomes "Open".
        /// </summary>
        public void Localize()
        {
            this.ribbonApplicationButton.Content = StiLocalization.Get("PropertyMain", "File");

            this.biGroupInfo2010Label.Text = StiLocalization.Get("ReportInfo", "Info");
            this.biReportOpenLabel.Text = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biGroupNewLabel.Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSaveLabel.Text = StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSaveAsLabel.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biShareLabel.Text = StiLocalization.Get("Cloud", "ButtonShare");
            this.biPublishLabel.Text = StiLocalization.Get("Buttons", "Publish");
            this.biCloseLabel.Text = StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biOptionsLabel.Text = StiLocalization.Get("MainMenu", "menuToolsOptions").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biAboutLabel.Text = StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biHelp2010Label.Text = StiLocalization.Get("Buttons", "Help").Replace("&", string.Empty).Replace("...", string.Empty);
            this.biReportSchedulerLabel.Text = StiLocalization.Get("Scheduler", "Schedule");

            this.biGroupInfo2010Label.Text = StiLocalization.Get("ReportInfo", "Info");

            this.tabPreview.Header = StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", string.Empty).Replace("...", string.Empty);
            // The language button shows the upper-cased culture name, so a culture name "de" is
            // shown as "DE".
            this.biSelectLanguage.Header = StiLocalization.CultureName.ToUpperInvariant();

            // Only pages that already exist are relocalized; a page created later reads the
            // current language when it is built.
            this.openFilesControl?.Localize();

            this.loginMenuControl?.Localize();

            if (this.publishButton != null)
                this.publishButton.Header = StiLocalization.Get("Buttons", "Publish");
        }

        /// <summary>
        /// Loads the white icons of the Info, New and Open group headers.
        /// </summary>
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.biGroupInfoIcon, StiDesignerWpfImages.Actions.HomeWhite(), false);
            StiDesignerWpfImages.InitImage(this.biGroupNewIcon, StiDesignerWpfImages.Actions.ReportWhite(), false);
            StiDesignerWpfImages.InitImage(this.biGroupOpenIcon, StiDesignerWpfImages.Actions.FolderWhite(), false);
        }

        /// <summary>
        /// Does nothing without a current account. The stored DesignerWpf/StartScreen setting,
        /// "Welcome" by default, selects the case: Welcome shows the wizard overlay, BlankReport
        /// and BlankDashboard assign a new empty report, and any other value leaves the designer
        /// unchanged.
        /// </summary>
        private void CheckStartScreenMode()
        {
            if (StiAccountSettings.CurrentAccount == null)
                return;

            var settingStart = StiSettings.GetStr("DesignerWpf", "StartScreen", "Welcome");
            switch (settingStart)
            {
                case "Welcome":
                    {
                        var wizardStartScreenControl = StiWizardsCreater.GetWizardStartScreenControl(false, this.DesignerControl);
                        // When the wizard factory returns null, no overlay is shown and the
                        // designer stays as it is.
                        if (wizardStartScreenControl != null)
                        {
                            // The control gets the host window's native handle only when a window
                            // is found; otherwise the property keeps its prior value.
                            var rootWindow = StiWindowHelper.FindWindow(this);
                            if (rootWindow != null)
                                wizardStartScreenControl.IntPtrParentControl = new WindowInteropHelper(rootWindow).Handle;

                            this.controlStartScreen = wizardStartScreenControl as Control;
                            // Spanning three rows and three columns lays the overlay over the
                            // menu's grid cells in panelApplication.
                            Grid.SetRowSpan(this.controlStartScreen, 3);
                            Grid.SetColumnSpan(this.controlStartScreen, 3);
                            this.panelApplication.Children.Add(this.controlStartScreen);

                            // These subscriptions connect the overlay to the handlers in the
                            // StartScreen region. Those handlers replace the report or control the
                            // root window.
                            wizardStartScreenControl.ReportChanged += this.WizardStartScreenControl_ReportChanged;
                            wizardStartScreenControl.ReportPathChanged += this.WizardStartScreenControl_ReportPathChanged;
                            wizardStartScreenControl.RecentFileChanged += this.WizardStartScreenControl_RecentFileChanged;
                            wizardStartScreenControl.ButtonCloseClick += this.WizardStartScreenControl_ButtonCloseClick;
                            wizardStartScreenControl.ButtonMinimizeClick += this.WizardStartScreenControl_ButtonMinimizeClick;
                            wizardStartScreenControl.ButtonMaximizeClick += this.WizardStartScreenControl_ButtonMaximizeClick;
                        }
                    }
                    break;

                case "BlankReport":
                    this.DesignerControl.Report = new StiReport();
                    break;

                case "BlankDashboard":
                    this.DesignerControl.Report = StiReport.CreateNewDashboard();
                    break;
            }
        }

        /// <summary>
        /// Runs only when an account is current. It captures the host window handle once, at
        /// construction. If no window is found or the lookup throws, the handle stays IntPtr.Zero,
        /// and both event lambdas below reuse that captured value.
        /// </summary>
        private void CheckCurrentAccount()
        {
            if (StiAccountSettings.CurrentAccount != null)
            {
                var windowHandle = IntPtr.Zero;
                try
                {
                    var rootWindow = StiWindowHelper.FindWindow(this);
                    if (rootWindow != null)
                        windowHandle = new WindowInteropHelper(rootWindow).Handle;
                }
                catch
                {
                    windowHandle = IntPtr.Zero;
                }

                // The login control comes from the account's own factory. It is added to
                // panelRight only when it is a WPF UIElement.
                this.loginMenuControl = StiAccountSettings.CurrentAccount.AccountCreater.GetLoginMenuContol();
                this.loginMenuControl.CheckThemeState();

                var wpfLoginMenuContol = this.loginMenuControl as UIElement;
                if (wpfLoginMenuContol != null)
                    this.panelRight.Children.Add(wpfLoginMenuContol);

                // Shows incoming notifications as a dialog for the captured handle. It logs out
                // when any message carries the blacklisted or user-not-found ident. All exceptions
                // are swallowed, so a failing dialog does not propagate back to the code that
                // raised the account event.
                StiAccountSettings.CurrentAccount.ShowNewNotifications += (sender, arg) =>
                {
                    try
                    {
                        var collArg = arg as StiAccountNotificationCollectionEventArgs;
                        if (collArg == null)
                            return;

                        var messageWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetNotificationCollectionWindow(collArg);
                        messageWindow.ShowDialog(windowHandle);

                        // Any one matching message is enough; for example, three notices with one
                        // user-not-found notice still log the user out after the dialog closes.
                        if (collArg.Messages.Any(m => m.Message.Ident == StiNoticeIdent.BlacklistedReason || m.Message.Ident == StiNoticeIdent.UserWasNotFoundReason))
                            StiAccountSettings.CurrentAccount?.Logout();
                    }
                    catch
                    {
                    }
                };

                // Same pattern for a single message, but without any logout.
                StiAccountSettings.CurrentAccount.ShowNewMessage += (sender, arg) =>
                {
                    try
                    {
                        var collArg = arg as StiAccountMessageEventArgs;
                        if (collArg == null)
                            return;

                        var messageWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetMessageWindow(collArg);
                        messageWindow.ShowDialog(windowHandle);
                    }
                    catch
                    {
                    }
                };

                this.biPublish.Visibility = Visibility.Visible;
                this.biShare.Visibility = Visibility.Visible;

                // Tab item used as a button. Its Checked handler sets IsChecked back to false at
                // once, so it never stays selected and can be clicked again. It publishes only if
                // an account is still current when clicked.
                this.publishButton = new StiRibbonTabItemAccountV2
                {
                    Header = StiLocalization.Get("Buttons", "Publish")
                };
                this.publishButton.Checked += (a, b) =>
                {
                    this.publishButton.IsChecked = false;

                    if (StiAccountSettings.CurrentAccount != null)
                        StiCloudActions.Native.MainMenu.InvokePublish(this.DesignerControl);
                };

                // Index 0 puts Publish before the login control added above.
                this.panelRight.Children.Insert(0, this.publishButton);

                // Keeps Publish enabled only while the designer holds a report.
                this.DesignerControl.RefreshDesigner += this.DesignerControl_RefreshDesigner;
            }
        }

        /// <summary>
        /// Called on every designer refresh; disables Publish when Report is null.
        /// </summary>
        private void DesignerControl_RefreshDesigner(object sender, EventArgs e)
        {
            if (this.publishButton != null)
                this.publishButton.IsEnabled = this.DesignerControl.Report != null;
        }

        /// <summary>
        /// Must run after construction. Clearing panelRoot detaches panelApplication from this
        /// control, because a WPF element can have only one visual parent. Then it can become the
        /// ribbon border's tab content. The preview tab is appended to the designer's tab control,
        /// and its selection changes drive OnTabsSelectionChanged.
        /// </summary>
        public void Init()
        {
            this.panelRoot.Children.Clear();

            this.DesignerControl.ribbonWindowBorder.TabControlContent = this.panelApplication;

            this.DesignerControl.ribbonTabControl.Items.Add(this.tabPreview);
            this.DesignerControl.ribbonTabControl.SelectionChanged += this.OnTabsSelectionChanged;
        }

        /// <summary>
        /// Rebuilds the language dropdown from the localization directory each time it opens. The
        /// 100 ms await lets the progress indicator show before the file scan runs. Any exception
        /// ends the build silently with whatever items were already added. The progress indicator
        /// is turned off afterwards in every case.
        /// </summary>
        private async Task BuildSelectLanguageMenuItemAsync()
        {
            this.biSelectLanguageContent.Children.Clear();

            this.progressLanguage.IsActive = true;
            await Task.Delay(100);

            try
            {
                // The Default item has no Tag, which SelectLanguage_Click reads as a reset to the
                // built-in language. It is checked when Localization is an empty string.
                var defaultButton = new StiMenuItem { Header = StiLocalization.Get("FormOptions", "Default") };
                defaultButton.Click += this.SelectLanguage_Click;
                defaultButton.IsChecked = StiLocalization.Localization == string.Empty;
                this.biSelectLanguageContent.Children.Add(defaultButton);

                var path = StiOptions.Localization.GetDirectory();
                var di = new DirectoryInfo(path);

                if (di.Exists)
                {
                    // Skips files whose names contain ".ext" or "server."; every other file in the
                    // directory is tried as a language.
                    var fileInfos = di.GetFiles().Where(f => !f.Name.Contains(".ext") && !f.Name.Contains("server."));

                    this.biSelectLanguageContent.Children.Add(new StiHorizontalDotSeparator());

                    var menuItems = new List<StiMenuItem>();

                    foreach (var fileInfo in fileInfos)
                    {
                        // Files for which GetParam yields no language code get no item. Each item
                        // keeps its file name in Tag and is checked when that name equals the
                        // current Localization.
                        StiLocalization.GetParam(fileInfo.FullName, out var lang, out var name, out var translators, path);
                        if (!string.IsNullOrEmpty(lang))
                        {
                            var menuItem = new StiMenuItem
                            {
                                Header = name,
                                IsChecked = fileInfo.Name == StiLocalization.Localization,
                                Tag = fileInfo.Name
                            };
                            menuItem.Click += this.SelectLanguage_Click;

                            menuItems.Add(menuItem);
                        }
                    }

                    foreach (var menu in menuItems.OrderBy(x => x.Name))
                    {
                        this.biSelectLanguageContent.Children.Add(menu);
                    }
                }
            }
            catch
            {
            }

            this.progressLanguage.IsActive = false;
        }

        /// <summary>
        /// Items that need a report are disabled when Report is null and enabled otherwise. The
        /// StiOptions visibility switches are applied only while a report exists, so with no report
        /// the earlier visibility stays. The quick buttons are updated in both cases.
        /// </summary>
        internal void UpdateControlsState()
        {
            if (this.DesignerControl.Report == null)
            {
                this.biGroupInfo.IsEnabled = false;
                this.biGroupReportSave.IsEnabled = false;
                this.biGroupReportSaveAs.IsEnabled = false;
                this.biClose.IsEnabled = false;
                this.biOptions.IsEnabled = false;
                this.biPublish.IsEnabled = false;
                this.biShare.IsEnabled = false;
            }
            else
            {
                this.biGroupInfo.IsEnabled = true;
                this.biGroupReportSave.IsEnabled = true;
                this.biGroupReportSaveAs.IsEnabled = true;
                this.biClose.IsEnabled = true;
                this.biOptions.IsEnabled = true;
                this.biPublish.IsEnabled = true;
                this.biShare.IsEnabled = true;

                this.biClose.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuClose ? Visibility.Visible : Visibility.Collapsed;
                this.biOptions.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuOptions ? Visibility.Visible : Visibility.Collapsed;
                this.biGroupReportSaveAs.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuReportSaveAs ? Visibility.Visible : Visibility.Collapsed;
                this.ribbonApplicationButton.Visibility = StiOptions.Designer.Ribbon.ShowOfficeButton ? Visibility.Visible : Visibility.Collapsed;
                this.biGroupNew.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuNew ? Visibility.Visible : Visibility.Collapsed;
                this.biAbout.Visibility = StiOptions.Designer.Ribbon.ShowAbout ? Visibility.Visible : Visibility.Collapsed;
                this.biHelp2010.Visibility = StiOptions.Designer.Ribbon.ShowMainMenuHelp ? Visibility.Visible : Visibility.Collapsed;
            }

            // Passes whether a report exists, so the toolbar matches the menu state.
            this.DesignerControl.UpdateQuickButtonsState(this.DesignerControl.Report != null);
        }

        /// <summary>
        /// Radio-style selection among the six group buttons: it clears their checks, checks the
        /// chosen one and replaces the right panel with that group's page. The isLock guard makes
        /// nested calls, raised by the IsChecked changes below, return immediately.
        /// </summary>
        private void CheckStateButtons(RibbonGroupMenuItem2010 checkedButtons)
        {
            if (this.isLock) return;
            this.isLock = true;

            if (this.biGroupInfo != null) this.biGroupInfo.IsChecked = false;
            if (this.biGroupScheduler != null) this.biGroupScheduler.IsChecked = false;
            if (this.biGroupOpen != null) this.biGroupOpen.IsChecked = false;
            if (this.biGroupNew != null) this.biGroupNew.IsChecked = false;
            if (this.biGroupReportSave != null) this.biGroupReportSave.IsChecked = false;
            if (this.biGroupReportSaveAs != null) this.biGroupReportSaveAs.IsChecked = false;

            checkedButtons.IsChecked = true;
            // Clearing first keeps exactly one page in the right panel. Only one of the
            // comparisons below can match, because each tests a different button.
            this.rightPanelContent.Children.Clear();

            // Scheduler, Info, New and Save pages are created anew on each call; Open and Save As
            // reuse their cached instances.
            if (checkedButtons == this.biGroupScheduler)
                this.rightPanelContent.Children.Add(new StiRibbon22SchedulerControl(this));

            if (checkedButtons == this.biGroupInfo)
                this.rightPanelContent.Children.Add(new StiRibbon22InfoUserControl(this));

            if (checkedButtons == this.biGroupOpen)
                this.rightPanelContent.Children.Add(this.OpenFilesControl);

            if (checkedButtons == this.biGroupNew)
                this.rightPanelContent.Children.Add(new StiRibbon22NewUserControl(this));

            if (checkedButtons == this.biGroupReportSave)
                this.rightPanelContent.Children.Add(new StiNativeMenuItem2013SaveUserControl(this));

            if (checkedButtons == this.biGroupReportSaveAs)
                this.rightPanelContent.Children.Add(this.SaveAsControl);

            this.isLock = false;
        }
        #endregion

        #region StartScreen
        /// <summary>
        /// Toggles the root window: Maximized becomes Normal, and any other state becomes
        /// Maximized. Does nothing when there is no root window.
        /// </summary>
        private void WizardStartScreenControl_ButtonMaximizeClick(object sender, EventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd == null)
                return;

            if (wnd.WindowState == WindowState.Maximized)
                wnd.WindowState = WindowState.Normal;
            else
                wnd.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Minimizes the root window when there is one.
        /// </summary>
        private void WizardStartScreenControl_ButtonMinimizeClick(object sender, EventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd == null)
                return;

            wnd.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Closes the root window when there is one; the overlay itself is not removed here.
        /// </summary>
        private void WizardStartScreenControl_ButtonCloseClick(object sender, EventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd == null)
                return;

            wnd.Close();
        }

        /// <summary>
        /// Sender is the created report and e describes how it was created. A sender that is not a
        /// StiReport changes nothing but still removes the overlay.
        /// </summary>
        private void WizardStartScreenControl_ReportChanged(object sender, EventArgs e)
        {
            var arg = e as StiCreatedReportEventArgs;
            var report = sender as StiReport;
            if (report != null)
            {
                // For a blank report not made by the data wizard, the current designer report and
                // the new one are both passed to StiDictionaryInitializer before the swap.
                if (arg != null && arg.IsBlankReport() && !arg.IsNewReportFromDataWizard)
                    StiDictionaryInitializer.Initialize(this.DesignerControl.Report, report);

                report.Dictionary.Synchronize();
                this.DesignerControl.Report = report;

                // A report from the data wizard gets a data band bound to its first data source.
                // It is placed on the current page and then handed to the placement wizard.
                if (arg != null && arg.IsNewReportFromDataWizard)
                {
                    var dataSource = report.Dictionary.DataSources.ToList().FirstOrDefault();
                    var page = this.DesignerControl.Report.GetCurrentPage();

                    var dataBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;
                    dataBand.DataSourceName = StiNameValidator.CorrectName(dataSource.Name, this.DesignerControl.Report, false);

                    // The band name base is the localized band name or "Data", followed by the
                    // source name. A source "Orders" without localized names gives "DataOrders",
                    // which StiNameCreation.CreateName turns into the final name.
                    var text = this.DesignerControl.Report.Info.GenerateLocalizedName ? dataBand.LocalizedName + dataBand.DataSourceName : "Data" + dataBand.DataSourceName;

                    dataBand.Name = StiNameCreation.CreateName(this.DesignerControl.Report, text, false, false, true);

                    page.Components.Add(dataBand);

                    var selectToolService = this.DesignerControl.CurrentTool as StiCloudSelectToolService;
                    selectToolService?.CheckSize(dataBand);

                    // The band is made dockable after CheckSize, which the select tool runs only
                    // when it is a StiCloudSelectToolService.
                    dataBand.Dockable = true;

                    var wnd = new StiCloudDataBandPlacementWizardWindow(DesignerControl, dataBand)
                    {
                        Owner = this.DesignerControl.Parameters.GetRootWindow()
                    };
                    wnd.ShowDialog();

                    // Choosing Table in the wizard replaces the band with the wizard's table and
                    // sizes its cells to their content; any other choice keeps the band.
                    if (wnd.PlacementCompanent == StiPlacementCompanentWizard.Table)
                    {
                        page.Components.Remove(dataBand);

                        var table = wnd.Table;

                        page.Components.Add(table);
                        table.AutoSizeCells();
                    }

                    this.DesignerControl.Refresh();
                }
            }
            this.panelApplication.Children.Remove(this.controlStartScreen);
        }

        /// <summary>
        /// Sender's ToString is the chosen file path. Only .mrt, .mrz and .mrx endings are opened,
        /// and the check is case-sensitive, so "A.MRT" falls through. Other paths just remove the
        /// overlay. A listed extension whose file does not exist returns early and leaves the
        /// overlay shown.
        /// </summary>
        private void WizardStartScreenControl_ReportPathChanged(object sender, EventArgs e)
        {
            var path = sender.ToString();

            var report = StiActivator.CreateObject(StiOptions.Engine.BaseReportType) as StiReport;
            if (path.EndsWith(".mrt", StringComparison.InvariantCulture) ||
                path.EndsWith(".mrz", StringComparison.InvariantCulture) ||
                path.EndsWith(".mrx", StringComparison.InvariantCulture))
            {
                if (!File.Exists(path))
                    return;

                var loaded = false;
                try
                {
                    // On success the window title becomes the file name without extension plus the
                    // localized designer title, so "Sales.mrt" gives "Sales - " followed by that
                    // title.
                    loaded = StiCloudReportOpenDialog.OpenReportInternal(this.DesignerControl, path);
                    if (loaded)
                    {
                        var fileInfo = new FileInfo(path);
                        this.DesignerControl.WindowTitle = Path.GetFileNameWithoutExtension(fileInfo.Name) + " - " + StiLocalization.Get("FormDesigner", "title");
                    }
                }
                catch (Exception ex)
                {
                    // Open failures are shown to the user rather than rethrown, and the finally
                    // block below still runs.
                    StiExceptionProvider.Show(ex);
                }
                finally
                {
                    // When the activator returned a StiReport, the designer report's dictionary is
                    // reconnected, the report rebuilt and the toolbox refreshed, whether or not
                    // the open succeeded.
                    if (report != null)
                    {
                        this.DesignerControl.Report.Dictionary.Connect(false);
                        this.DesignerControl.Builder.BuildReport();
                        this.DesignerControl.InvokeBuidingToolbox();
                    }
                }

                // The global loaded event fires only after a successful open.
                if (loaded)
                    StiOptions.Engine.GlobalEvents.InvokeLoadedReportInDesigner(this.DesignerControl);
            }

            this.panelApplication.Children.Remove(this.controlStartScreen);
        }

        /// <summary>
        /// Awaits the recent-file open before removing the overlay. The method is async void, so
        /// its caller does not wait for it.
        /// </summary>
        private async void WizardStartScreenControl_RecentFileChanged(object sender, EventArgs e)
        {
            var recent = sender as StiRecentFile;
            await StiCloudActions.Native.MainMenu.InvokeRecentFileAsync(this.DesignerControl, recent);
            this.panelApplication.Children.Remove(this.controlStartScreen);
        }
        #endregion

        #region Handlers::Menu
        /// <summary>
        /// Closes the language dropdown first. An empty Tag, which only the Default item has,
        /// clears the localization and its saved file name, relocalizes the designer and returns
        /// without rebuilding the list.
        /// </summary>
        private async void SelectLanguage_Click(object sender, RoutedEventArgs e)
        {
            this.biSelectLanguage.IsChecked = false;

            var button = sender as StiMenuItem;
            var tag = button.Tag as string;

            if (string.IsNullOrEmpty(tag))
            {
                StiLocalization.Localization = string.Empty;
                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();
                this.DesignerControl.Localize();

                return;
            }

            var path = StiOptions.Localization.GetDirectory();

            // Only the file name part of the tag is used; it must still yield a language code from
            // GetParam, otherwise nothing changes.
            tag = Path.GetFileName(tag);

            StiLocalization.GetParam(tag, out var lang, out var name, out var translators, path);
            if (string.IsNullOrEmpty(lang))
                return;

            StiLocalization.Localization = tag;
            // Stored settings are reloaded, the file name is set and saved, the designer is
            // relocalized and the list is rebuilt so the check mark moves to the new item.
            StiSettings.Load();
            StiSettings.Set("Localization", "FileName", tag);
            StiSettings.Save();
            this.DesignerControl.Localize();

            await this.BuildSelectLanguageMenuItemAsync();
        }

        /// <summary>
        /// Shifts the ribbon tabs right by the button width plus 7, so a 60-wide button gives a
        /// left padding of 67.
        /// </summary>
        private void RibbonApplicationButton_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.DesignerControl == null)
                return;

            this.DesignerControl.ribbonWindowBorder.TabControl.Padding = new Thickness(e.NewSize.Width + 7, 0, 0, 0);
        }

        /// <summary>
        /// Opening the menu leaves the preview by selecting tab 0. It then clears the right panel,
        /// swaps the button for the menu background and slides the background in from -170 to 0
        /// over 0.3 s with an ease-out curve. The designer panel and language selector are hidden
        /// while the menu is open.
        /// </summary>
        private void RibbonApplicationButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.tabPreview.IsSelected)
            {
                this.DesignerControl.ribbonTabControl.SelectedIndex = 0;
            }

            this.rightPanelContent.Children.Clear();

            this.ribbonMainMenuBackground.Visibility = Visibility.Visible;
            this.ribbonApplicationButton.Visibility = Visibility.Collapsed;

            this.InitWindowButtons();

            var animation = new ThicknessAnimation
            {
                From = new Thickness(-170, 0, 0, 0),
                To = new Thickness(0),
                Duration = new Duration(TimeSpan.FromSeconds(0.3)),
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
            };

            this.ribbonMainMenuBackground.BeginAnimation(MarginProperty, animation);
            this.DesignerControl.designerRootPanel.Visibility = Visibility.Hidden;
            this.biSelectLanguage.Visibility = Visibility.Hidden;

            // Every group starts unchecked, so the check set below is a real change.
            this.biGroupInfo.IsChecked = false;
            this.biGroupNew.IsChecked = false;
            this.biGroupOpen.IsChecked = false;
            this.biGroupReportSave.IsChecked = false;
            this.biGroupScheduler.IsChecked = false;
            this.biGroupInfo.IsChecked = false;
            this.biGroupNew.IsChecked = false;

            // A pending Save As request shows the cached Save As page directly on its This PC tab;
            // otherwise Open is the default group.
            if (IsSaveAsRibbonMode)
            {
                this.IsSaveAsRibbonMode = false;

                this.biGroupOpen.IsChecked = false;
                this.biGroupReportSaveAs.IsChecked = true;
                this.rightPanelContent.Children.Add(this.SaveAsControl);
                this.SaveAsControl.tabControl.SelectedItem = this.SaveAsControl.tabItemThisPC;
            }
            else
            {
                this.biGroupOpen.IsChecked = true;
                this.biGroupReportSaveAs.IsChecked = false;
            }

            // Focus goes to the background so its PreviewKeyDown receives Escape.
            this.ribbonMainMenuBackground.Focus();

            this.UpdateControlsState();
        }

        /// <summary>
        /// Closing slides the menu back out to -170 over 250 ms. The designer and language selector
        /// are shown at once, and the background is collapsed only when the animation completes, so
        /// the slide stays visible.
        /// </summary>
        private void RibbonApplicationButton_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.biGroupNew.IsChecked == true)
            {
                this.biGroupNew.IsChecked = false;
            }

            var animation = new ThicknessAnimation
            {
                From = new Thickness(0),
                To = new Thickness(-170, 0, 0, 0),
                Duration = new Duration(TimeSpan.FromMilliseconds(250))
            };
            animation.Completed += this.AnimationHide_Completed;

            this.ribbonMainMenuBackground.BeginAnimation(MarginProperty, animation);
            this.DesignerControl.designerRootPanel.Visibility = Visibility.Visible;
            this.biSelectLanguage.Visibility = Visibility.Visible;
        }

        private void AnimationHide_Completed(object sender, EventArgs e)
        {
            this.ribbonMainMenuBackground.Visibility = Visibility.Collapsed;
            this.ribbonApplicationButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Escape is always marked handled. When the Open page is showing, its CheckEscape gets the
        /// key first; true means the page used it and the menu stays open. Otherwise the menu
        /// closes.
        /// </summary>
        private void RibbonMainMenuBackground_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                if (this.biGroupOpen.IsChecked == true && this.rightPanelContent.Children.Count > 0)
                {
                    var openFilesUserControl = this.rightPanelContent.Children[0] as StiRibbon22OpenUserControl;
                    if (openFilesUserControl != null && openFilesUserControl.CheckEscape())
                        return;
                }

                this.ribbonApplicationButton.IsChecked = false;
            }
        }

        private void RibbonApplicationBackButton_Click(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
        }

        /// <summary>
        /// The Info pair is wired the other way round from the other groups: Click runs
        /// CheckStateButtons and Checked only keeps the button checked.
        /// </summary>
        private void biGroupInfo2010_Checked(object sender, RoutedEventArgs e)
        {
            this.biGroupInfo.IsChecked = true;
        }

        private void biGroupInfo2010_Click(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        /// <summary>
        /// For New, Scheduler and Open, Click only sets IsChecked; the matching Checked handler
        /// then runs CheckStateButtons.
        /// </summary>
        private void biGroupNewClick(object sender, RoutedEventArgs e)
        {
            this.biGroupNew.IsChecked = true;
        }

        private void biGroupNewChecked(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        /// <summary>
        /// Opens a report through the shared cloud action.
        /// </summary>
        private void QuickButtonReportOpen_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokeReportOpen(this.DesignerControl);
        }

        private void biGroupScheduler_Click(object sender, RoutedEventArgs e)
        {
            this.biGroupScheduler.IsChecked = true;
        }

        private void biGroupScheduler_Checked(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        private void biGroupOpen_Click(object sender, RoutedEventArgs e)
        {
            this.biGroupOpen.IsChecked = true;
        }

        private void biGroupOpen_Checked(object sender, RoutedEventArgs e)
        {
            this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
        }

        private void QuickButtonReportSave_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Native.MainMenu.InvokeReportSave(this.DesignerControl);
        }

        /// <summary>
        /// A report never saved goes to Save As instead. Otherwise the menu closes, and the 500 ms
        /// wait outlasts the 250 ms slide-out. With an account, the activation, trial and product
        /// checks must all pass in that order, and the first failure aborts the save.
        /// </summary>
        private async void biReportSaveClick(object sender, RoutedEventArgs e)
        {
            if (this.DesignerControl.ReportNeverSaved)
            {
                // biGroupReportSaveAs is passed as the sender, so with an account
                // CheckStateButtons selects the Save As page.
                this.biReportSaveAsClick(this.biGroupReportSaveAs, null);
                return;
            }

            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);

            if (StiAccountSettings.CurrentAccount != null)
            {
                var windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this.DesignerControl)).Handle;

                //Always check yet
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result)
                    return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result)
                    return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result)
                    return;
            }

            StiCloudActions.Native.MainMenu.InvokeReportSave(this.DesignerControl);
        }

        /// <summary>
        /// With an account, Save As is a page inside the menu; without one, the menu closes and the
        /// Save As action runs instead.
        /// </summary>
        private void biReportSaveAsClick(object sender, RoutedEventArgs e)
        {
            if (StiAccountSettings.CurrentAccount != null)
            {
                this.CheckStateButtons(sender as RibbonGroupMenuItem2010);
            }
            else
            {
                this.ribbonApplicationButton.IsChecked = false;
                StiCloudActions.Native.MainMenu.InvokeReportSaveAs(this.DesignerControl);
            }
        }

        /// <summary>
        /// Closes the menu and publishes through the native main-menu action.
        /// </summary>
        private void biPublishClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.Native.MainMenu.InvokePublish(this.DesignerControl);
        }

        /// <summary>
        /// Closes the menu, then applies the same three account checks as Save before sharing; the
        /// first failed check aborts the share.
        /// </summary>
        private void biShareClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;

            if (StiAccountSettings.CurrentAccount != null)
            {
                var windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this.DesignerControl)).Handle;

                //Always check yet
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result)
                    return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result)
                    return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result)
                    return;
            }

            StiCloudActions.Native.MainMenu.InvokeShare(this.DesignerControl);
        }

        /// <summary>
        /// Closes the menu and runs the close action for the current report.
        /// </summary>
        private void biCloseClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            StiCloudActions.Native.MainMenu.InvokeClose(this.DesignerControl);
        }

        /// <summary>
        /// The 500 ms wait lets the menu finish sliding out before the options dialog opens; About
        /// and Help below use the same delay.
        /// </summary>
        private async void biOptionsClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);
            StiCloudActions.Native.MainMenu.InvokeOptions(this.DesignerControl);
        }

        private async void biAboutClick(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);
            StiCloudActions.Native.MainMenu.InvokeAbout(this.DesignerControl);
        }

        private async void biHelp_Click(object sender, RoutedEventArgs e)
        {
            this.ribbonApplicationButton.IsChecked = false;
            await Task.Delay(500);
            Stimulsoft.Report.Wpf.Help.StiWpfHelpProvider.ShowHelpViewer(@"user-manual/index.html");
        }

        /// <summary>
        /// The list is rebuilt on every opening, so language files added meanwhile appear.
        /// </summary>
        private async void biSelectLanguageOpened(object sender, RoutedEventArgs e)
        {
            await this.BuildSelectLanguageMenuItemAsync();
        }
        #endregion

        #region Methods::Visibility Elements
        /// <summary>
        /// Selecting the preview tab sets preview mode and starts a 1 ms DispatcherTimer, so the
        /// viewer is built on a later dispatcher pass after the tab switch. Any other selection
        /// drops the viewer content and returns to the designer tab.
        /// </summary>
        private void OnTabsSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.tabPreview.IsSelected)
            {
                this.IsPreviewMode = true;

                var viewerTimer = new System.Windows.Threading.DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(1)
                };
                viewerTimer.Tick += this.OnPreviewTick;
                viewerTimer.Start();

                return;
            }

            this.DesignerControl.tabItemViewer.Content = null;
            this.DesignerControl.tabItemDesigner.IsSelected = true;
        }

        /// <summary>
        /// One-shot tick: stopping and unsubscribing makes it run once. It then selects the viewer
        /// tab and builds a viewer for the current report.
        /// </summary>
        private void OnPreviewTick(object sender, EventArgs e)
        {
            var viewerTimer = (System.Windows.Threading.DispatcherTimer)sender;

            viewerTimer.Stop();
            viewerTimer.Tick -= this.OnPreviewTick;

            this.DesignerControl.tabItemViewer.IsSelected = true;
            this.nativeViewerWindow = new StiNativeViewerControl(this.DesignerControl, this.DesignerControl.ribbonTabControl, tabPreview, this.DesignerControl.Report);
            this.DesignerControl.tabItemViewer.Content = this.nativeViewerWindow;
        }
        #endregion

        #region Windows Buttons
        /// <summary>
        /// A maximized window gets square corners and a restore button. Any other state gets the
        /// helper's rounded corners and a maximize button. Does nothing without a root window.
        /// </summary>
        private void UpdateWindowsButtonsState()
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd == null)
                return;

            if (wnd.WindowState == WindowState.Maximized)
            {
                this.ribbonMainMenuBackground.CornerRadius = new CornerRadius(0);
                this.rightPanel.CornerRadius = new CornerRadius(0);

                this.buttonMinimizeToWindow.Visibility = Visibility.Visible;
                this.buttonMaximize.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.ribbonMainMenuBackground.CornerRadius = StiControlsV2Win11Helper.WindowsCornerRadius;
                this.rightPanel.CornerRadius = StiControlsV2Win11Helper.WindowsRightPanelCornerRadius;

                this.buttonMinimizeToWindow.Visibility = Visibility.Collapsed;
                this.buttonMaximize.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Without a root window, the caption buttons are hidden. Subscriptions happen on the first
        /// call only, while the button state is refreshed on every opening.
        /// </summary>
        private void InitWindowButtons()
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd == null)
            {
                this.panelButtons.Visibility = Visibility.Collapsed;
                return;
            }

            if (!this.isInitWindowButtons)
            {
                this.isInitWindowButtons = true;

                wnd.StateChanged += this.Window_StateChanged;
                this.buttonMinimize.Click += this.ButtonMinimize_Click;
                this.buttonMaximize.Click += this.ButtonMaximize_Click;
                this.buttonMinimizeToWindow.Click += this.ButtonMinimizeToWindow_Click;
                this.buttonClose.Click += this.ButtonClose_Click;
            }

            this.UpdateWindowsButtonsState();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            wnd?.Close();
        }

        private void ButtonMinimizeToWindow_Click(object sender, RoutedEventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd != null)
                wnd.WindowState = WindowState.Normal;
        }

        private void ButtonMaximize_Click(object sender, RoutedEventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd != null)
                wnd.WindowState = WindowState.Maximized;
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            var wnd = this.DesignerControl.Parameters.GetRootWindow();
            if (wnd != null)
                wnd.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Keeps the caption buttons in step with window state changes made outside the menu.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            this.UpdateWindowsButtonsState();
        }
        #endregion

        /// <summary>
        /// Leaving the preview copies the zoom slider back into the report as a fraction, so 150
        /// becomes 1.5. This happens only when a viewer was shown and both the report and the zoom
        /// service exist.
        /// </summary>
        private void TabPreview_Unchecked(object sender, RoutedEventArgs e)
        {
            this.IsPreviewMode = false;

            if (this.nativeViewerWindow != null && this.DesignerControl.Report != null && this.DesignerControl.ZoomToolbarService != null)
            {
                this.DesignerControl.Report.Info.Zoom = this.DesignerControl.ZoomToolbarService.SliderZoom.Value / 100;
                this.nativeViewerWindow = null;
            }
        }

        /// <summary>
        /// Reports the right panel's width to the ribbon border on every resize.
        /// </summary>
        private void PanelRight_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.DesignerControl.ribbonWindowBorder.RightPanelWidth = e.NewSize.Width;
        }
    }
}
