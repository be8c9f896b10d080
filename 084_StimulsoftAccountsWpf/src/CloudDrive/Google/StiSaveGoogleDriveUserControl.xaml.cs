/*
 * Implements a WPF panel, hosted in a ribbon menu, for saving the current report to Google Drive.
 * It shows one Drive folder at a time, listing its subfolders and .mrt report files, and uploads
 * the report into the folder being shown. FillItemsAsync is the single loader: folder clicks,
 * breadcrumb and up-level buttons, sort changes, deletes, new folders and the refresh after a save
 * all call it with a folder id. Before listing, it records that id as currentFolderId and the
 * folder's first parent as prevFolderId, which the save, new-folder and up-level paths then read.
 * Each Drive operation builds its own StiGoogleDriveClient from the owner window handle, and most
 * failures are written to the error text rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Google.Apis.Drive.v3.Data;
using Stimulsoft.Accounts.Wpf.Items;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    /// <summary>
    /// Interaction logic for StiSaveGoogleDriveUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiSaveGoogleDriveUserControl : UserControl, IStiSaveGoogleDriveUserControl
    {
        #region Fields
        /// <summary>
        /// Native handle of the owner window, taken from the ribbon menu control. It is passed to
        /// every StiGoogleDriveClient and used as the owner of the new-folder dialog; a zero value
        /// leaves that dialog unowned.
        /// </summary>
        private IntPtr intPtr;

        /// <summary>
        /// Id of the first parent of the folder being shown, or empty at the root or when Drive
        /// reports no parents. ButtonUpLevel_Click passes it to FillItemsAsync, where an empty
        /// value loads the root.
        /// </summary>
        private string prevFolderId = string.Empty;

        /// <summary>
        /// The exact key last passed to FillItemsAsync, so it stays null or empty while the root is
        /// shown. It is reused as the upload target, as the parent for new folders, and as the key
        /// for refreshes.
        /// </summary>
        private string currentFolderId = string.Empty;

        private IStiRibbonMenuControl ribbonMenuControl;

        /// <summary>
        /// Current listing order, shared by FillItemsAsync (ordering), UpdateSortType (glyphs) and
        /// the two sort button handlers (toggling).
        /// </summary>
        private StiRecentFileStructureSort sort;
        #endregion

        #region Constructor
        public StiSaveGoogleDriveUserControl(IStiRibbonMenuControl ribbonMenuControl)
        {
            // Named XAML elements only exist after InitializeComponent, so it must run before the
            // image and text setup below.
            this.InitializeComponent();

            this.intPtr = ribbonMenuControl.GetOwnerWindowHandle();
            this.ribbonMenuControl = ribbonMenuControl;

            // Registers DoScaling as the callback of the theme icon updater, then runs it once so
            // icons are present before the first theme change.
            StiThemeIconUpdater.Init(this, () => DoScaling());
            DoScaling();

            Localize();

            // The Drive listing is deferred to the Loaded event, so no network call is made while
            // the control is being constructed.
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }
        #endregion

        #region IStiSaveGoogleDriveUserControl
        /// <summary>
        /// Fills every visible caption and the up-level tooltip from StiLocalization category/key
        /// pairs. The constructor calls it once; it can be called again to refresh the texts.
        /// </summary>
        public void Localize()
        {
            buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");

            labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), PlacementMode.Bottom);
        }

        /// <summary>
        /// Assigns the new-folder icon, both sort glyphs and the up-level image. Because it is also
        /// the theme updater callback, it must only touch images, not state.
        /// </summary>
        public void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Size32), buttonNewFolderImage, StiScaleImageMode.Default, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), buttonSortByNameImage, StiScaleImageMode.Default, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), buttonSortByDateModifiedImage, StiScaleImageMode.Default, false);
            buttonUpLevel.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.LevelUp(StiImageSize.Size24));
        }

        /// <summary>
        /// Shows only the glyph of the active sort column. A descending order rotates that glyph by
        /// 180 degrees, and an ascending order clears the transform so the glyph returns to its
        /// normal orientation.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    buttonSortByNameImage.Visibility = Visibility.Visible;
                    buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    buttonSortByNameImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    buttonSortByNameImage.Visibility = Visibility.Visible;
                    buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    buttonSortByDateModifiedImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    break;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads one folder into the list. A null or empty key means the root; any other key is a
        /// Drive file id. The whole grid is disabled while requests run and re-enabled in the
        /// finally block, so overlapping clicks cannot start a second load mid-way.
        /// </summary>
        private async Task FillItemsAsync(string itemKey = null)
        {
            this.error.Visibility = Visibility.Collapsed;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            try
            {
                this.listBoxFileStructure.Items.Clear();
                // Stored before the root substitution below, so currentFolderId stays null or
                // empty at the root instead of becoming "root".
                this.currentFolderId = itemKey;

                var cloudClient = new StiGoogleDriveClient(intPtr);
                List<global::Google.Apis.Drive.v3.Data.File> items;
                
                if (!string.IsNullOrEmpty(itemKey))
                {
                    var itemFile = await cloudClient.GetFileAsync(itemKey);
                    // Only the first parent is kept for up-level navigation; a file with several
                    // parents always goes up to Parents[0].
                    prevFolderId = itemFile.Parents != null && itemFile.Parents.Count > 0
                        ? itemFile.Parents[0]
                        : string.Empty;
                }
                else
                {
                    // For the root, the literal "root" is the key sent to the listing and
                    // breadcrumb calls.
                    itemKey = "root";
                    prevFolderId = string.Empty;
                }

                items = await cloudClient.GetDriveItemsAsync(itemKey);

                // Breadcrumb and sort glyphs are refreshed after the listing request returns and
                // before the list is filled.
                UpdateCurrentFullPath(itemKey);
                UpdateSortType();

                if (items != null)
                {
                    // Anything that is neither an .mrt file nor a folder is left out of the list.
                    // Because IsReport compares FileExtension exactly with "mrt", a file with the
                    // extension "MRT" is also left out.
                    var files = items.Where(f => IsReport(f));
                    var folders = items.Where(f => IsFolder(f));

                    // Folders and files are ordered separately, and all folders are added before
                    // any file whatever the sort. For example, NameDesc on folders B, A and files
                    // z.mrt, a.mrt lists B, A, z.mrt, a.mrt.
                    switch (this.sort)
                    {
                        case StiRecentFileStructureSort.NameAsc:
                            {
                                if (folders != null)
                                {
                                    folders = folders.OrderBy(x => x.Name).ToArray();
                                }
                                
                                if (files != null)
                                {
                                    files = files.OrderBy(x => x.Name).ToArray();
                                }
                            }
                            break;

                        case StiRecentFileStructureSort.NameDesc:
                            {
                                if (folders != null)
                                {
                                    folders = folders.OrderByDescending(x => x.Name).ToArray();
                                }

                                if (files != null)
                                {
                                    files = files.OrderByDescending(x => x.Name).ToArray();
                                }
                            }
                            break;

                        case StiRecentFileStructureSort.DateModifiedAsc:
                            {
                                if (folders != null)
                                {
                                    // Sorts on the nullable ModifiedTime, so items without a time
                                    // come first in ascending order and last in descending order.
                                    folders = folders.OrderBy(x => x.ModifiedTime).ToArray();
                                }

                                if (files != null)
                                {
                                    files = files.OrderBy(x => x.ModifiedTime).ToArray();
                                }
                            }
                            break;

                        case StiRecentFileStructureSort.DateModifiedDesc:
                            {
                                if (folders != null)
                                {
                                    folders = folders.OrderByDescending(x => x.ModifiedTime).ToArray();
                                }

                                if (files != null)
                                {
                                    files = files.OrderByDescending(x => x.ModifiedTime).ToArray();
                                }
                            }
                            break;
                    }

                    foreach (var dir in folders)
                    {
                        var di = CreateFolderItem(dir);
                        this.listBoxFileStructure.Items.Add(di);
                    }

                    foreach (var file in files)
                    {
                        var fi = CreateFileItem(file);
                        this.listBoxFileStructure.Items.Add(fi);
                    }
                }
            }
            catch (Exception e)
            {
                // Closing the sign-in without completing it closes the whole ribbon menu instead
                // of showing an error.
                if (e is StiGoogleAuthCanceledException)
                {
                    this.ribbonMenuControl.CloseMenu();
                }
                else
                {
                    this.error.Visibility = Visibility.Visible;
                    this.error.Text = e.Message;
                }
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the grid is never left
                // disabled.
                this.rootGrid.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Builds the breadcrumb: the ancestors from GetFullPathAsync followed by the current
        /// folder. It is also called with "root", so the root gets one request too. Because it is
        /// async void, an exception here does not reach the catch in FillItemsAsync; it is shown here.
        /// </summary>
        private async void UpdateCurrentFullPath(string itemKey)
        {
            if (string.IsNullOrEmpty(itemKey))
            {
                return;
            }
            
            try
            {
            var cloudClient = new StiGoogleDriveClient(intPtr);
            var currentFolder = await cloudClient.GetFileAsync(itemKey);

            var items = await cloudClient.GetFullPathAsync(currentFolder);
            // Counted before the current folder is appended below, so the up-level button is
            // enabled only when at least one ancestor exists.
            this.buttonUpLevel.IsEnabled = items.Count > 0;

            items.Add(new KeyValuePair<string, string>(currentFolder.Id, currentFolder.Name));

            this.panelOtherFolders.Children.Clear();
            // Builds one button per path entry, with a non-clickable " » " separator before every
            // entry except the first. For two ancestors plus the current folder, that gives three
            // folder buttons and two separators.
            for (int index = 0; index < items.Count; index++)
            {
                var item = items[index];
                if (index > 0)
                {
                    var btnType = new Ribbon22ButtonWithoutBorder
                    {
                        IsHitTestVisible = false,
                        Content = " » ",
                        Padding = new Thickness(6, 0, 6, 0),
                        Height = 28,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    this.panelOtherFolders.Children.Add(btnType);
                }

                object content = null;
                // The first entry gets the browse icon beside its name; later entries show only
                // the name.
                if (index == 0)
                {
                    var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };

                    var img = new Image();
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(StiImageSize.Size32), img, StiScaleImageMode.Default, false);

                    var tb = new TextBlock
                    {
                        Margin = new Thickness(6, 0, 0, 0),
                        Text = item.Value.ToString()
                    };

                    stackPanel.Children.Add(img);
                    stackPanel.Children.Add(tb);

                    content = stackPanel;
                }
                else
                {
                    content = item.Value;
                }

                // Tag holds the (id, name) pair, and OtherFolderButton_Click reads its Key to
                // navigate to that folder.
                var btn = new Ribbon22ButtonWithoutBorder
                {
                    Tag = item,
                    Content = content,
                    Padding = new Thickness(6, 0, 6, 0),
                    Height = 28,
                    VerticalAlignment = VerticalAlignment.Center
                };

                btn.Click += this.OtherFolderButton_Click;

                this.panelOtherFolders.Children.Add(btn);
            }
            }
            catch (Exception e)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = e.Message;
            }
        }

        private bool IsFolder(global::Google.Apis.Drive.v3.Data.File f)
        {
            // Drive marks folders with this MIME type rather than with an extension.
            return f.MimeType == "application/vnd.google-apps.folder";
        }

        private bool IsReport(global::Google.Apis.Drive.v3.Data.File f)
        {
            return f.FileExtension == "mrt";
        }

        /// <summary>
        /// Wraps a Drive folder as a list item. The File object goes in Tag so clicks and deletes
        /// can recover its Id and type. The date column uses the current culture's short date and
        /// short time joined by a space, and is left unset when Drive gives no modification time.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(global::Google.Apis.Drive.v3.Data.File dir, bool showDateModified = true)
        {
            var di = new Ribbon22FileStructureListBoxItem
            {
                Text = dir.Name,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Size16)),
                Tag = dir
            };

            if (showDateModified)
            {
                if (dir.ModifiedTime.HasValue)
                {
                    di.DateModified = dir.ModifiedTime.Value.ToShortDateString() + " " + dir.ModifiedTime.Value.ToShortTimeString();
                }
            }

            return di;
        }

        /// <summary>
        /// Same as CreateFolderItem, but uses the report-file icon.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(global::Google.Apis.Drive.v3.Data.File file, bool showDateModified = true)
        {
            var fi = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = file.Name,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile())
            };

            if (showDateModified)
            {
                if (file.ModifiedTime.HasValue)
                {
                    fi.DateModified = file.ModifiedTime.Value.ToShortDateString() + " " + file.ModifiedTime.Value.ToShortTimeString();
                }
            }

            return fi;
        }

        /// <summary>
        /// Opens a folder by reloading the list with its id. A report click copies the name into
        /// the text box and saves at once, overwriting nothing locally but uploading under that
        /// name. Items of any other type are ignored.
        /// </summary>
        private async Task ProcessItemClickAsync(global::Google.Apis.Drive.v3.Data.File file)
        {
            if (IsFolder(file))
            {
                await this.FillItemsAsync(file.Id);
            }
            else if (IsReport(file))
            {
                this.textBoxFileName.Text = file.Name;
                await this.ProcessSaveAsync();
            }
        }

        /// <summary>
        /// Locks the name box, new-folder button, list and save button during the upload, and
        /// unlocks them in finally. The report bytes are requested from the ribbon menu control
        /// only after the name has been normalised.
        /// </summary>
        private async Task ProcessSaveAsync()
        {
            this.error.Visibility = Visibility.Collapsed;
            this.textBoxFileName.IsEnabled = false;
            this.buttonNewFolder.IsEnabled = false;
            this.listBoxFileStructure.IsEnabled = false;
            this.buttonSave.IsEnabled = false;

            var reportName = this.textBoxFileName.Text;
            // Adds the extension only when it is missing: "Sales" becomes "Sales.mrt", while
            // "Sales.mrt" is left unchanged.
            if (!reportName.EndsWith(".mrt"))
            {
                reportName = reportName + ".mrt";
            }

            try
            {
                var bytes = await this.ribbonMenuControl.SaveReportToByteArray();
                var cloudClient = new StiGoogleDriveClient(intPtr);
                // Uploads into currentFolderId, which is null or empty when the root is shown.
                // Progress callbacks arrive through WriteProgress.
                await cloudClient.UploadingFileAsync(reportName, this.currentFolderId, bytes, WriteProgress);
            }
            catch (Exception e)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = e.Message;
            }
            finally
            {
                this.textBoxFileName.IsEnabled = true;
                this.buttonNewFolder.IsEnabled = true;
                this.listBoxFileStructure.IsEnabled = true;
                this.buttonSave.IsEnabled = true;

                // The progress indicator is hidden here regardless of outcome, and the name is
                // refocused and fully selected so the user can type a new name straight away.
                this.progressSave.IsActive = false;
                this.labelProgress.Visibility = Visibility.Collapsed;

                this.textBoxFileName.Focus();
                this.textBoxFileName.SelectAll();
            }
        }

        /// <summary>
        /// Upload progress callback. BeginInvoke queues the UI update on the control's dispatcher
        /// without blocking, so the callback may be raised from any thread. For example, (42,
        /// false) shows "42%" and activates the spinner, and completed=true hides both.
        /// </summary>
        private void WriteProgress(int progress, bool completed)
        {
            base.Dispatcher.BeginInvoke((ThreadStart)delegate
            {
                if (!completed)
                {
                    labelProgress.Text = string.Format("{0}%", progress);
                    labelProgress.Visibility = Visibility.Visible;
                    progressSave.IsActive = true;
                }
                else
                {
                    progressSave.IsActive = false;
                    labelProgress.Visibility = Visibility.Collapsed;
                }
            });
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Loads the root first, then fills in the report name from the ribbon menu control and
        /// selects it so typing replaces it.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await this.FillItemsAsync();
            this.textBoxFileName.Text = this.ribbonMenuControl.GetReportName();

            this.textBoxFileName.SelectAll();
            this.textBoxFileName.Focus();
        }

        /// <summary>
        /// Deletes the selected list item, folder or file, by its Drive id, then reloads the
        /// current folder so the item disappears. Doing nothing when no item is selected keeps the
        /// handler harmless on an empty selection.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.error.Visibility = Visibility.Collapsed;

            try
            {
                var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
                if (item == null)
                {
                    return;
                }

                var sfile = item.Tag as global::Google.Apis.Drive.v3.Data.File;
                var cloudClient = new StiGoogleDriveClient(intPtr);
                await cloudClient.DeleteFileAsync(sfile.Id);

                await this.FillItemsAsync(this.currentFolderId);
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// Toggles between NameAsc and NameDesc. Coming from a date order always starts at NameAsc.
        /// The current folder is then reloaded to apply the new order.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.sort = StiRecentFileStructureSort.NameAsc;
                    break;

                case StiRecentFileStructureSort.NameAsc:
                    this.sort = StiRecentFileStructureSort.NameDesc;
                    break;
            }

            await this.FillItemsAsync(this.currentFolderId);
        }

        /// <summary>
        /// Toggles between DateModifiedAsc and DateModifiedDesc. Coming from a name order always
        /// starts at DateModifiedAsc. The current folder is then reloaded.
        /// </summary>
        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;
            }

            await this.FillItemsAsync(this.currentFolderId);
        }

        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.error.Visibility = Visibility.Collapsed;

            try
            {
                StiCloudNewFolderWindow window = new StiCloudNewFolderWindow();
                if (intPtr != IntPtr.Zero)
                {
                    // Setting Owner through WindowInteropHelper ties the WPF dialog to the native
                    // host window; the helper object is not needed after that.
                    WindowInteropHelper owner = new WindowInteropHelper(window)
                    {
                        Owner = intPtr,
                    };
                }

                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // ShowDialog returns a nullable bool, and only an explicit true continues; closing
                // the window or cancelling yields false or null.
                if (window.ShowDialog().GetValueOrDefault())
                {
                    string folderName = window.GetFolderName();
                    var cloudClient = new StiGoogleDriveClient(intPtr);
                    // Creates the folder inside the folder being shown, then navigates into the
                    // new folder rather than refreshing its parent.
                    string newItemKey = await cloudClient.CreateFolderAsync(this.currentFolderId, folderName);

                    await this.FillItemsAsync(newItemKey);
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// Breadcrumb click: the button's Tag is the (id, name) pair set in UpdateCurrentFullPath,
        /// and its Key is the folder id to load.
        /// </summary>
        private async void OtherFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var item = (KeyValuePair<string, string>)((Ribbon22ButtonWithoutBorder)sender).Tag;
            await this.FillItemsAsync(item.Key);
        }

        /// <summary>
        /// Acts only when the mouse is released inside the selected item's own bounds, measured in
        /// the item's coordinates from (0,0) to its ActualWidth and ActualHeight. A release that
        /// has moved off the item is ignored.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
            {
                return;
            }

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
            {
                var f = item.Tag as global::Google.Apis.Drive.v3.Data.File;
                // Folders open immediately. Any other item only copies its name into the text box,
                // so the user still has to confirm with Save or Enter before anything is uploaded.
                if (IsFolder(f))
                {
                    await this.ProcessItemClickAsync(f);
                }
                else
                {
                    //process this in the save filename textbox.
                    this.textBoxFileName.Text = f.Name;
                }
            }
        }

        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // An empty prevFolderId makes FillItemsAsync load the root.
            await this.FillItemsAsync(this.prevFolderId);
        }

        private void TextBoxFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Save is enabled only while the name box is non-empty.
            this.buttonSave.IsEnabled = textBoxFileName.Text.Length > 0;
        }

        /// <summary>
        /// Enter saves the report but, unlike the Save button, does not reload the list afterwards.
        /// </summary>
        private async void TextBoxFileName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                await this.ProcessSaveAsync();
            }
        }

        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            await this.ProcessSaveAsync();
            // Reloads the current folder after the save so the uploaded file appears in the list.
            await this.FillItemsAsync(this.currentFolderId);
        }
        #endregion
    }
}
