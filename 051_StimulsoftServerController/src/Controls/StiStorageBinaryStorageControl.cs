/*
 * Lets the user choose where the server keeps binary resources (Azure Blob Storage, Azure File
 * Storage, the database or a folder on disk) and writes that choice into StiServerConfig.Storage.
 * Assigning StorageControl fills the type list and selects the configured type. That selection
 * runs the selection handler, which shows the matching input panel and loads the stored value.
 * Every edit marks IsChangedConnection and asks the owning StiStorageControl to update its save
 * button. CheckSaveButton compares the screen with the config, and Save copies the screen into the
 * config. Both Azure types share one connection-string box, so switching between them reloads that
 * box from the config.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.WindowsAzure.Storage;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Server.Controller.Images;
using Stimulsoft.Server.Helpers;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Controller.Controls
{
    ///<summary>
    /// Interaction logic for StiStorageBinaryStorageControl.xaml
    /// </summary>
    public partial class StiStorageBinaryStorageControl
    {
        #region Properties
        /// <summary>
        /// Set to true by any edit of the connection string or folder path. This includes the
        /// reload that happens when the type changes, and it is never reset here.
        /// </summary>
        public bool IsChangedConnection { get; set; }

        public StiStorageControl StorageControl
        {
            get 
            { 
                return storageControl;
            }
            set
            {
                // The field must be assigned before Build, because Build changes the combo
                // selection, and the selection handler calls into storageControl and reads its
                // database panel.
                storageControl = value;
                Build();
            }
        }
        #endregion

        #region Methods
        private void DoScaling()
        {
            this.imageButtonSelectBinaryFolder.Source = StiControllerImages.Items.FileOpen(StiImageSize.Small);
            this.imageButtonCleanBinaryFolder.Source = StiControllerImages.Items.ClearContent(StiImageSize.Small);
            this.imageButtonClean.Source = StiControllerImages.Items.ClearContent(StiImageSize.Small);
            this.imageButtonTest.Source = StiControllerImages.Items.Check(StiImageSize.Small);
            this.imageCopy.Source = StiControllerImages.Items.Copy(StiImageSize.Small);
            this.imageCut.Source = StiControllerImages.Items.Cut(StiImageSize.Small);
            this.imagePaste.Source = StiControllerImages.Items.Paste(StiImageSize.Small);
        }

        private void Build()
        {
            // These display strings double as identifiers: Build, CheckSaveButton, Save and the
            // selection handler all match on exactly these literals.
            this.comboBoxType.Items.Add("Azure Blob Storage");
            this.comboBoxType.Items.Add("Azure File Storage");
            this.comboBoxType.Items.Add("Database");
            this.comboBoxType.Items.Add("File System");

            // Changing SelectedItem here raises ComboBoxType_SelectionChanged, which shows the
            // right panel and loads the Azure connection string from the config. For this reason
            // only the file-system path is filled in directly.
            switch (StiServerConfig.Storage.BinaryStorageType)
            {
                case StiBinaryStorageType.AzureBlobStorage:
                    this.comboBoxType.SelectedItem = "Azure Blob Storage";
                    break;

                case StiBinaryStorageType.AzureFileStorage:
                    this.comboBoxType.SelectedItem = "Azure File Storage";
                    break;

                case StiBinaryStorageType.Database:
                    this.comboBoxType.SelectedItem = "Database";
                    break;

                case StiBinaryStorageType.FileSystem:
                    this.comboBoxType.SelectedItem = "File System";
                    this.textBoxFileSystem.Text = StiServerConfig.Storage.BinaryFileStoragePath;
                    break;
            }
        }

        private void ShowTestConnectionProgress()
        {
            this.imageButtonTest.Opacity = 0.3;
            this.progressTestConnection.Visibility = Visibility.Visible;
            this.progressTestConnection.IsActive = true;
        }

        private void HideTestConnectionProgress()
        {
            this.progressTestConnection.IsActive = false;
            this.progressTestConnection.Visibility = Visibility.Collapsed;
            this.imageButtonTest.Opacity = 1;
        }

        /// <summary>
        /// Returns false only when the selected type equals the configured type and its value is
        /// unchanged. For example, with Database configured and Database selected, it returns false
        /// whatever the text boxes hold. With File System configured at C:\Data and the box holding
        /// C:\Data2, it returns true. If the configured type has no case here, the result stays
        /// true.
        /// </summary>
        public bool CheckSaveButton()
        {
            bool result = true;

            switch (StiServerConfig.Storage.BinaryStorageType)
            {
                case StiBinaryStorageType.AzureBlobStorage:
                    if (this.comboBoxType.SelectedItem as string == "Azure Blob Storage" &&
                        this.textBoxAzureStorage.Text == StiServerConfig.Storage.AzureBlobStorageConnectionString)
                        result = false;
                    break;

                case StiBinaryStorageType.AzureFileStorage:
                    if (this.comboBoxType.SelectedItem as string == "Azure File Storage" &&
                        this.textBoxAzureStorage.Text == StiServerConfig.Storage.AzureFileStorageConnectionString)
                        result = false;
                    break;

                case StiBinaryStorageType.Database:
                    if (this.comboBoxType.SelectedItem as string == "Database")
                        result = false;
                    break;

                case StiBinaryStorageType.FileSystem:
                    if (this.comboBoxType.SelectedItem as string == "File System" &&
                        this.textBoxFileSystem.Text == StiServerConfig.Storage.BinaryFileStoragePath)
                        result = false;
                    break;
            }

            return result;
        }

        public void Save()
        {
            // Both Azure types take their connection string from the same textBoxAzureStorage. If
            // nothing is selected, none of the cases match and the config is left unchanged.
            switch (this.comboBoxType.SelectedItem as string)
            {
                case "Azure Blob Storage":
                    StiServerConfig.Storage.BinaryStorageType = StiBinaryStorageType.AzureBlobStorage;
                    StiServerConfig.Storage.AzureBlobStorageConnectionString = this.textBoxAzureStorage.Text;
                    return;

                case "Azure File Storage":
                    StiServerConfig.Storage.BinaryStorageType = StiBinaryStorageType.AzureFileStorage;
                    StiServerConfig.Storage.AzureFileStorageConnectionString = this.textBoxAzureStorage.Text;
                    return;

                case "Database":
                    StiServerConfig.Storage.BinaryStorageType = StiBinaryStorageType.Database;
                    return;

                case "File System":
                    StiServerConfig.Storage.BinaryStorageType = StiBinaryStorageType.FileSystem;

                    // A path that is only whitespace is stored as an empty string, not as the
                    // spaces typed.
                    if (string.IsNullOrWhiteSpace(this.textBoxFileSystem.Text))
                    {
                        StiServerConfig.Storage.BinaryFileStoragePath = string.Empty;
                    }
                    else
                    {
                        StiServerConfig.Storage.BinaryFileStoragePath = this.textBoxFileSystem.Text;
                    }
                    return;
            }
        }

        public void SetAzureStorageFocus()
        {
            // As with the host-name focus on the SMTP form, focus is deferred by 50 ms and set
            // only once, because the timer stops itself on its first tick.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(50);
            timer.Tick += (sender, e) =>
            {
                ((DispatcherTimer)sender).Stop();
                this.textBoxAzureStorage.Focus();
            };

            timer.Start();
        }
        #endregion

        #region Events
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flag is raised while the handler itself restores the previous selection, so that
            // restoring does not run the checks and panel updates a second time.
            if (this.lockBinaryStorageType) return;

            // If the database panel is set to SQL CE, choosing Database is rejected: a message is
            // shown and the combo is put back to the last accepted type.
            if (this.StorageControl.storageDatabase.comboBoxDataSourceType.SelectedItem as string == "SQL CE" &&
                this.comboBoxType.SelectedItem as string == "Database")
            {
                CloudMessageBox.Show("Sorry, you cannot store binary resource in SqlCe database!", MessageBoxImage.Error);

                this.lockBinaryStorageType = true;
                this.comboBoxType.SelectedItem = this.lastBinaryStorageType;
                this.lockBinaryStorageType = false;
                return;
            }
            // Only a selection that passed the check above is remembered, so a later rejection
            // always goes back to a valid choice.
            this.lastBinaryStorageType = this.comboBoxType.SelectedItem as string;

            switch (this.comboBoxType.SelectedItem as string)
            {
                case "Azure Blob Storage":
                    // Loading the stored string raises TextChanged, which sets IsChangedConnection
                    // even though the user has typed nothing.
                    this.textBoxAzureStorage.Text = StiServerConfig.Storage.AzureBlobStorageConnectionString;

                    this.panelAzureStorage.Visibility = Visibility.Visible;
                    this.panelFileSystem.Visibility = Visibility.Collapsed;
                    break;

                case "Azure File Storage":
                    this.textBoxAzureStorage.Text = StiServerConfig.Storage.AzureFileStorageConnectionString;

                    this.panelAzureStorage.Visibility = Visibility.Visible;
                    this.panelFileSystem.Visibility = Visibility.Collapsed;
                    break;

                case "Database":
                    this.panelFileSystem.Visibility = Visibility.Collapsed;
                    this.panelAzureStorage.Visibility = Visibility.Collapsed;
                    break;

                case "File System":
                    // The hint shows the default resource folder from StiServerFile.Resources.
                    // TextBoxFileSystem_TextChanged shows it only while the path box is empty or
                    // whitespace.
                    this.textBoxHintFileSystem.Text = $"Default: {StiServerFile.Resources.GetFolder()}";

                    this.panelFileSystem.Visibility = Visibility.Visible;
                    this.panelAzureStorage.Visibility = Visibility.Collapsed;
                    break;
            }

            this.storageControl.CheckStateSaveButton();
        }

        private void TextBoxAzureStorage_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.IsChangedConnection = true;
            this.storageControl.CheckStateSaveButton();
        }

        private void TextBoxAzureStorage_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Cut and Copy are enabled only while some text is selected in the connection-string
            // box.
            this.menuItemCopy.IsEnabled = this.menuItemCut.IsEnabled =
                !string.IsNullOrEmpty(this.textBoxAzureStorage.SelectedText);
        }

        private void MenuItemCut_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxAzureStorage.Cut();
        }

        private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxAzureStorage.Copy();
        }

        private void MenuItemPaste_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxAzureStorage.Paste();
        }

        private void ButtonCleanBinaryFolder_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxFileSystem.Text = string.Empty;
        }

        private void ButtonSelectBinaryFolder_Click(object sender, RoutedEventArgs e)
        {
            using (var folder = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.textBoxFileSystem.Text = folder.SelectedPath;
                }
            }
        }

        private void OnCleanConnectionStringClick(object sender, RoutedEventArgs e)
        {
            this.textBoxAzureStorage.Text = string.Empty;
        }

        private void ButtonTestConnection_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            ShowTestConnectionProgress();

            try
            {
                // The connection string is only parsed into an account; no request is made to
                // Azure. A success therefore means the format is valid, not that the storage can
                // be reached.
                CloudStorageAccount.Parse(this.textBoxAzureStorage.Text);
                ErrorProviderHelper.ShowError(
                    this.textBoxAzureStorage, 
                    this, 
                    "Connection Successfull.", 
                    StiErrorAlignment.TopLeft, 
                    true,
                    0,
                    0, 
                    MessageControlType.Information);
            }
            catch (Exception ex)
            {
                // The parser's own exception message is appended, so the user sees which part of
                // the string was rejected.
                ErrorProviderHelper.ShowError(this.textBoxAzureStorage, this,
                 string.Format("Connection Error: {0}", ex.Message), StiErrorAlignment.TopLeft,
                    true, 0, 0, MessageControlType.Error);
            }
            finally
            {
                // Running in finally restores the control and hides the progress indicator whether
                // parsing succeeded or threw.
                this.IsEnabled = true;
                HideTestConnectionProgress();
            }
        }

        private void TextBoxFileSystem_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Hidden rather than Collapsed keeps the hint's space in the layout, so the panel does
            // not shift while the user types.
            this.textBoxHintFileSystem.Visibility = string.IsNullOrWhiteSpace(this.textBoxFileSystem.Text) ? Visibility.Visible : Visibility.Hidden;
            this.IsChangedConnection = true;
            this.storageControl.CheckStateSaveButton();
        }
        #endregion

        #region Fields
        /// <summary>
        /// The combo text of the last accepted storage type; used to revert a rejected Database
        /// choice.
        /// </summary>
        private string lastBinaryStorageType;
        /// <summary>
        /// True only while the selection handler is reverting the combo itself.
        /// </summary>
        private bool lockBinaryStorageType;
        private StiStorageControl storageControl;
        #endregion

        #region Constructors
        public StiStorageBinaryStorageControl()
        {
            InitializeComponent();
            // The type list is not built here; that happens when StorageControl is assigned.
            this.DoScaling();
        }
        #endregion
    }
}
