/*
 * Builds the ribbon menu's Save As page: a tab control whose tabs cover recent folders, this PC,
 * Stimulsoft Cloud and Google Drive, plus a Browse item that hands off to the ribbon menu. Each
 * tab's content is created only the first time that tab is selected, and the cached child
 * references let Localize and DoScaling forward to the children that exist. Loaded subscribes to
 * the static theme and account events and runs each handler once to catch up; Unloaded removes
 * those subscriptions. An account change discards the cloud and Google Drive contents so they are
 * rebuilt for the new account.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiRibbonSaveAsUserControl : UserControl, IStiRibbonSaveMenuControl
    {
        #region Fields
        /// <summary>
        /// Flag is show form in Win FormsMode. 
        /// </summary>
        private bool isWinFormsMode;

        /// <summary>
        /// Flag is first show form. 
        /// </summary>
        private bool isFirstLoaded = true;

        /// <summary>
        /// Both stay null until their tab is first selected, which is why Localize and DoScaling
        /// reach them through null-conditional calls.
        /// </summary>
        private StiSaveAsThisPCUserControl pcUserControl;
        private StiSaveAsRecentFoldersUserControl recentFoldersUserControl;

        /// <summary>
        /// Usercontrol for save report to stimulsoft cloud
        /// </summary>
        private StiSaveAsStimulsoftCloudUserControl stimulsoftCloudUserControl;

        /// <summary>
        /// Usercontrol for save report to Google Drive
        /// </summary>
        private IStiSaveGoogleDriveUserControl googleDriveUserControl;
        #endregion
        #region Methods
        /// <summary>
        /// ribbonMenu is dereferenced below, so it must not be null; InitializeComponent has to run
        /// first because every later step touches named XAML elements.
        /// </summary>
        public StiRibbonSaveAsUserControl(IStiRibbonMenuControl ribbonMenu)
        {
            InitializeComponent();
            StiWpfV3ThemeHelper.InitTheme(this);

            this.RibbonMenu = ribbonMenu;

            // Localize controls
            Localize();

            // Add handler for changes images on local computer
            StiThemeIconUpdater.Init(this, DoScaling);

            // Make necessary scaling
            DoScaling();

            // The Recent tab stays visible only when both recent-files flags on the ribbon menu
            // are true.
            if (!ribbonMenu.ShowFileRecentFiles || !ribbonMenu.ShowMainMenuRecentFiles)
                this.tabItemRecent.Visibility = Visibility.Collapsed;

            if (StiAccountSettings.CurrentAccount != null)
            {
                // The handler is also called directly so the name and email labels are filled now
                // rather than at the next user-info change.
                StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
                CurrentAccount_UserInfoChanged(null, null);
            }

            // Without a current account the cloud tabs are disabled; the Google Drive tab is
            // collapsed here whether or not an account exists.
            this.tabItemStimulsoftCloud.IsEnabled = StiAccountSettings.CurrentAccount != null;
            this.tabItemGoogleDrive.IsEnabled = StiAccountSettings.CurrentAccount != null;
            this.tabItemGoogleDrive.Visibility = Visibility.Collapsed;

            // The static theme and account events are subscribed in Loaded and removed in
            // Unloaded, so they stop referencing this control while it is out of the visual tree.
            this.Loaded += new RoutedEventHandler(This_Loaded);
            this.Unloaded += new RoutedEventHandler(This_Unloaded);
        }

        /// <summary>
        /// Initializes this modal form for work in WinForms mode, on the same form as the main report panel.
        /// </summary>		
        public void InitWinFormsMode()
        {
            // StiUXTheme_ThemeChanged reads this flag and recolors groupLabel only in this mode.
            this.isWinFormsMode = true;

            this.scrollViewer.Margin = new Thickness(46, 30, 35, 35);
            groupLabel.FontSize = 32;
            groupLabel.FontFamily = new FontFamily("Arial");
            groupLabel.FontWeight = FontWeights.Normal;

            // When the designer application is not running, both cloud tabs are hidden, which also
            // makes ShowStimulsoftCloud do nothing.
            if (!Base.Design.StiDesignerAppStatus.IsRunning)
            {
                this.tabItemGoogleDrive.Visibility = Visibility.Collapsed;
                this.tabItemStimulsoftCloud.Visibility = Visibility.Collapsed;
            }

            // Applies the theme color now instead of waiting for the next theme change.
            StiUXTheme_ThemeChanged(null, null);
        }

        public void ResetState()
        {
            this.tabItemRecent.IsSelected = true;
        }

        /// <summary>
        /// Event is fires when save file in Stimulsoft Cloud
        /// </summary>
        public event StiReportSavedToCloudEventHandler ReportSavedToCloud;
        internal void InvokeReportSavedToCloud(string itemKey, string reportName)
        {
            // With no subscribers the null-conditional call raises nothing.
            ReportSavedToCloud?.Invoke(this, new StiReportSavedToCloudEventArgs(itemKey, reportName));
        }

        /// <summary>
        /// Switch to Stimulsoft Cloud tab
        /// </summary>
        public void ShowStimulsoftCloud()
        {
            if (this.tabItemStimulsoftCloud != null && this.tabItemStimulsoftCloud.Visibility == Visibility.Visible)
                this.tabControl.SelectedItem = this.tabItemStimulsoftCloud;
        }

        /// <summary>
        /// Gets the ribbon menu that owns this control
        /// </summary>
        internal IStiRibbonMenuControl RibbonMenu { get; }
        #endregion

        #region IStiRibbonSaveMenuControl
        public void Localize()
        {
            // Strips the accelerator mark and ellipsis from the menu caption, for example "Save
            // &As..." becomes "Save As".
            this.groupLabel.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.labelStimulsoftCloud.Text = "Stimulsoft Cloud";
            this.labelThisPC.Text = StiLocalization.Get("RecentFiles", "ThisPC");
            this.labelBrowse.Text = StiLocalization.Get("ReportOpen", "Browse");

            // Only children whose tabs have been opened are localized; the rest localize when
            // created.
            this.pcUserControl?.Localize();
            this.recentFoldersUserControl?.Localize();
            this.stimulsoftCloudUserControl?.Localize();
        }

        private void DoScaling()
        {
            this.pcUserControl?.DoScaling();
            this.recentFoldersUserControl?.DoScaling();
            this.stimulsoftCloudUserControl?.DoScaling();

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Recent(),
                this.imageRecent, StiScaleImageMode.SmoothingHigh, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.BigCloud(),
                this.imageStimulsoftCloud, StiScaleImageMode.SmoothingHigh, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.GoogleDrive(),
                this.imageGoogleDrive, StiScaleImageMode.SmoothingHigh, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.ThisPC(),
                this.imageThisPC, StiScaleImageMode.SmoothingHigh, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(),
                this.imageBrowse, StiScaleImageMode.SmoothingHigh, false);
        }

        /// <summary>
        /// Works whether or not the cloud tab was opened before: the content is created if absent,
        /// then read back from the tab, told to refresh and pointed at the folder before its tab is
        /// selected.
        /// </summary>
        public void GotoCloudFolder(StiRecentFolder folder)
        {
            if (this.tabItemStimulsoftCloud.Content == null)
                this.tabItemStimulsoftCloud.Content = new StiSaveAsStimulsoftCloudUserControl(this);

            var cloudUserControl = (StiSaveAsStimulsoftCloudUserControl)this.tabItemStimulsoftCloud.Content;
            cloudUserControl.NeedToUpdate = true;
            cloudUserControl.GotoRecentFolder = folder;
            this.tabControl.SelectedItem = this.tabItemStimulsoftCloud;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Drops both cached cloud references and tab contents; if one of those tabs is showing,
        /// the selection handler rebuilds it at once, otherwise it is rebuilt on its next
        /// selection.
        /// </summary>
        private void StiRecentMenuHelper_AccountChanged(object sender, EventArgs e)
        {
            this.stimulsoftCloudUserControl = null;
            this.googleDriveUserControl = null;
            this.tabItemStimulsoftCloud.Content = null;
            this.tabItemGoogleDrive.Content = null;

            if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud || this.tabControl.SelectedItem == this.tabItemGoogleDrive)
                TabControl_SelectionChanged(null, null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            // Called directly after subscribing because the theme may have changed while the
            // control was unloaded.
            StiUXTheme_ThemeChanged(null, null);
            // The account event follows the same rule: the account may have changed meanwhile.
            StiRecentMenuHelper.AccountChanged += StiRecentMenuHelper_AccountChanged;
            StiRecentMenuHelper_AccountChanged(null, null);

            // The selection handler is attached only on the first load and is not removed in
            // Unloaded, so reloading does not add it twice; the direct call creates content for
            // the initially selected tab.
            if (this.isFirstLoaded)
            {
                this.isFirstLoaded = false;
                this.tabControl.SelectionChanged += TabControl_SelectionChanged;
                TabControl_SelectionChanged(null, null);
            }
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
            StiRecentMenuHelper.AccountChanged -= StiRecentMenuHelper_AccountChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            if (isWinFormsMode)
            {
                // Dark themes get gray 167,167,167 and light themes 118,118,118; outside WinForms
                // mode the foreground is left as is.
                this.groupLabel.Foreground = StiUXTheme.ActualAppTheme == Base.Theme.StiAppThemeAppearance.Dark
                  ? new SolidColorBrush(Color.FromRgb(167, 167, 167))
                  : new SolidColorBrush(Color.FromRgb(118, 118, 118));
            }
        }

        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            // A null account or user yields null text, leaving the label blank.
            this.labelStimulsoftCloudFullName.Text = StiAccountSettings.CurrentAccount?.User?.UserName;

            this.labelGoogleDriveFullName.Text = StiAccountSettings.CurrentAccount?.User?.GoogleDriveEmail;
            // The email label is collapsed when there is no email, so no empty line shows.
            this.labelGoogleDriveFullName.Visibility = string.IsNullOrEmpty(this.labelGoogleDriveFullName.Text) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Also called with null arguments from Loaded and the account handler; only SelectedItem
        /// is checked, and each tab's content is built once while its Content is null.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tabControl.SelectedItem == this.tabItemThisPC)
            {
                if (this.tabItemThisPC.Content == null)
                {
                    this.pcUserControl = new StiSaveAsThisPCUserControl(this);
                    this.tabItemThisPC.Content = this.pcUserControl;
                }
            }
            else if (this.tabControl.SelectedItem == this.tabItemRecent)
            {
                if (this.tabItemRecent.Content == null)
                {
                    this.recentFoldersUserControl = new StiSaveAsRecentFoldersUserControl(this);
                    this.tabItemRecent.Content = this.recentFoldersUserControl;
                }
            }
            else if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud)
            {
                if (this.tabItemStimulsoftCloud.Content == null)
                {
                    this.stimulsoftCloudUserControl = new StiSaveAsStimulsoftCloudUserControl(this);
                    this.tabItemStimulsoftCloud.Content = this.stimulsoftCloudUserControl;
                }
            }
            else if (this.tabControl.SelectedItem == this.tabItemGoogleDrive)
            {
                if (this.tabItemGoogleDrive.Content == null)
                {
                    // The Google Drive control comes from the current account's AccountCreater and
                    // receives the ribbon menu rather than this control.
                    this.googleDriveUserControl = StiAccountSettings.CurrentAccount.AccountCreater.GetSaveGoogleDriveUserControl(this.RibbonMenu);
                    this.tabItemGoogleDrive.Content = this.googleDriveUserControl;
                }
            }
        }

        private void TabItemBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops it from bubbling further before the ribbon menu runs
            // its own browse dialog.
            e.Handled = true;
            this.RibbonMenu.SaveAsBrowse();
        }

        #endregion
    }
}
