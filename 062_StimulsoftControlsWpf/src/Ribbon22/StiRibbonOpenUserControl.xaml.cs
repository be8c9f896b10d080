/*
 * The ribbon's Open page: a tab control whose tabs (Recent, This PC, Stimulsoft Cloud, Google
 * Drive, Import, Add a Place) each get their page control built the first time the tab is selected
 * and then reuse it. The constructor sets labels, icons and account-dependent tab states. Loaded
 * and Unloaded attach and detach the theme and account events. An account change discards the
 * cloud and Google Drive pages so they are rebuilt for the new account. Opening and browsing are
 * handed to the ribbon menu given to the constructor.
 */
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiRibbonOpenUserControl :
        System.Windows.Controls.UserControl,
        IStiRibbonOpenMenuControl
    {
        #region Fields
        /// <summary>
        /// Set by InitWinFormsMode; the theme handler only recolours the group label while this is
        /// true.
        /// </summary>
        private bool isWinFormsMode;

        /// <summary>
        /// Page controls, each null until its tab is first selected; Localize and DoScaling reach
        /// them only after that.
        /// </summary>
        private StiOpenThisPCUserControl pcUserControl;
        private StiOpenRecentUserControl recentUserControl;
        private StiOpenStimulsoftCloudUserControl stimulsoftCloudUserControl;
        private IStiOpenGoogleDriveUserControl googleDriveUserControl;
        private StiOpenImportUserControl importUserControl;
        private StiOpenAddAPlaceUserControl addAPlaceUserControl;
        #endregion

        #region Properties
        /// <summary>
        /// Defaults to 70 and becomes 81 once InitWinFormsMode runs.
        /// </summary>
        internal double RootMargins { get; private set; } = 70;

        internal IStiRibbonMenuControl RibbonMenu { get; }
        #endregion

        #region Methods
        public StiRibbonOpenUserControl(IStiRibbonMenuControl ribbonMenu)
        {
            this.InitializeComponent();
            ControlsV3.StiWpfV3ThemeHelper.InitTheme(this);

            this.RibbonMenu = ribbonMenu;
            this.Localize();            

            // DoScaling is registered as the icon update callback and also run once now, so icons
            // exist before any theme or scale change.
            Images.StiThemeIconUpdater.Init(this, this.DoScaling);
            this.DoScaling();

            // The Recent tab is hidden if either recent-files option is off, not only when both
            // are.
            if (ribbonMenu.ShowFileRecentFiles == false || ribbonMenu.ShowMainMenuRecentFiles == false)
                this.tabItemRecent.Visibility = System.Windows.Visibility.Collapsed;

            if (StiAccountSettings.CurrentAccount != null)
            {
                StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
                // Called once directly so the name labels are filled now, not only on the next
                // change.
                this.CurrentAccount_UserInfoChanged(null, null);
            }

            this.tabItemStimulsoftCloud.IsEnabled = StiAccountSettings.CurrentAccount != null;
            // With no current account both tabs are disabled, so the selection handler never
            // reaches the Google Drive branch that dereferences the account.
            this.tabItemGoogleDrive.IsEnabled = StiAccountSettings.CurrentAccount != null;

            this.tabItemGoogleDrive.Visibility = System.Windows.Visibility.Collapsed;

            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;
        }

        /// <summary>
        /// The flag is set before the theme handler is called at the end, because that handler does
        /// nothing unless the flag is true.
        /// </summary>
        public void InitWinFormsMode()
        {
            this.isWinFormsMode = true;

            this.RootMargins = 81;
            this.scrollViewer.Margin = new System.Windows.Thickness(46, 30, 35, 35);
            this.groupLabel.FontSize = 32;
            this.groupLabel.FontFamily = new System.Windows.Media.FontFamily("Arial");
            this.groupLabel.FontWeight = System.Windows.FontWeights.Normal;

            if (!Base.Design.StiDesignerAppStatus.IsRunning)
            {
                this.tabItemGoogleDrive.Visibility = System.Windows.Visibility.Collapsed;
                this.tabItemStimulsoftCloud.Visibility = System.Windows.Visibility.Collapsed;
                this.tabItemImport.Visibility = System.Windows.Visibility.Collapsed;
            }

            this.StiUXTheme_ThemeChanged(null, null);
        }

        public void ResetState()
        {
            this.tabItemRecent.IsSelected = true;
        }

        public void Localize()
        {
            // Ampersands and ellipses are stripped from the menu text, so an entry such as
            // "&Open..." shows as "Open".
            this.groupLabel.Text = Base.Localization.StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            this.labelRecent.Text = Base.Localization.StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.labelStimulsoftCloud.Text = "Stimulsoft Cloud";
            this.labelAddAPlace.Text = Base.Localization.StiLocalization.Get("RecentFiles", "AddAPlace");
            this.labelImport.Text = Base.Localization.StiLocalization.Get("ReportOpen", "Import");
            this.labelThisPC.Text = Base.Localization.StiLocalization.Get("RecentFiles", "ThisPC");
            this.labelImport.Text = Base.Localization.StiLocalization.Get("ReportOpen", "Import");
            this.labelAddAPlace.Text = Base.Localization.StiLocalization.Get("Cloud", "AddAPlace");
            this.labelBrowse.Text = Base.Localization.StiLocalization.Get("ReportOpen", "Browse");

            // Only page controls that have already been created are localized; pages built later
            // receive their text when they are constructed.
            this.pcUserControl?.Localize();
            this.recentUserControl?.Localize();
            this.stimulsoftCloudUserControl?.Localize();
            this.importUserControl?.Localize();
            this.addAPlaceUserControl?.Localize();
        }

        private void DoScaling()
        {
            this.pcUserControl?.DoScaling();
            this.recentUserControl?.DoScaling();
            this.stimulsoftCloudUserControl?.DoScaling();
            this.importUserControl?.DoScaling();

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Recent(), this.imageRecent);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.BigCloud(), this.imageStimulsoftCloud);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.GoogleDrive(), this.imageGoogleDrive);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.AddAPlace(), this.imageAddAPlace);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.ThisPC(), this.imageThisPC);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), this.imageBrowse);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Import(), this.imageImport);
        }

        /// <summary>
        /// Has no effect until the Recent tab has been shown once and its page exists.
        /// </summary>
        public void UpdateFilesState()
        {
            this.recentUserControl?.UpdateFilesState();
        }

        private void CurrentAccount_UserInfoChanged(object sender, System.EventArgs e)
        {
            // Missing account or user gives null text, which collapses the Google Drive address
            // label; any exception is swallowed so the labels keep their previous text.
            try
            {
                this.labelStimulsoftCloudFullName.Text = StiAccountSettings.CurrentAccount?.User?.UserName;
                this.labelGoogleDriveFullName.Text = StiAccountSettings.CurrentAccount?.User?.GoogleDriveEmail;
                this.labelGoogleDriveFullName.Visibility = string.IsNullOrEmpty(this.labelGoogleDriveFullName.Text) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Returns true only when This PC is the selected tab, its page exists and that page
        /// consumes the Escape key; every other case returns false.
        /// </summary>
        internal bool CheckEscape()
        {
            if (this.tabItemThisPC.IsSelected && this.tabItemThisPC.Content != null)
            {
                if (this.tabItemThisPC.Content is StiOpenThisPCUserControl control)
                {
                    return control.CheckEscape();
                }
            }

            return false;
        }

        public async System.Threading.Tasks.Task GotoFolderInThisPCAsync(string path)
        {
            // Selecting the tab first lets the selection handler build the This PC page before it
            // is asked to open the folder.
            this.tabControl.SelectedItem = this.tabItemThisPC;

            await (this.tabItemThisPC.Content as StiOpenThisPCUserControl)?.GotoFolderAsync(path);
        }

        public void GotoCloudFolder(Base.RecentFiles.StiRecentFolder folder)
        {
            // The cloud page is created here when absent, so the target folder can be set before
            // the tab is selected.
            if (this.tabItemStimulsoftCloud.Content == null)
                this.tabItemStimulsoftCloud.Content = new StiOpenStimulsoftCloudUserControl(this);

            var controll = (StiOpenStimulsoftCloudUserControl)this.tabItemStimulsoftCloud.Content;
            controll.NeedToUpdate = true;
            controll.GotoRecentFolder = folder;
            this.tabControl.SelectedItem = this.tabItemStimulsoftCloud;
        }

        /// <summary>
        /// Dropping both pages makes the next selection of either tab build a fresh page for the
        /// current account.
        /// </summary>
        private void StiRecentMenuHelper_AccountChanged(object sender, System.EventArgs e)
        {
            this.stimulsoftCloudUserControl = null;
            this.tabItemStimulsoftCloud.Content = null;

            this.googleDriveUserControl = null;
            this.tabItemGoogleDrive.Content = null;

            // If one of those tabs is already selected, no selection change will occur, so the
            // handler is called directly to rebuild its page at once.
            if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud ||
                this.tabControl.SelectedItem == this.tabItemGoogleDrive)
                TabControl_SelectionChanged(null, null);
        }
        #endregion

        #region Events
        /// <summary>
        /// The theme and account subscriptions follow Loaded and Unloaded, so a page that is not shown
        /// holds no static event reference to this control.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged += this.StiUXTheme_ThemeChanged;
            // Removing before adding keeps a single subscription when Loaded fires more than once
            // without an Unloaded in between.
            StiRecentMenuHelper.AccountChanged -= StiRecentMenuHelper_AccountChanged;
            StiRecentMenuHelper.AccountChanged += StiRecentMenuHelper_AccountChanged;
            // Applies the current theme now, since it may have changed while the control was not
            // listening.
            this.StiUXTheme_ThemeChanged(null, null);
            // The account may have changed while the page was unloaded.
            this.StiRecentMenuHelper_AccountChanged(null, null);
        }

        private void This_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged -= this.StiUXTheme_ThemeChanged;
            StiRecentMenuHelper.AccountChanged -= StiRecentMenuHelper_AccountChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, System.EventArgs e)
        {
            if (this.isWinFormsMode)
            {
                // Only the WinForms mode label is recoloured: gray 167,167,167 on a dark theme and
                // 118,118,118 otherwise.
                this.groupLabel.Foreground = Base.Theme.StiUXTheme.ActualAppTheme == Base.Theme.StiAppThemeAppearance.Dark
                    ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(167, 167, 167))
                    : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(118, 118, 118));
            }
        }

        /// <summary>
        /// Each branch builds its page only while the tab has no content and then returns; a later
        /// selection of the same tab reuses that page. Tabs without a branch, such as Browse, leave
        /// the content untouched.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.tabControl.SelectedItem == this.tabItemThisPC)
            {
                if (this.tabItemThisPC.Content == null)
                {
                    this.pcUserControl = new StiOpenThisPCUserControl(this);
                    this.tabItemThisPC.Content = this.pcUserControl;
                }
                return;
            }

            if (this.tabControl.SelectedItem == this.tabItemRecent)
            {
                if (this.tabItemRecent.Content == null)
                {
                    this.recentUserControl = new StiOpenRecentUserControl(this);
                    this.tabItemRecent.Content = this.recentUserControl;
                }
                return;
            }

            if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud)
            {
                if (this.tabItemStimulsoftCloud.Content == null)
                {
                    this.stimulsoftCloudUserControl = new StiOpenStimulsoftCloudUserControl(this);
                    this.tabItemStimulsoftCloud.Content = this.stimulsoftCloudUserControl;
                }
                return;
            }

            if (this.tabControl.SelectedItem == this.tabItemGoogleDrive)
            {
                if (this.tabItemGoogleDrive.Content == null)
                {
                    // The Google Drive page comes from the current account, and its file selection
                    // is routed back to the ribbon menu.
                    this.googleDriveUserControl = StiAccountSettings.CurrentAccount.AccountCreater.GetOpenGoogleDriveUserControl(this.RibbonMenu);
                    this.googleDriveUserControl.SelectedFile += this.GoogleDriveUserControl_SelectedFile;
                    this.tabItemGoogleDrive.Content = this.googleDriveUserControl;
                }
                return;
            }
            
            if (this.tabControl.SelectedItem == this.tabItemImport)
            {
                if (this.tabItemImport.Content == null)
                {
                    // Unlike the other pages, the import page receives the ribbon menu rather than
                    // this control.
                    this.importUserControl = new StiOpenImportUserControl(this.RibbonMenu);
                    this.tabItemImport.Content = this.importUserControl;
                }
                return;
            }

            if (this.tabControl.SelectedItem == this.tabItemAddAPlace)
            {
                if (this.tabItemAddAPlace.Content == null)
                {
                    this.addAPlaceUserControl = new StiOpenAddAPlaceUserControl(this);
                    this.tabItemAddAPlace.Content = this.addAPlaceUserControl;
                }
                return;
            }
        }

        private void GoogleDriveUserControl_SelectedFile(object sender, System.EventArgs e)
        {
            // The sender's string form is what the ribbon menu receives as the file to open.
            this.RibbonMenu.OpenGoogleDriveFileAsync(sender.ToString());
        }

        private async void TabItemBrowse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marked handled before the await, because the routed event continues on to other
            // handlers as soon as this method yields.
            e.Handled = true;

            await this.RibbonMenu.ProcessBrowseReportAsync();
        }

        #endregion
    }
}
