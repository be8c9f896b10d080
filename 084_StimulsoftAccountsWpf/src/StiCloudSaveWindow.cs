/*
 * A dialog that saves the given report to the cloud as a report template, either replacing a
 * template of the same name in the browsed folder or creating a new one in the current folder. The
 * constructor picks a default name. On load the window checks the login and fills the folder
 * browser, and clicking a browsed item copies its name into the name box. Saving serializes the
 * report, encrypted when a password is known, checks the size quota, uploads it with percentage
 * text, and records success for ShowDialog(IntPtr, ...) to return. The isAutoClosed flag blocks
 * any close while a save runs; the save handler then closes the window itself.
 */
namespace Stimulsoft.Accounts.Wpf
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using Stimulsoft.Accounts.Wpf.ControlsV2;
    using Stimulsoft.Accounts.Wpf.Helper;
    using Stimulsoft.Accounts.Wpf.Items;
    using Stimulsoft.Client.Items;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dashboard.Helpers;
    using Stimulsoft.Server.Connect;
    using Stimulsoft.Server.Objects;

    #endregion

    public partial class StiCloudSaveWindow : StiWindow, IStiCloudSaveWindow
    {
        #region Fields
        /// <summary>
        /// Password used to encrypt the saved bytes; a null or empty value makes SaveReportAsync
        /// store the report unencrypted.
        /// </summary>
        private string password;

        /// <summary>
        /// True while ButtonSave_Click is working; This_Closing cancels every close request while
        /// it is set, and the handler's finally block clears it before closing the window itself.
        /// </summary>
        private bool isAutoClosed;

        /// <summary>
        /// Localized "saving" prefix, filled by Localize, that the progress text repeats with a
        /// percentage appended.
        /// </summary>
        private string textStateProgress = "";

        /// <summary>
        /// Set to true only after an upload finishes without a server error; ShowDialog(IntPtr,
        /// ...) returns this instead of the WPF DialogResult.
        /// </summary>
        private bool resultDialogResult;
        #endregion

        #region Properties
        /// <summary>
        /// Key of the cloud item targeted by the last save; it is assigned before the upload, so it
        /// can be set even when the upload fails.
        /// </summary>
        public string ReportItemKey { get; private set; }

        public IStiReport Report { get; }
        #endregion

        #region Methods
        public StiCloudSaveWindow(StiReport report, string password, string fileName)
        {
            this.InitializeComponent();

            // In the designer only the XAML is built, with no localization, report or handlers.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();

            this.Report = report;
            // An explicit password wins over the report's own password.
            this.password = password ?? report.Password;

            // The default name falls back in order: the report file name without extension (for
            // example "C:\r\Sales.mrt" gives "Sales"), the report name, the alias, and finally the
            // localized name of the report component.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Path.GetFileNameWithoutExtension(report.ReportFile);
            }
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = report.ReportName;
            }
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = report.ReportAlias;
            }
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = StiLocalization.Get("Components", "StiReport");
            }
            this.textBoxName.Text = fileName;
            
            this.Loaded += this.This_Loaded;

            // SourceInitialized is raised once the native window exists, which is the earliest
            // point the window buttons can be changed.
            this.SourceInitialized += (x, y) => this.HideMinimizeAndMaximizeButtons();
            
            this.cloudFolderManager.ItemClick += this.CloudFolderManager_ItemClick;
            
            StiAccountScaleImageHelper.SetImage(ref this.imageNewFolder, "CloudItems/Folder", 16, 16);
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("...", "");
            this.labelNewFolder.Text = Loc.GetCleaned("Cloud", "FolderWindowTitleNew");
            this.textBlockName.Text = Loc.GetCleaned("Report", "LabelName");
            // Turns "&" accelerator markers into "_", which WPF uses for access keys.
            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.textStateProgress = StiLocalization.Get("DesignerFx", "SavingReport") + "...";
        }

        private StiReport GetReport()
        {
            return this.Report as StiReport;
        }

        /// <summary>
        /// Returns false only when the description dialog is shown and cancelled. When the setting
        /// is off, no dialog appears and it returns true with empty changes.
        /// </summary>
        private bool RequestChanges(out string changes)
        {
            changes = "";
            var showRequestChanges = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
            if (showRequestChanges)
            {
                var windowRequestChanges = new StiRequestChangesSavingCloudWindow
                {
                    Owner = this
                };
                windowRequestChanges.ShowDialog();

                if (windowRequestChanges.DialogResult.GetValueOrDefault())
                {
                    changes = windowRequestChanges.DescriptionText;
                    return true;
                }
                return false; //cancel
            }
            return true;
        }

        private async Task SaveReportAsync(StiReportTemplateItem item, string changes = null)
        {
            var reportByteArray = string.IsNullOrEmpty(this.password)
                ? this.GetReport().SaveToByteArray()
                : this.GetReport().SaveEncryptedReportToByteArray(this.password);

            // Only sizes strictly below the quota are uploaded; a report exactly at the limit gets
            // the quota warning.
            int maxFileSize = StiQuotaHelper.GetMaxFileSize();
            if (reportByteArray.Length < maxFileSize)
            {
                try
                {
                    // The item must already exist on the server, because the bytes are uploaded
                    // under its key.
                    await StiItemsHelper.UploadReportTemplateAsync(item.Key, reportByteArray, changes, this.ProgressUploadReport);
                    this.resultDialogResult = true;
                    
                    StiDashboardRecentHelper.Add(this.GetReport().ContainsDashboard, item.Key, true);

                    // Bytes starting with the ASCII letters "mrx" get the .mrx extension and all
                    // others .mrt; only the item name is stored, with no folder path.
                    if (reportByteArray.Length > 3 &&
                        reportByteArray[0] == 'm' &&
                        reportByteArray[1] == 'r' &&
                        reportByteArray[2] == 'x')
                    {
                        this.GetReport().ReportFile = item.Name + ".mrx";
                    }
                    else
                    {
                        this.GetReport().ReportFile = item.Name + ".mrt";
                    }
                }
                catch (StiServerException ex)
                {
                    CloudMessageBox.Show(ex.Message);
                }
            }
            else
            {
                string message2 = StiQuotaHelper.GetQuotaMaximumFileSizeExceededText(maxFileSize);
                CloudMessageBox.Show(this, message2, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Progress is a fraction: 0.456 becomes Math.Round(45.6) = 46, shown as the saving prefix
        /// followed by "46%".
        /// </summary>
        private bool ProgressUploadReport(float progress)
        {
            this.UpdateProgressText(string.Format("{0} {1}%", this.textStateProgress, (int)Math.Round(100 * progress)));
            return false;
        }

        #region Progress

        private void ShowProgressText(string message)
        {
            this.progress.IsActive = true;
            this.textProgress.Visibility = Visibility.Visible;
            this.textProgress.Text = message;
        }

        private void UpdateProgressText(string message)
        {
            // Invoke moves the text change onto the text block's dispatcher thread, so the upload
            // callback can run on any thread.
            this.textProgress.Dispatcher.Invoke(new Action(() =>
            {
                this.textProgress.Text = message;
            }));
        }

        private void HideProgress()
        {
            this.progress.IsActive = false;
            this.textProgress.Visibility = Visibility.Collapsed;
        }

        #endregion

        /// <summary>
        /// Parents the dialog to a native window handle and applies Left and Top only when they are
        /// given. The result is false unless an upload succeeded, even if the window was closed
        /// normally.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr, double? left, double? top)
        {
            var wih = new WindowInteropHelper(this);
            wih.Owner = intPtr;

            if (left != null) this.Left = (double)left;
            if (top != null) this.Top = (double)top;

            this.ShowDialog();

            return this.resultDialogResult;
        }

        /// <summary>
        /// The window saves the report to the cloud so that it can be shared next (the designers' Share
        /// opens the share window on the saved item).
        /// </summary>
        public void SetShareMode()
        {
            this.Title = StiLocalization.Get("Cloud", "Share");
        }

        #endregion

        #region Handler

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle is used as the owner of any login prompt; if the user is not
            // logged in, the window closes before anything is loaded.
            var handle = new WindowInteropHelper(this).Handle;
            if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(handle))
            {
                this.Close();
                return;
            }

            // A null key refreshes from the root folder.
            await this.cloudFolderManager.RefreshAsync(null, true);

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = this.isAutoClosed;
        }
        
        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // Set first, so that a close request during the awaits below is cancelled.
            this.isAutoClosed = true;

            this.cloudFolderManager.ActivateProgress(true);
            this.ShowProgressText(this.textStateProgress + " 0%");

            string reportName = this.textBoxName.Text;

            StiItem itemExists = null;
            // Exact, case-sensitive match against the templates of the folder currently shown; the
            // first match wins.
            foreach (var item in this.cloudFolderManager.ReportTemplates)
            {
                if (item.Name.Equals(reportName))
                {
                    itemExists = item;
                    break;
                }
            }

            try
            {
                if (itemExists != null)
                {
                    string message = string.Format(StiLocalization.Get("Questions", "qnReplace"), reportName);
                    if (CloudMessageBox.Show(this, message, StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo) ==
                        MessageBoxResult.Yes)
                    {
                        string changes;
                        // If this description dialog is cancelled, nothing is uploaded, but
                        // isAutoClosed stays true, so the finally block still closes the window.
                        bool requestChangesResult = this.RequestChanges(out changes);
                        if (requestChangesResult)
                        {
                            this.ReportItemKey = itemExists.Key;
                            // The item is fetched fresh by key so the upload works on the server's
                            // current template object.
                            var item = await StiUserInfo.Connection.Items.GetByKeyAsync(this.ReportItemKey) as StiReportTemplateItem;

                            await this.SaveReportAsync(item, changes);
                            
                        }
                    }
                    else
                    {
                        // Answering No clears the flag so that finally leaves the window open for
                        // another name.
                        this.isAutoClosed = false;
                        return;
                    }
                }
                else
                {
                    string currentFolderKey = this.cloudFolderManager.GetCurrentFolderKey();
                    // A null folder key means the browser is at the root, so the template is
                    // created in the root item.
                    var folderItem = currentFolderKey != null
                        ? await StiUserInfo.Connection.Items.GetByKeyAsync(currentFolderKey) as StiFolderItem
                        : StiUserInfo.Connection.Items.Root;
                    var newReportTemplate = folderItem.NewReportTemplate(reportName);
                    // The empty template item is created on the server first; its content is
                    // uploaded afterwards.
                    var newItem = await newReportTemplate.SaveAsync();

                    this.ReportItemKey = newItem.Key;

                    await this.SaveReportAsync(newReportTemplate);
                }
            }
            catch (Exception ex)
            {
                CloudMessageBox.Show(this, ex.Message);
            }
            finally
            {
                this.cloudFolderManager.ActivateProgress(false);

                // The flag is cleared before Close, otherwise This_Closing would cancel this
                // close.
                if (this.isAutoClosed)
                {
                    this.isAutoClosed = false;
                    this.Close();
                }
                this.isAutoClosed = false;

                this.HideProgress();
            }
        }

        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            // The new folder is created inside the folder the browser currently shows.
            var windowNewFolder = new Items.StiCloudNewFolderWindow
            {
                Owner = this
            };

            var dr = windowNewFolder.ShowDialog();
            if (dr.GetValueOrDefault())
            {
                string name = windowNewFolder.GetFolderName();
                string currentFolderKey = this.cloudFolderManager.GetCurrentFolderKey();
                await this.cloudFolderManager.CreateNewFolder(name, currentFolderKey);
            }
        }

        private void CloudFolderManager_ItemClick(object sender, EventArgs e)
        {
            // The folder manager passes the clicked item as the sender; senders that are not items
            // are ignored.
            var parameter = sender as StiItem;
            if (parameter != null)
            {
                this.textBoxName.Text = parameter.Name;
            }
        }

        private void CloudFolderManager_ErrorOccurred(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
