/*
 * Dialog that hosts the cloud folder manager for opening a report or picking a folder, and exposes
 * the selection and the loaded report. On load it checks the login and lists the root folder.
 * ItemClick enables the Open button according to ViewMode. Open, or a double-click on a report,
 * loads the report (except in folder mode) and closes the window with DialogResult true. The
 * ShowDialog overloads attach a native owner handle and position the window.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiCloudOpenWindow : StiWindow, IStiCloudOpenWindow
    {
        public StiCloudOpenWindow()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            Localize();
            // The login check in This_Loaded needs a window handle, which exists once the window
            // is loaded.
            Loaded += This_Loaded;
            // Hiding the caption buttons needs the native window, so it waits for
            // SourceInitialized.
            SourceInitialized += (x, y) => { this.HideMinimizeAndMaximizeButtons(); };

            cloudFolderManager.SelectedReportMouseDoubleClick += CloudFolderManager_SelectedReportMouseDoubleClick;
            cloudFolderManager.ItemClick += CloudFolderManager_ItemClick;
        }

        public string ReportItemKey => cloudFolderManager.SelectedReportItemKey;
        public string ReportItemName => cloudFolderManager.SelectedReportItemName;
        /// <summary>
        /// Typed as object; in folder mode it holds the StiFolderItem clicked last.
        /// </summary>
        public object FolderItem => cloudFolderManager.SelectedFolderItem;
        /// <summary>
        /// Set only by the double-click and Open handlers; stays null when nothing was loaded.
        /// </summary>
        public IStiReport Report { get; private set; }
        public StiViewItemsMode ViewMode
        {
            get { return cloudFolderManager.ViewMode; }
            set { cloudFolderManager.ViewMode = value; }
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "Open");
            this.buttonOpen.Content = StiLocalization.Get("Buttons", "Open").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public async Task<IStiReport> GetSelectedReport()
        {
            return await this.cloudFolderManager.GetSelectedReportAsync();
        }

        public bool? ShowDialog(IntPtr intPtr, double? left, double? top)
        {
            // A native owner keeps the dialog above a host known only by its handle. A missing
            // coordinate centres the window on the primary screen along that axis; for example,
            // width 600 on a 1920-wide screen gives Left 660.
            var helper = new WindowInteropHelper(this);
            helper.Owner = intPtr;
            if (left != null)
            {
                this.Left = (double)left;
            }
            else
            {
                var wigth = SystemParameters.PrimaryScreenWidth;
                this.Left = (wigth - this.Width) / 2;
            }
            if (top != null)
            {
                this.Top =  (double)top;
            }
            else
            {
                var height = SystemParameters.PrimaryScreenHeight;
                this.Top = (height - this.Height) / 2;
            }
            return this.ShowDialog();
        }

        /// <summary>
        /// The WPF designers hand their window (the WinForms ones its handle).
        /// </summary>
        public bool? ShowDialog(dynamic owner, double? left, double? top)
        {
            // A Window supplies its handle and an IntPtr is used as is; anything else becomes
            // IntPtr.Zero, which sets no owner.
            IntPtr handle = owner is Window window ? new WindowInteropHelper(window).Handle : owner is IntPtr ptr ? ptr : IntPtr.Zero;
            return ShowDialog(handle, left, top);
        }

        #region Event handlers

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            var handle = new WindowInteropHelper(this).Handle;
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(handle))
            {
                this.Close();
                return;
            }
            // With no key the manager lists the root folder.
            await this.cloudFolderManager.RefreshAsync();
        }
        
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void CloudFolderManager_ItemClick(object sender, EventArgs e)
        {
            // In folder mode Open needs a selected folder; otherwise it needs a selected report
            // key.
            if (this.ViewMode == StiViewItemsMode.OnlyFolder)
            {
                this.buttonOpen.IsEnabled = this.cloudFolderManager.SelectedFolderItem != null;
                return;
            }
            this.buttonOpen.IsEnabled = !string.IsNullOrEmpty(this.cloudFolderManager.SelectedReportItemKey);
        }

        private async void CloudFolderManager_SelectedReportMouseDoubleClick(object sender, EventArgs e)
        {
            // The dialog closes with true even when loading returns null, so callers must check
            // Report.
            this.Report = await this.cloudFolderManager.GetSelectedReportAsync();
            this.DialogResult = true;
            this.Close();
        }

        private async void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // Folder mode loads nothing, and the caller reads FolderItem instead.
            if (this.ViewMode != StiViewItemsMode.OnlyFolder)
            {
                this.Report = await this.cloudFolderManager.GetSelectedReportAsync();
            }
            this.DialogResult = true;
            this.Close();
        }

        #endregion
    }
}
