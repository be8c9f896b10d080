/*
 * Hosts the save-as page of the designer's file menu: a tab control with this-PC, recent-folder
 * and cloud tabs whose contents are built on first selection, plus a browse tab. The constructor
 * localizes the labels, loads the images, hides the recent tab when either recent-files option is
 * off, tracks the current account's user name and enables the cloud tab only when an account
 * exists. SaveToLocalFolder and the browse click both close the application menu and then run the
 * account's activation, trial and product checks in that order, stopping at the first failure
 * before invoking the save-as action.
 */
#pragma warning disable 1591

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiMenuItem2013SaveAsUserControl : UserControl
    {
        #region UserControls

        #region ThisPC
        /// <summary>
        /// Each child field stays null until its tab is first selected, which is why Localize calls
        /// them through null-conditionals.
        /// </summary>
        private Report.WpfDesign.Ribbon.Ribbon22.StiSaveAsThisPCUserControl pcUserControl;
        #endregion

        #region Recent
        private Report.WpfDesign.Ribbon.Ribbon22.StiSaveAsRecentFoldersUserControl recentFoldersUserControl;
        #endregion

        #region Cloud
        /// <summary>
        /// GotoCloudFolder can fill the cloud tab without setting this field, so the field may stay
        /// null while the tab already has content.
        /// </summary>
        private Report.WpfDesign.Ribbon.Ribbon22.StiSaveAsStimulsoftCloudUserControl stimulsoftCloudUserControl;
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Assigned only outside design mode, so it is null on a designer surface.
        /// </summary>
        internal StiWpfDesignerControl DesignerControl { get; }
        #endregion

        #region Methods
        private void Localize()
        {
            // Strips the accelerator ampersand and ellipsis from the menu text, so "Save &As..."
            // becomes "Save As".
            groupLabel.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);

            this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.labelStimulsoftCloud.Text = "Stimulsoft Cloud";
            this.labelThisPC.Text = StiLocalization.Get("RecentFiles", "ThisPC");
            this.labelBrowse.Text = StiLocalization.Get("ReportOpen", "Browse");

            // Only tab contents that were already created are localized again.
            this.pcUserControl?.Localize();
            this.recentFoldersUserControl?.Localize();
            this.stimulsoftCloudUserControl?.Localize();
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Recent(), this.imageRecent, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.BigCloud(), this.imageStimulsoftCloud, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.ThisPC(), this.imageThisPC, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), imageBrowse, StiScaleImageMode.Default, false);
        }

        internal void GotoCloudFolder(Base.RecentFiles.StiRecentFolder folder)
        {
            // Creates the cloud content if no tab selection has done so yet; that instance is not
            // stored in stimulsoftCloudUserControl.
            if (this.tabItemStimulsoftCloud.Content == null)
                this.tabItemStimulsoftCloud.Content = new Ribbon.Ribbon22.StiSaveAsStimulsoftCloudUserControl(this);

            // Sets the update flag and target folder before selecting the tab, so the control
            // already holds them when it is shown; existing content is reused, not replaced.
            var pc = this.tabItemStimulsoftCloud.Content as Ribbon.Ribbon22.StiSaveAsStimulsoftCloudUserControl;
            pc.NeedToUpdate = true;
            pc.GotoRecentFolder = folder;
            this.tabControl.SelectedItem = this.tabItemStimulsoftCloud;
        }

        public void SaveToLocalFolder(string path)
        {
            // Unchecking the application button closes the menu before the checks, so it closes
            // even when a check fails and nothing is saved.
            this.DesignerControl.ribbonApplicationButton2010.IsChecked = false;

            #region Check Authorization
            if (StiAccountSettings.CurrentAccount != null)
            {
                IntPtr windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;

                // The checks run in order and any false result returns at once; the handle of the
                // window hosting this control is passed to the activation check.
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result) return;
            }
            #endregion

            StiActions.MainMenu.InvokeReportSaveAsFromLocalFolder(this.DesignerControl, path);
        }
        #endregion

        public StiMenuItem2013SaveAsUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();
            // On a XAML design surface it stops right after InitializeComponent, leaving
            // DesignerControl null and no handlers attached.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.DesignerControl = designer;

            Localize();
            DoScaling();

            // The recent tab shows only when both the main-menu and ribbon recent-file options are
            // enabled.
            if (!StiOptions.Designer.MainMenu.ShowFileRecentFiles || !StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles)
                this.tabItemRecent.Visibility = Visibility.Collapsed;

            if (StiAccountSettings.CurrentAccount != null)
                StiAccountSettings.CurrentAccount.UserInfoChanged += new EventHandler(CurrentAccount_UserInfoChanged);

            // Called directly once so the name label is filled even before any change event, or
            // when there is no account.
            CurrentAccount_UserInfoChanged(null, null);

            this.tabItemStimulsoftCloud.IsEnabled = (StiAccountSettings.CurrentAccount != null);

            this.Loaded += new RoutedEventHandler(This_Loaded);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing only after load and then calling the handler once builds the content for
            // whichever tab is selected at start.
            this.Loaded -= this.This_Loaded;

            this.tabControl.SelectionChanged += this.TabControl_SelectionChanged;
            TabControl_SelectionChanged(null, null);
        }

        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            // A null or empty name ends as an empty string in the label.
            this.labelStimulsoftCloudFullName.Text = StiAccountSettings.CurrentAccount?.User.UserName;
            if (string.IsNullOrEmpty(this.labelStimulsoftCloudFullName.Text))
                this.labelStimulsoftCloudFullName.Text = string.Empty;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each branch builds its tab's control only while the tab has no content, so
            // revisiting a tab keeps the same instance and its state.
            if (this.tabControl.SelectedItem == this.tabItemThisPC)
            {
                if (this.tabItemThisPC.Content == null)
                {
                    this.pcUserControl = new Ribbon.Ribbon22.StiSaveAsThisPCUserControl(this);
                    this.tabItemThisPC.Content = this.pcUserControl;
                }
            }

            else if (this.tabControl.SelectedItem == this.tabItemRecent)
            {
                if (this.tabItemRecent.Content == null)
                {
                    this.recentFoldersUserControl = new Ribbon.Ribbon22.StiSaveAsRecentFoldersUserControl(this);
                    this.tabItemRecent.Content = this.recentFoldersUserControl;
                }
            }

            else if (this.tabControl.SelectedItem == this.tabItemStimulsoftCloud)
            {
                // If GotoCloudFolder already filled this tab, no new control is made and the field
                // stays null.
                if (this.tabItemStimulsoftCloud.Content == null)
                {
                    this.stimulsoftCloudUserControl = new Ribbon.Ribbon22.StiSaveAsStimulsoftCloudUserControl(this);
                    this.tabItemStimulsoftCloud.Content = this.stimulsoftCloudUserControl;
                }
            }
        }

        private void TabItemBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Follows the same menu-closing and account checks as SaveToLocalFolder but passes a
            // null path to the save-as action.
            e.Handled = true;
            this.DesignerControl.ribbonApplicationButton2010.IsChecked = false;

            #region Check Authorization
            if (StiAccountSettings.CurrentAccount != null)
            {
                IntPtr windowHandle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;

                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(windowHandle);
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (!result) return;

                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (!result) return;
            }
            #endregion

            StiActions.MainMenu.InvokeReportSaveAsFromLocalFolder(this.DesignerControl, null);
        }
    }
}
