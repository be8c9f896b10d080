/*
 * Builds the ribbon's "Save As" page, with tabs for recent folders, a cloud account, this PC and a
 * browse item. The constructor localizes captions, sets images, hides the recent tab when either
 * recent-files option is off, and keeps the cloud user name label in step with account changes.
 * Tab content controls are created lazily: once the page loads, SelectionChanged builds each tab's
 * control the first time that tab is selected. Both save routes, SaveToLocalFolder and the browse
 * click, close the application menu, run the account checks when an account exists, and then call
 * the save-as action on the designer control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Wpf;
using StimulsoftV2 = Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base;
using ObtaFen.Ribbon.Ribbon22;
using System.ComponentModel;
using Stimulsoft.Report;

namespace ObtaFen.Ribbon
{
    [DesignTimeVisible(false)]
    public partial class StiRibbon22SaveAsUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Host menu; its application button is unchecked before saving and its DesignerControl is
        /// the target of the save action.
        /// </summary>
        internal StiCloudNativeRibbonMenu NativateRibbonMenu { get; }
        #endregion

        public StiRibbon22SaveAsUserControl(StiCloudNativeRibbonMenu nativateRibbonMenu)
        {
            InitializeComponent();
            this.NativateRibbonMenu = nativateRibbonMenu;
            Localize();
            DoScaling();

            // Both options must be true for the recent tab to stay visible.
            if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles || !StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles)
                this.tabItemRecent.Visibility = System.Windows.Visibility.Collapsed;

            if (StiAccountSettings.CurrentAccount != null)
                StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
            // Called directly with null arguments so the name label is filled once at start, even
            // when no account exists to raise the event.
            CurrentAccount_UserInfoChanged(null, null);

            this.tabItemStimulsoftCloud.IsEnabled = StiAccountSettings.CurrentAccount != null;

            // Tab selection wiring waits for Loaded (see This_Loaded).
            this.Loaded += This_Loaded;
        }

        #region Methods
        private void Localize()
        {
            // Strips the accelerator ampersand and the ellipsis from the menu caption, e.g. "Save
            // &As..." becomes "Save As".
            this.groupLabel.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.labelStimulsoftCloud.Text = "Stimulsoft Cloud";
            this.tabItemStimulsoftCloud.GroupText = StiLocalization.Get("RecentFiles", "Personal");
            this.tabItemThisPC.GroupText = StiLocalization.Get("RecentFiles", "OtherLocations");
            this.labelThisPC.Text = StiLocalization.Get("RecentFiles", "ThisPC");
            this.labelBrowse.Text = StiLocalization.Get("ReportOpen", "Browse");

            // Each child control exists only after its tab was first opened, so the
            // null-conditional calls skip those not yet created.
            pcUserControl?.Localize();
            recentFoldersUserControl?.Localize();
            stimulsoftCloudUserControl?.Localize();
        }

        private void DoScaling()
        {
            StiDesignerWpfImages.InitImage(this.imageRecent, StiDesignerWpfImages.Ribbon22.Recent(), false);
            StiDesignerWpfImages.InitImage(this.imageStimulsoftCloud, StiDesignerWpfImages.Actions.BigCloud(), false);
            StiDesignerWpfImages.InitImage(this.imageThisPC, StiDesignerWpfImages.Ribbon22.ThisPC(), false);
            StiDesignerWpfImages.InitImage(this.imageBrowse, StiDesignerWpfImages.Ribbon22.Browse(), false);
        }

        /// <summary>
        /// Ensures the cloud tab has content, flags it for refresh with the target folder, then
        /// selects the tab.
        /// </summary>
        internal void GotoCloudFolder(StiRecentFolder folder)
        {
            if (this.tabItemStimulsoftCloud.Content == null)
                this.tabItemStimulsoftCloud.Content = new StiSaveAsStimulsoftCloudUserControl(this);
            // The content is cast directly, so it must be a StiSaveAsStimulsoftCloudUserControl.
            var uc = (StiSaveAsStimulsoftCloudUserControl)this.tabItemStimulsoftCloud.Content;
            uc.NeedToUpdate = true;
            uc.GotoRecentFolder = folder;

            // Because Content is already set, the SelectionChanged handler will not build a second
            // cloud control for this tab.
            this.tabControl.SelectedItem = tabItemStimulsoftCloud;
        }

        /// <summary>
        /// Saves into the given path; the browse click uses the same steps with a null path.
        /// </summary>
        public void SaveToLocalFolder(string path)
        {
            // The menu is closed before the checks, so it stays closed even when a check stops the
            // save.
            this.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (StiAccountSettings.CurrentAccount != null)
            {
                // Handle of the window containing this control, passed to the activation check.
                var handle = (new System.Windows.Interop.WindowInteropHelper(StiWindowHelper.FindWindow(this))).Handle;

                // Checks run in order (activation, trial, product expiry), and the first that
                // returns false ends the method without saving; with no account none run.
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle)) return;
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired()) return;
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired()) return;
            }

            StiCloudActions.Native.MainMenu.InvokeReportSaveAsFromLocalFolder(this.NativateRibbonMenu.DesignerControl, path);
        }
        #endregion

        #region EventHandlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps later Loaded events from attaching SelectionChanged again and
            // doubling the handler.
            this.Loaded -= This_Loaded;
            this.tabControl.SelectionChanged += this.TabControl_SelectionChanged;
            // Direct call so the tab already selected at load gets its content without waiting for
            // a change.
            this.TabControl_SelectionChanged(null, null);
        }

        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            // UserName is null when there is no account; the check below turns null or empty into
            // an empty string.
            this.labelStimulsoftCloudFullName.Text = StiAccountSettings.CurrentAccount?.User.UserName;
            if (string.IsNullOrEmpty(this.labelStimulsoftCloudFullName.Text))
                this.labelStimulsoftCloudFullName.Text = string.Empty;
        }

        /// <summary>
        /// Lazily created tab contents, null until their tab is first selected by
        /// TabControl_SelectionChanged.
        /// </summary>
        private StiSaveAsThisPCUserControl pcUserControl = null;
        private StiSaveAsRecentFoldersUserControl recentFoldersUserControl = null;
        private StiSaveAsStimulsoftCloudUserControl stimulsoftCloudUserControl = null;

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each branch builds content only for the selected tab and only while it has none, so
            // reselecting reuses the existing control; other tabs get nothing here.
            if (this.tabControl.SelectedItem == this.tabItemThisPC && this.tabItemThisPC.Content == null)
            {
                this.pcUserControl = new StiSaveAsThisPCUserControl(this);
                this.tabItemThisPC.Content = this.pcUserControl;
            }

            else if (this.tabControl.SelectedItem == this.tabItemRecent && this.tabItemRecent.Content == null)
            {
                this.recentFoldersUserControl = new StiSaveAsRecentFoldersUserControl(this);
                this.tabItemRecent.Content = this.recentFoldersUserControl;
            }

            else if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud && this.tabItemStimulsoftCloud.Content == null)
            {
                this.stimulsoftCloudUserControl = new StiSaveAsStimulsoftCloudUserControl(this);
                this.tabItemStimulsoftCloud.Content = this.stimulsoftCloudUserControl;
            }
        }

        private void TabItemBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Marks the routed click handled so it stops bubbling to parent elements.
            e.Handled = true;

            this.NativateRibbonMenu.ribbonApplicationButton.IsChecked = false;
            if (StiAccountSettings.CurrentAccount != null)
            {
                var handle = (new System.Windows.Interop.WindowInteropHelper(StiWindowHelper.FindWindow(this))).Handle;

                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle)) return;
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired()) return;
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired()) return;
            }

            // No folder is passed here, unlike SaveToLocalFolder.
            StiCloudActions.Native.MainMenu.InvokeReportSaveAsFromLocalFolder(this.NativateRibbonMenu.DesignerControl, null);
        }
        #endregion
    }
}
