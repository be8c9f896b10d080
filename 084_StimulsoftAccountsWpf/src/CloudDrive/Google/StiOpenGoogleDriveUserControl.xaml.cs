/*
 * Shows a browsable list of Google Drive folders and report files (extension "mrt") inside a
 * ribbon menu, and raises SelectedFile when a report is opened. FillItemsAsync is the central
 * path: it loads one folder through StiGoogleDriveClient, records the parent for the Up button,
 * sorts folders and reports separately by the current sort field, and starts UpdateCurrentFullPath
 * to rebuild the breadcrumb. Search, sorting, deletion, new-folder creation, breadcrumb clicks and
 * item clicks all end by calling FillItemsAsync or SearchItemAsync. Each call disables rootGrid
 * and shows the progress ring until it finishes. The fields prevFolderId, currentFolderId,
 * currentPath and sort carry navigation state between these calls.
 */
using Google.Apis.Drive.v3;
using Google.Apis.Drive.v3.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Accounts.Wpf.Items;
using Stimulsoft.Server.Connect;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    [DesignTimeVisible(false)]
    public partial class StiOpenGoogleDriveUserControl : UserControl, IStiOpenGoogleDriveUserControl
    {
        #region Fields

        /// <summary>
        /// Window handle of the ribbon's owner. It is passed to every StiGoogleDriveClient created
        /// here and used as the owner of the new-folder dialog.
        /// </summary>
        private IntPtr intPtr;
        private IStiRibbonMenuControl ribbonMenuControl;
        /// <summary>
        /// Current sort mode. Both sort buttons change it, UpdateSortType reflects it in the button
        /// icons, and FillItemsAsync applies it to the list.
        /// </summary>
        private StiRecentFileStructureSort sort;
        /// <summary>
        /// Id of the parent of the folder on screen, which is what the Up button loads. An empty
        /// value makes FillItemsAsync load the Drive root.
        /// </summary>
        private string prevFolderId = string.Empty;
        /// <summary>
        /// The key last passed to FillItemsAsync, before "root" is substituted, so it is null or
        /// empty while the root is shown. Delete, sort and new-folder reload or create relative to
        /// it. A search does not change it.
        /// </summary>
        private string currentFolderId = string.Empty;
        /// <summary>
        /// Breadcrumb names joined with backslashes, used to build the display path stored in the
        /// recent-files list.
        /// </summary>
        private string currentPath = string.Empty;

        #endregion

        #region Constructors

        public StiOpenGoogleDriveUserControl(IStiRibbonMenuControl ribbonMenuControl)
        {
            InitializeComponent();

            // The handle is captured before any Drive call, because every client and dialog
            // created later uses it.
            this.intPtr = ribbonMenuControl.GetOwnerWindowHandle();
            this.ribbonMenuControl = ribbonMenuControl;

            DoScaling();
            Localize();

            // The first listing is deferred to Loaded, so the root folder is fetched only when the
            // control is shown.
            this.Loaded += This_Loaded;
        }

        #endregion

        #region IStiOpenGoogleDriveUserControl
        public event EventHandler SelectedFile;

        /// <summary>
        /// The file id is passed as the event sender with null args, so subscribers read the id
        /// from the sender parameter.
        /// </summary>
        private void InvokeSelectedFile(string fileId)
        {
            this.SelectedFile?.Invoke(fileId, null);
        }

        public void Localize()
        {
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");

            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");

            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");

            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), PlacementMode.Bottom);
        }

        public void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonNewFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage);

            this.textBoxSearch.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Search());
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.ToImage(StiControlsWpfImages.SystemParts.Remove());

            this.buttonUpLevel.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.LevelUp(StiImageSize.Small));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the list with search results: folders first, then reports, each group in the
        /// order the client returns them, with no sorting applied. While it runs the grid is
        /// disabled and the progress ring is active, and any exception message is shown in the
        /// error text.
        /// </summary>
        private async Task SearchItemAsync(string text)
        {
            this.error.Visibility = Visibility.Collapsed;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;
            try
            {
                // The list is cleared before the request, so if the request fails the list stays
                // empty and only the error text is shown.
                this.listBoxFileStructure.Items.Clear();

                StiGoogleDriveClient googleDriveClient = new StiGoogleDriveClient(intPtr);
                List<global::Google.Apis.Drive.v3.Data.File> items = await googleDriveClient.SearchFileAsync(text);
                if (items != null)
                {
                    foreach (global::Google.Apis.Drive.v3.Data.File item in items.Where(d => IsFolder(d)))
                    {
                        Ribbon22FileStructureListBoxItem listBoxItem = CreateFolderItem(item, true);
                        this.listBoxFileStructure.Items.Add(listBoxItem);
                    }
                    foreach (global::Google.Apis.Drive.v3.Data.File file in items.Where(d => IsReport(d)))
                    {
                        Ribbon22FileStructureListBoxItem listBoxItem = CreateReportItem(file, true);
                        this.listBoxFileStructure.Items.Add(listBoxItem);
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
                this.rootGrid.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        /// <summary>
        /// A 180-degree rotation of the sort icon marks descending order. Only the icon of the
        /// active field stays visible, and a null transform restores the unrotated ascending icon.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.sort)
            {
                case StiRecentFileStructureSort.NameAsc:                    
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Hidden;
                    this.buttonSortByNameImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Hidden;
                    this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.buttonSortByNameImage.Visibility = Visibility.Hidden;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Hidden;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    break;
            }
        }

        /// <summary>
        /// Loads the folder with id itemKey, or the root when it is null or empty. The call order
        /// matters: the folder's metadata supplies prevFolderId, the children are fetched, the
        /// breadcrumb and sort icons are updated, and then folders and reports are added in two
        /// separately sorted groups, folders first.
        /// </summary>
        private async Task FillItemsAsync(string itemKey = null)
        {
            this.listBoxFileStructure.Items.Clear();

            // Stored before "root" is substituted below, so later reloads of the root pass null or
            // empty and come back through the else branch.
            this.currentFolderId = itemKey;

            this.error.Visibility = Visibility.Collapsed;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;
            try
            {
                StiGoogleDriveClient client = new StiGoogleDriveClient(this.intPtr);

                global::Google.Apis.Drive.v3.Data.File currentFolder;
                if (!string.IsNullOrEmpty(itemKey))
                {
                    currentFolder = await client.GetFileAsync(itemKey);
                    // Only the first parent is kept. A folder with no parents, such as the root,
                    // leaves the Up target empty, which reloads the root.
                    this.prevFolderId = currentFolder.Parents != null && currentFolder.Parents.Count > 0 ? currentFolder.Parents[0] : string.Empty;
                }
                else
                {
                    // "root" is the Drive API alias for the top folder of the user's drive.
                    itemKey = "root";
                    this.prevFolderId = string.Empty;
                }

                List<global::Google.Apis.Drive.v3.Data.File> items = await client.GetDriveItemsAsync(itemKey);

                // UpdateCurrentFullPath is async void and is not awaited here, so the list below
                // is filled while the breadcrumb request is still running.
                UpdateCurrentFullPath(itemKey);

                UpdateSortType();

                if (items != null)
                {
                    // Items that are neither folders nor "mrt" files are left out of both groups
                    // and never shown.
                    IEnumerable<global::Google.Apis.Drive.v3.Data.File> files = items.Where(d => IsReport(d));
                    IEnumerable<global::Google.Apis.Drive.v3.Data.File> folders = items.Where(d => IsFolder(d));
                    // Folders and reports are sorted independently, so folders always stay above
                    // reports. For example, under NameDesc the order is folders Z to A, then
                    // reports Z to A.
                    switch (this.sort)
                    {
                        case StiRecentFileStructureSort.NameAsc:                            
                            if (folders != null)
                            {
                                folders = folders.OrderBy(x => x.Name).ToArray();
                            }
                            if(files != null)
                            {
                                files = files.OrderBy(x => x.Name).ToArray();
                            }                            
                            break;

                        case StiRecentFileStructureSort.NameDesc:
                            if (folders != null)
                            {
                                folders = folders.OrderByDescending(x => x.Name).ToArray();
                            }
                            if (files != null)
                            {
                                files = files.OrderByDescending(x => x.Name).ToArray();
                            }                            
                            break;

                        case StiRecentFileStructureSort.DateModifiedAsc:
                            if (folders != null)
                            {
                                folders = folders.OrderBy(x => x.ModifiedTime).ToArray();
                            }
                            if (files != null)
                            {
                                files = files.OrderBy(x => x.ModifiedTime).ToArray();
                            }
                            break;

                        case StiRecentFileStructureSort.DateModifiedDesc:
                            if (folders != null)
                            {
                                folders = folders.OrderByDescending(x => x.ModifiedTime).ToArray();
                            }
                            if (files != null)
                            {
                                files = files.OrderByDescending(x => x.ModifiedTime).ToArray();
                            }                            
                            break;

                    }

                    foreach (global::Google.Apis.Drive.v3.Data.File folder in folders)
                    {
                        Ribbon22FileStructureListBoxItem listBoxItem = CreateFolderItem(folder, true);
                        this.listBoxFileStructure.Items.Add(listBoxItem);
                    }

                    foreach (global::Google.Apis.Drive.v3.Data.File file in files)
                    {
                        Ribbon22FileStructureListBoxItem listBoxItem = CreateReportItem(file, true);
                        this.listBoxFileStructure.Items.Add(listBoxItem);
                    }
                }
            }
            catch (Exception ex)
            {
                // If the user cancels Google sign-in, the whole menu closes instead of showing an
                // error. The finally block still runs and re-enables the grid.
                if (ex is StiGoogleAuthCanceledException)
                {
                    this.ribbonMenuControl.CloseMenu();
                    return;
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
        /// Rebuilds the breadcrumb panel for folder itemKey. It requests the folder's full path,
        /// appends the folder itself, and adds one button per node, with a non-clickable " » "
        /// separator between nodes. Each button's Tag holds its (id, name) pair for
        /// OtherFolderButton_Click.
        /// </summary>
        private async void UpdateCurrentFullPath(string itemKey)
        {
            if (string.IsNullOrEmpty(itemKey)) return;
            
            this.error.Visibility = Visibility.Collapsed;
            try
            {
                StiGoogleDriveClient client = new StiGoogleDriveClient(this.intPtr);
                var currentFolder = await client.GetFileAsync(itemKey);

                var nodes = await client.GetFullPathAsync(currentFolder);
                // The Up button is enabled only when the returned path has at least one entry
                // before the current folder is appended.
                this.buttonUpLevel.IsEnabled = nodes.Count > 0;
                nodes.Add(new KeyValuePair<string, string>(currentFolder.Id, currentFolder.Name));

                this.panelOtherFolders.Children.Clear();
                // For nodes named "A" then "B", currentPath becomes "A\B".
                this.currentPath = string.Join("\\", nodes.Select(i => i.Value));
                for (int index = 0; index < nodes.Count; index++)
                {
                    KeyValuePair<string, string> node = nodes[index];
                    // A separator is placed before every node except the first, so for three nodes
                    // the panel holds button, », button, », button.
                    if (index > 0)
                    {
                        var button = new Ribbon22ButtonWithoutBorder
                        {
                            IsHitTestVisible = false,
                            Content = " » ",
                            Padding = new Thickness(6, 0, 6, 0),
                            Height = 28,
                            VerticalAlignment = VerticalAlignment.Center
                        };

                        this.panelOtherFolders.Children.Add(button);
                    }

                    object content = null;
                    // Only the first node gets a browse icon next to its name. Later nodes show
                    // plain text.
                    if (index == 0)
                    {
                        var stackPanel = new StackPanel
                        {
                            Orientation = Orientation.Horizontal,
                        };

                        var folderIcon = new Image();
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), folderIcon);

                        var folderTextBlock = new TextBlock
                        {
                            Margin = new Thickness(6, 0, 0, 0),
                        };
                        folderTextBlock.Text = node.Value.ToString();

                        stackPanel.Children.Add(folderIcon);
                        stackPanel.Children.Add(folderTextBlock);

                        content = stackPanel;
                    }
                    else
                    {
                        content = node.Value;
                    }
                    
                    var otherFolderButton = new Ribbon22ButtonWithoutBorder
                    {
                        Tag = node,
                        Content = content,
                        Padding = new Thickness(6, 0, 6, 0),
                        Height = 28,
                        VerticalAlignment = VerticalAlignment.Center
                    };
                    otherFolderButton.Click += this.OtherFolderButton_Click;

                    this.panelOtherFolders.Children.Add(otherFolderButton);
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        private bool IsFolder(global::Google.Apis.Drive.v3.Data.File f)
        {
            // This is the MIME type Google Drive assigns to folders.
            return f.MimeType == "application/vnd.google-apps.folder";
        }

        private bool IsReport(global::Google.Apis.Drive.v3.Data.File f)
        {
            // The comparison is exact and case-sensitive against the extension without a dot, so
            // only names ending in lowercase "mrt" count as reports.
            return f.FileExtension == "mrt";
        }

        /// <summary>
        /// Builds a folder row whose Tag holds the Drive file, which the click and menu handlers
        /// cast back to a File. The modified time is shown only when requested and present, as the
        /// short date followed by the short time.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(global::Google.Apis.Drive.v3.Data.File dir, bool showDateModified = true)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Text = dir.Name,                
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Middle)),
                Tag = dir,
            };
            if (showDateModified)
            {
                if (dir.ModifiedTime.HasValue)
                {
                    item.DateModified = $"{dir.ModifiedTime.GetValueOrDefault().ToShortDateString()} {dir.ModifiedTime.GetValueOrDefault().ToShortTimeString()}";
                }
            }
            return item;
        }

        /// <summary>
        /// Same as CreateFolderItem but with the report-file icon. The Tag again carries the Drive
        /// File for later handlers.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateReportItem(global::Google.Apis.Drive.v3.Data.File file, bool showDateModified = true)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = file.Name,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile()),
            };
            if (showDateModified)
            {
                if (file.ModifiedTime.HasValue)
                {
                    item.DateModified = $"{file.ModifiedTime.GetValueOrDefault().ToShortDateString()} {file.ModifiedTime.GetValueOrDefault().ToShortTimeString()}";
                }
            }
            return item;
        }

        /// <summary>
        /// Opening a folder navigates into it. Opening a report raises SelectedFile and adds an
        /// entry to the recent files. Any other file type does nothing.
        /// </summary>
        private async Task ProcessItemClickAsync(global::Google.Apis.Drive.v3.Data.File file)
        {
            if (IsFolder(file))
            {
                await FillItemsAsync(file.Id);
            }
            else if (IsReport(file))
            {
                this.InvokeSelectedFile(file.Id);
                // With currentPath "A\B" and a file "R.mrt", this gives "Google Drive\A\B\R.mrt".
                // The recent entry then shows it prefixed by the account's Drive email in
                // brackets.
                var path = $"Google Drive\\{this.currentPath}\\{file.Name}";
                StiRecent.Current.AddGoogleDriveFile(file.Name, file.Id, $"[{StiAccountSettings.CurrentAccount.User.GoogleDriveEmail}] {path}", false, true, true);
            }
        }


        #endregion

        #region Handlers

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await FillItemsAsync(null);
        }

        /// <summary>
        /// Keeps the layout within limits. From 810 wide the grid is fixed at 780. Above 497 plus
        /// the new-folder button width it stretches. Otherwise it is fixed at 462 plus that width.
        /// With a 100-wide button, a width of 700 stretches, and a width of 550 gives a fixed 562.
        /// </summary>
        private void This_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            if (e.NewSize.Width >= 810)
            {
                this.rootGrid.Width = 780;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else if (e.NewSize.Width > 497 + this.buttonNewFolder.ActualWidth)
            {
                this.rootGrid.Width = double.NaN;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
            else
            {
                this.rootGrid.Width = 462 + this.buttonNewFolder.ActualWidth;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }

        private async void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search or reset. Other keys are ignored here.
            if (e.Key != Key.Return) return;

            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                // Empty text plus Enter leaves search mode by reloading the root and closing the
                // search popup.
                await FillItemsAsync();
                this.textBoxSearch.ClosePopup();
            }
            else
            {
                // The text is lowercased before it is passed to the client's search.
                string searchText = this.textBoxSearch.Text.ToLowerInvariant();
                await SearchItemAsync(searchText);

                // After a search, Up returns to the root and the breadcrumb shows the root.
                // currentFolderId is not changed, so a reload after a search uses the folder shown
                // before it.
                this.prevFolderId = string.Empty;
                UpdateCurrentFullPath("root");
            }            
        }

        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var listBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (listBoxItem == null) return;

            // Every row is created by CreateFolderItem or CreateReportItem, so its Tag is always a
            // Drive File.
            var file = (global::Google.Apis.Drive.v3.Data.File)listBoxItem.Tag;
            await ProcessItemClickAsync(file);
        }

        /// <summary>
        /// Deletes the selected item on Drive and then reloads the current folder. Failures,
        /// including the reload's, are shown in the error text.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.error.Visibility = Visibility.Collapsed;

            try
            {
                var listBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
                if (listBoxItem == null) return;

                var file = (global::Google.Apis.Drive.v3.Data.File)listBoxItem.Tag;

                StiGoogleDriveClient client = new StiGoogleDriveClient(this.intPtr);
                await client.DeleteFileAsync(file.Id);

                await FillItemsAsync(this.currentFolderId);
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        /// <summary>
        /// Clicking Name switches NameAsc to NameDesc. Any other mode becomes NameAsc. The current
        /// folder is then reloaded so the new order applies.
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
            await FillItemsAsync(this.currentFolderId);
        }

        /// <summary>
        /// Clicking Date modified switches DateModifiedAsc to DateModifiedDesc. Any other mode
        /// becomes DateModifiedAsc. The folder is then reloaded.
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
            await FillItemsAsync(this.currentFolderId);
        }

        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.error.Visibility = Visibility.Collapsed;
            try
            {
                var window = new StiCloudNewFolderWindow();
                // The dialog is owned by the ribbon's window only when a handle exists, so it
                // stays in front of that window.
                if (this.intPtr != IntPtr.Zero)
                {
                    WindowInteropHelper helper = new WindowInteropHelper(window);
                    helper.Owner = this.intPtr;
                }
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (window.ShowDialog().GetValueOrDefault())
                {
                    string newFolderName = window.GetFolderName();
                    StiGoogleDriveClient client = new StiGoogleDriveClient(this.intPtr);

                    // The folder is created under the folder on screen, and the view then
                    // navigates into the new folder.
                    var folderId = await client.CreateFolderAsync(this.currentFolderId, newFolderName);

                    await FillItemsAsync(folderId);
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        private async void OtherFolderButton_Click(object sender, RoutedEventArgs e)
        {
            // The Tag is the (id, name) pair set in UpdateCurrentFullPath, and its Key is the
            // folder id to load.
            var node = ((Ribbon22ButtonWithoutBorder)sender).Tag as KeyValuePair<string, string>?;

            await FillItemsAsync(node.Value.Key);
        }

        private async void ListBoxFileStructure_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
            {
                return;
            }
            // The item is opened only if the pointer is released inside the selected item's own
            // bounds, so releasing the mouse over empty space does not open the last selection.
            var itemRect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (itemRect.Contains(e.GetPosition(item)))
            {
                await ProcessItemClickAsync((global::Google.Apis.Drive.v3.Data.File)item.Tag);
            }
        }
        
        /// <summary>
        /// Loads prevFolderId, which is the parent recorded by the last FillItemsAsync, or the root
        /// when it is empty.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            await FillItemsAsync(this.prevFolderId);            
        }
        #endregion
    }
}
