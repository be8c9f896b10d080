/*
 * Lets a user browse Google Drive inside a WPF control: listing a folder, searching, sorting,
 * creating or deleting items, and downloading a chosen file into memory. Each action creates a new
 * StiGoogleDriveClient bound to the owner window handle, awaits it, and rebuilds the list box
 * items. FillItemsAsync is the central path: it records currentFolderId and prevFolderId, sorts
 * folders and files, and starts the breadcrumb refresh in UpdateCurrentFullPath. Selection changes
 * raise SelectedFile or UnSelectedFile. UploadAsync downloads the selected file, fills the File*
 * properties and raises UploadCompleted, and UploadCancel cancels it through the shared
 * CancellationTokenSource. Failures are shown in the error text block and are not rethrown.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Image = System.Windows.Controls.Image;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    [DesignTimeVisible(false)]
    public partial class StiOpenGoogleDriveV2UserControl : UserControl, IStiOpenGoogleDriveV2UserControl
    {
        #region WinAPI

        /// <summary>
        /// Window message sent to the owner window when Google sign-in is canceled during a
        /// listing.
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// Win32 call used in one place: sending WM_CLOSE to the owner handle held in intPtr.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion WinAPI

        #region Events

        /// <summary>
        /// Raised with the chosen Drive file as the sender and null event args, so handlers must
        /// cast the sender to get the file.
        /// </summary>
        public event EventHandler SelectedFile;
        private void InvokeSelectedFile(global::Google.Apis.Drive.v3.Data.File file)
        {
            this.SelectedFile?.Invoke(file, null);
        }

        /// <summary>
        /// Raised with a null sender when the selection is cleared or a folder is selected.
        /// </summary>
        public event EventHandler UnSelectedFile;
        private void InvokeUnSelectedFile()
        {
            this.UnSelectedFile?.Invoke(null, null);
        }

        /// <summary>
        /// Raised only after UploadAsync has stored the downloaded bytes and file details; the
        /// sender is this control.
        /// </summary>
        public event EventHandler UploadCompleted;
        private void InvokeUploadCompleted()
        {
            this.UploadCompleted?.Invoke(this, null);
        }
        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets a content of the current file.
        /// </summary>
        public byte[] FileContent { get; private set; }

        /// <summary>
        /// Gets or sets a name of the current file.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Gets or sets a extension of the current file.
        /// </summary>
        public string FileExtension { get; private set; }

        /// <summary>
        /// Gets or sets a size of the current file.
        /// </summary>
        public long FileSize { get; private set; }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Owner window handle from the constructor. Every StiGoogleDriveClient gets it, it owns
        /// the new-folder dialog when it is non-zero, and it receives WM_CLOSE.
        /// </summary>
        private IntPtr intPtr;

        /// <summary>
        /// ID of the folder being listed; null or empty means the Drive root. Sorting, the refresh
        /// after delete, and new-folder creation all use it.
        /// </summary>
        private string currentFolderId = string.Empty;

        /// <summary>
        /// First parent of the current folder, used by the up-level button. It is empty at the root
        /// and after a search, so going up from there lists the root.
        /// </summary>
        private string prevFolderId = string.Empty;

        /// <summary>
        /// Filter passed to GetDriveItemsAsync on every folder listing.
        /// </summary>
        private List<StiResourceType> resourceTypes;

        /// <summary>
        /// Current sort order. It starts at the enum's default value and changes only through the
        /// two sort buttons.
        /// </summary>
        private StiRecentFileStructureSort sort;

        /// <summary>
        /// Progress callback supplied by the caller. When it is null, UploadAsync uses
        /// WriteProgress instead.
        /// </summary>
        private Action<int, bool> progressAction;

        /// <summary>
        /// Replaced by each UploadAsync call and cancelled by UploadCancel. It is null until the
        /// first download.
        /// </summary>
        private CancellationTokenSource cancellationSource;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Sets button, menu and watermark texts from StiLocalization. The constructor calls it
        /// after DoScaling.
        /// </summary>
        public void Localize()
        {
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");
            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Loads the icons. Both sort buttons get the same Sort image; UpdateSortType shows one of
        /// them and rotates it for descending order.
        /// </summary>
        public void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonNewFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage);

            this.textBoxSearch.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Search());
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.ToImage(StiControlsWpfImages.SystemParts.Remove());

            this.buttonUpLevel.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.LevelUp(StiImageSize.Small));
        }

        /// <summary>
        /// Search item
        /// </summary>
        private async Task SearchItemAsync(string text)
        {
            // Shows the search results as a flat list, folders first and then files, in the order
            // SearchFileAsync returns them, with no sort applied. currentFolderId is not changed.
            // While the request runs, the spinner is active and the whole grid is disabled.
            this.error.Visibility = Visibility.Collapsed;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            try
            {
                // The old items are cleared before the request, so a failed search leaves an empty
                // list with the error message.
                this.listBoxFileStructure.Items.Clear();
                var client = new StiGoogleDriveClient(intPtr);
                var directories = await client.SearchFileAsync(text);
                if (directories != null)
                {
                    await Task.Delay(1);

                    // Two passes over the same results split them by IsFolder. A null result
                    // leaves the list empty and shows no error.
                    foreach (var item in directories.Where(d => IsFolder(d)))
                    {
                        var item2 = CreateFolderItem(item, true);
                        this.listBoxFileStructure.Items.Add(item2);
                    }

                    foreach (var item in directories.Where(d => !IsFolder(d)))
                    {
                        var item2 = CreateFileItem(item, true);
                        this.listBoxFileStructure.Items.Add(item2);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message of any exception from the client is shown; the finally block
                // re-enables the grid whether or not the search succeeded.
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.rootGrid.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Update a sort type of the file structure.
        /// </summary>
        private void UpdateSortType()
        {
            // Only the image for the active sort column is visible. A 180-degree RotateTransform
            // flips its arrow for descending order, and null restores ascending. A value not
            // listed here leaves both images as they were.
            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    break;
            }
        }

        /// <summary>
        /// Fill items of the current folder.
        /// </summary>
        /// <param name="itemKey">ID of selected Google folder.</param>
        private async Task FillItemsAsync(string itemKey = null)
        {
            // The list is cleared and currentFolderId is set before any request. If loading fails,
            // later sort or delete refreshes still target the requested folder.
            this.listBoxFileStructure.Items.Clear();
            this.currentFolderId = itemKey;
            this.error.Visibility = Visibility.Collapsed;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            try
            {
                var client = new StiGoogleDriveClient(intPtr);
                // For a real folder, its metadata gives the up-level target. For example, Parents
                // [A, B] sets prevFolderId to A, and no parents sets it to empty, which lists the
                // root.
                if (!string.IsNullOrEmpty(itemKey))
                {
                    var currentFolder = await client.GetFileAsync(itemKey);
                    this.prevFolderId = currentFolder.Parents != null && currentFolder.Parents.Count > 0
                        ? currentFolder.Parents[0]
                        : string.Empty;
                }
                else
                {
                    // "root" is the Drive API alias for the top folder. currentFolderId keeps the
                    // null or empty value that was passed in.
                    itemKey = "root";
                    this.prevFolderId = string.Empty;
                }

                var items = await client.GetDriveItemsAsync(itemKey, this.resourceTypes);
                // UpdateCurrentFullPath is async void and is not awaited, so the breadcrumb can
                // finish after the list is filled. Its errors are shown through the error text
                // block, not caught here.
                this.UpdateCurrentFullPath(itemKey);

                this.UpdateSortType();

                if (items != null)
                {
                    // Folders and files are split by MIME type, so folders always come before
                    // files whatever the sort order.
                    var files = items.Where(d => !IsFolder(d));
                    var folders = items.Where(d => IsFolder(d));

                    // Each case sorts folders and files separately and materializes the result.
                    // For example, under NameDesc, files b, a, c are listed as c, b, a after all
                    // folders. ModifiedTime is nullable, and items without a time sort before
                    // dated ones in ascending order.
                    switch (this.sort)
                    {
                        case StiRecentFileStructureSort.NameAsc:
                            if (folders != null)
                                folders = folders.OrderBy(x => x.Name).ToArray();

                            if (files != null)
                                files = files.OrderBy(x => x.Name).ToArray();
                            break;

                        case StiRecentFileStructureSort.NameDesc:
                            if (folders != null)
                                folders = folders.OrderByDescending(x => x.Name).ToArray();

                            if (files != null)
                                files = files.OrderByDescending(x => x.Name).ToArray();
                            break;

                        case StiRecentFileStructureSort.DateModifiedAsc:
                            if (folders != null)
                                folders = folders.OrderBy(x => x.ModifiedTime).ToArray();

                            if (files != null)
                                files = files.OrderBy(x => x.ModifiedTime).ToArray();
                            break;

                        case StiRecentFileStructureSort.DateModifiedDesc:
                            if (folders != null)
                                folders = folders.OrderByDescending(x => x.ModifiedTime).ToArray();

                            if (files != null)
                                files = files.OrderByDescending(x => x.ModifiedTime).ToArray();
                            break;
                    }

                    foreach (var item in folders)
                    {
                        var item2 = CreateFolderItem(item, true);
                        this.listBoxFileStructure.Items.Add(item2);
                    }

                    foreach (var item in files)
                    {
                        var item2 = CreateFileItem(item, true);
                        this.listBoxFileStructure.Items.Add(item2);
                    }
                }
            }
            catch (Exception ex)
            {
                // When sign-in is canceled, the owner window is asked to close. The message is
                // still written to the error block afterwards.
                if (ex is StiGoogleAuthCanceledException)
                {
                    SendMessage(this.intPtr, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }

                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.rootGrid.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// Rebuilds the breadcrumb panel. GetFullPathAsync returns the ancestors as id/name pairs,
        /// and the current folder is appended last. Each crumb is a button that navigates to its
        /// folder, with a non-clickable » separator between crumbs. For example, ancestors X and Y
        /// with current folder Z give "X » Y » Z", and X carries the browse icon.
        /// </summary>
        private async void UpdateCurrentFullPath(string itemKey)
        {
            // An empty key returns at once and leaves the breadcrumb and the up-level button
            // unchanged.
            if (string.IsNullOrEmpty(itemKey))
            {
                return;
            }

            this.error.Visibility = Visibility.Collapsed;
            
            try
            {
                var client = new StiGoogleDriveClient(intPtr);
                var currentFolder = await client.GetFileAsync(itemKey);
                var folders = await client.GetFullPathAsync(currentFolder);
                // This is checked before the current folder is appended, so it counts ancestors
                // only. The up-level button is enabled only when at least one ancestor exists.
                this.buttonUpLevel.IsEnabled = folders.Count > 0;
                folders.Add(new KeyValuePair<string, string>(currentFolder.Id, currentFolder.Name));
                
                this.panelOtherFolders.Children.Clear();
                for (int i = 0; i < folders.Count; i++)
                {
                    KeyValuePair<string, string> entry = folders[i];
                    // Every crumb after the first is preceded by a separator. IsHitTestVisible
                    // false stops the separator from taking clicks.
                    if (i > 0)
                    {
                        this.panelOtherFolders.Children.Add(new Ribbon22ButtonWithoutBorder
                        {
                            IsHitTestVisible = false,
                            Content = " » ",
                            Padding = new Thickness(6, 0, 6, 0),
                            Height = 28,
                            VerticalAlignment = VerticalAlignment.Center
                        });
                    }
                    object txt = null;
                    // The first crumb shows the Browse image next to its name; the other crumbs
                    // show plain text.
                    if (i == 0)
                    {
                        var stackPanel = new System.Windows.Controls.StackPanel
                        {
                            Orientation = System.Windows.Controls.Orientation.Horizontal
                        };
                        var image = new System.Windows.Controls.Image();
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), image);
                        var upTextBlock = new System.Windows.Controls.TextBlock
                        {
                            Margin = new System.Windows.Thickness(6, 0, 0, 0)
                        };
                        upTextBlock.Text = entry.Value.ToString();
                        stackPanel.Children.Add(image);
                        stackPanel.Children.Add(upTextBlock);
                        txt = stackPanel;
                    }
                    else
                    {
                        txt = entry.Value;
                    }

                    // Tag holds the id/name pair, and OtherFolderButton_Click navigates to its
                    // Key.
                    Ribbon22ButtonWithoutBorder ribbon22ButtonWithoutBorder = new Ribbon22ButtonWithoutBorder
                    {
                        Tag = entry,
                        Content = txt,
                        Padding = new Thickness(6, 0, 6, 0),
                        Height = 28,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    ribbon22ButtonWithoutBorder.Click += OtherFolderButton_Click;
                    this.panelOtherFolders.Children.Add(ribbon22ButtonWithoutBorder);
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// Returns information that the item is a folder.
        /// </summary>
        /// <param name="f">Google file.</param>
        private bool IsFolder(global::Google.Apis.Drive.v3.Data.File f)
        {
            // Drive marks folders with this MIME type, and it is the only test used to tell
            // folders from files.
            return f.MimeType == "application/vnd.google-apps.folder";
        }

        /// <summary>
        /// Create a folder item for inserting in a file structure.
        /// </summary>
        /// <param name="dir">Google folder.</param>
        /// <param name="showDateModified">Show date modified.</param>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(global::Google.Apis.Drive.v3.Data.File dir, bool showDateModified = true)
        {
            // Tag keeps the Drive file so handlers can get it back from the selected item. Unlike
            // CreateFileItem, this does not set AllowSelected.
            var item = new Ribbon22FileStructureListBoxItem
            {
                Text = dir.Name,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Big)),
                Tag = dir
            };

            // The modified time is shown as the short date and short time in the current culture,
            // joined by a space. It is left unset when Drive returns no time.
            if (showDateModified && dir.ModifiedTime != null)
                item.DateModified = dir.ModifiedTime.Value.ToShortDateString()
                    + " " + dir.ModifiedTime.Value.ToShortTimeString();

            return item;
        }

        private Ribbon22FileStructureListBoxItem CreateFileItem(global::Google.Apis.Drive.v3.Data.File file, bool showDateModified = true)
        {
            // AllowSelected is set only on file items.
            var item = new Ribbon22FileStructureListBoxItem
            {
                AllowSelected = true,
                Tag = file,
                Text = file.Name,
                Icon = this.GetImageByType(file)
            };

            if (showDateModified && file.ModifiedTime != null)
                item.DateModified = file.ModifiedTime.Value.ToShortDateString() 
                    + " " + file.ModifiedTime.Value.ToShortTimeString();

            return item;
        }

        /// <summary>
        /// Picks an icon by MIME type first, then by extension. For example, an item with MIME type
        /// application/octet-stream and extension "ttf" gets the TTF font icon. Report extensions
        /// and anything unmatched get the report-file icon. Extensions are compared
        /// case-sensitively and without a dot, and a null extension matches no case.
        /// </summary>
        private System.Windows.Controls.Image GetImageByType(global::Google.Apis.Drive.v3.Data.File file)
        {
            switch(file.MimeType)
            {
                case "image/jpeg":
                case "image/png":
                case "image/svg+xml":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceImage(StiImageSize.Big));

                case "text/csv":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceCsv(StiImageSize.Big));

                case "text/plain":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceTxt(StiImageSize.Big));

                case "application/json":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceJson(StiImageSize.Big));

                case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceExcel(StiImageSize.Big));

                case "application/pdf":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourcePdf(StiImageSize.Big));

                case "text/xml":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceXml(StiImageSize.Big));

                case "application/vnd.openxmlformats-officedocument.wordprocessingml.document":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceWord(StiImageSize.Big));
            }

            switch (file.FileExtension)
            {
                case "dbf":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceDbf(StiImageSize.Big));

                case "xsd":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceXsd(StiImageSize.Big));

                case "ttf":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceFontTtf(StiImageSize.Big));

                case "otf":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceFontOtf(StiImageSize.Big));

                case "woff":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceFontWoff(StiImageSize.Big));

                case "ttc":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceFontTtc(StiImageSize.Big));

                case "rtf":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceRtf(StiImageSize.Big));

                case "eot":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceFontEot(StiImageSize.Big));

                case "gis":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceGis(StiImageSize.Big));

                case "map":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceMap(StiImageSize.Big));

                case "mdc":
                case "mrt":
                case "mrz":
                case "mrx":
                    return StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile());
            }

            return StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile());
        }

        /// <summary>
        /// Return selected google file.
        /// </summary>
        private global::Google.Apis.Drive.v3.Data.File GetSelectedFile()
        {
            // Returns null when nothing is selected or when the Tag is not a Drive file.
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return null;

            return item.Tag as global::Google.Apis.Drive.v3.Data.File;
        }

        /// <summary>
        /// Only folders react, by listing their contents. A file click does nothing here; file
        /// choice is reported through SelectionChanged.
        /// </summary>
        private async Task ProcessItemClickAsync(global::Google.Apis.Drive.v3.Data.File file)
        {
            if (IsFolder(file))
            {
                await FillItemsAsync(file.Id);
            }
        }

        /// <summary>
        /// Downloads the selected file into FileContent. While it runs, the new-folder button and
        /// the list are disabled, and progress goes to the caller's callback or WriteProgress.
        /// </summary>
        internal async Task UploadAsync()
        {
            var file = this.GetSelectedFile();

            this.error.Visibility = Visibility.Collapsed;
            this.buttonNewFolder.IsEnabled = false;
            this.listBoxFileStructure.IsEnabled = false;

            try
            {
                var stiGoogleDriveClient = new StiGoogleDriveClient(this.intPtr);
                
                // A new source is made on each call, and UploadCancel cancels the one stored by
                // the latest call.
                cancellationSource = new CancellationTokenSource();

                var progressAction = this.progressAction ?? WriteProgress;

                using (var downloaded = await stiGoogleDriveClient.DownloadFileAsync(file, progressAction, cancellationSource.Token))
                {
                    if (downloaded != null)
                    {
                        // The properties are set only when DownloadFileAsync returns content. A
                        // null result keeps the previous values and raises no event. A missing
                        // size is stored as 0.
                        this.FileContent = downloaded.ToArray();
                        this.FileName = file.Name;
                        this.FileExtension = file.FileExtension;
                        this.FileSize = file.Size ?? 0;

                        this.InvokeUploadCompleted();
                    }
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                // Controls are restored and the progress indicators hidden on success and on
                // failure alike.
                this.buttonNewFolder.IsEnabled = true;
                this.listBoxFileStructure.IsEnabled = true;

                this.progressLoad.IsActive = false;
                this.labelProgress.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Does nothing before the first download, because cancellationSource is still null.
        /// </summary>
        internal void UploadCancel()
        {
            this.cancellationSource?.Cancel();
        }

        /// <summary>
        /// The callback's values are applied to the controls through Dispatcher.BeginInvoke. For
        /// example, (42, false) shows "42%" with an active spinner, and any progress value with
        /// completed true hides both.
        /// </summary>
        private void WriteProgress(int progress, bool completed)
        {
            this.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {
                if (completed)
                {
                    this.progressLoad.IsActive = false;
                    this.labelProgress.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.labelProgress.Text = $"{progress}%";
                    this.labelProgress.Visibility = Visibility.Visible;

                    this.progressLoad.IsActive = true;
                }
            }), new object[] { });
        }

        #endregion Methods

        #region Handlers

        /// <summary>
        /// Lists the Drive root once the control is loaded. The constructor attaches this handler.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await this.FillItemsAsync();
        }

        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        /// <summary>
        /// Acts only on Return. Empty text lists the root, not the last folder, and closes the
        /// search popup. Otherwise the lowercased text is searched. prevFolderId is then cleared
        /// and the breadcrumb is drawn for "root", so going up afterwards lists the root.
        /// currentFolderId keeps the last listed folder, so a sort click after a search reloads
        /// that folder.
        /// </summary>
        private async void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                await this.FillItemsAsync();
                this.textBoxSearch.ClosePopup();
            }
            else
            {
                var searchText = this.textBoxSearch.Text.ToLowerInvariant();
                await this.SearchItemAsync(searchText);
                this.prevFolderId = string.Empty;
                this.UpdateCurrentFullPath("root");
            }
        }

        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click as handled so it does not bubble further.
            e.Handled = true;

            var file = GetSelectedFile();
            if (file == null)
                return;

            await this.ProcessItemClickAsync(file);
        }

        /// <summary>
        /// Deletes the selected item, file or folder, then reloads currentFolderId. After a search,
        /// that reload shows the last listed folder instead of the results.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.error.Visibility = Visibility.Collapsed;

            try
            {
                var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
                if (item == null)
                    return;

                var file = item.Tag as global::Google.Apis.Drive.v3.Data.File;

                var client = new StiGoogleDriveClient(this.intPtr);
                await client.DeleteFileAsync(file.Id);

                await this.FillItemsAsync(this.currentFolderId);
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// Cycles the name sort: NameAsc becomes NameDesc, and any other order becomes NameAsc. The
        /// current folder is then reloaded in the new order.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await this.FillItemsAsync(this.currentFolderId);
        }

        /// <summary>
        /// Cycles the date sort: DateModifiedAsc becomes DateModifiedDesc, and any other order
        /// becomes DateModifiedAsc. The current folder is then reloaded.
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

        /// <summary>
        /// Shows a modal new-folder dialog, owned by the host window when intPtr is non-zero. On
        /// OK, it creates the folder under currentFolderId (null or empty values are passed through
        /// unchanged) and then lists the new folder.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.error.Visibility = Visibility.Collapsed;

            try
            {
                var window = new Items.StiCloudNewFolderWindow();
                if (this.intPtr != IntPtr.Zero)
                {
                    var windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(window);
                    windowInteropHelper.Owner = this.intPtr;
                }
                
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                var result = window.ShowDialog();
                if (result == true)
                {
                    var folderName = window.GetFolderName();
                    var client = new StiGoogleDriveClient(this.intPtr);
                    var folderId = await client.CreateFolderAsync(this.currentFolderId, folderName);
                    await this.FillItemsAsync(folderId);
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// The sender is a breadcrumb button whose Tag is the id/name pair set in
        /// UpdateCurrentFullPath.
        /// </summary>
        private async void OtherFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var item = (KeyValuePair<string, string>)(sender as Ribbon22ButtonWithoutBorder).Tag;
            await FillItemsAsync(item.Key);
        }

        /// <summary>
        /// Acts only when the mouse is released inside the selected item's bounds, so releasing
        /// elsewhere in the list opens nothing. Folders open on a single click.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)))
            {
                await this.ProcessItemClickAsync(item.Tag as global::Google.Apis.Drive.v3.Data.File);
            }
        }

        /// <summary>
        /// An empty prevFolderId makes FillItemsAsync list the root.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            await FillItemsAsync(prevFolderId);
        }

        /// <summary>
        /// An empty selection and a folder selection both raise UnSelectedFile, so SelectedFile
        /// fires only for files.
        /// </summary>
        private void ListBoxFileStructure_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var file = GetSelectedFile();
            if (file == null || this.IsFolder(file))
            {
                this.InvokeUnSelectedFile();
            }
            else
            {
                this.InvokeSelectedFile(file);
            }
        }
        #endregion Handlers

        /// <summary>
        /// InitializeComponent must run first, because DoScaling and Localize use the named
        /// controls it creates. The first listing waits for the Loaded event.
        /// </summary>
        public StiOpenGoogleDriveV2UserControl(IntPtr intPtrOwner, List<StiResourceType> resourceTypes, Action<int, bool> progressAction)
        {
            this.InitializeComponent();
            this.intPtr = intPtrOwner;
            this.resourceTypes = resourceTypes;
            this.progressAction = progressAction;
            this.DoScaling();
            this.Localize();

            this.Loaded += new RoutedEventHandler(This_Loaded);
        }
    }
}
