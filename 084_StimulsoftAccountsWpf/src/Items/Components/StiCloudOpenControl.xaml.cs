/*
 * Lets a user pick a report item from a cloud folder manager. The constructor gives the manager
 * the owner handle and subscribes to its clicks and to Loaded. On load, the listing refreshes only
 * if the account login check passes for that handle. Each click stores the selected name and key
 * before raising SelectedItem.
 */
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Items.Components
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class StiCloudOpenControl : UserControl, IStiCloudOpenControl
    {
        #region Properties

        /// <summary>
        /// Owner handle used for the login check on load.
        /// </summary>
        private nint intPtrOwner;

        public string ReportItemName { get; set; }

        public string ReportItemKey { get; set; }

        #endregion

        #region Events

        public event EventHandler SelectedItem;

        private void InvokeSelectedItem()
        {
            // Event args are null, so handlers should read ReportItemName and ReportItemKey
            // instead.
            this.SelectedItem?.Invoke(this, null);
        }

        #endregion

        #region Handlers

        private void CloudFolderManager_ItemClick(object sender, EventArgs e)
        {
            this.ReportItemName = this.cloudFolderManager.SelectedReportItemName;
            this.ReportItemKey = this.cloudFolderManager.SelectedReportItemKey;

            this.InvokeSelectedItem();
        }

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // When the login check fails, the folder listing stays unloaded.
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(this.intPtrOwner)) return;

            await this.RefreshAsync();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public so callers can reload the listing after the first load.
        /// </summary>
        public async Task RefreshAsync()
        {
            await this.cloudFolderManager.RefreshAsync(null, true);
        }

        #endregion

        #region Ctor

        public StiCloudOpenControl(nint intPtrOwner)
        {
            this.InitializeComponent();

            this.intPtrOwner = intPtrOwner;
            // The manager gets the same handle as the control.
            this.cloudFolderManager.IntPtr = intPtrOwner;

            this.Loaded += This_Loaded;
            this.cloudFolderManager.ItemClick += CloudFolderManager_ItemClick;
        }

        #endregion
    }
}
