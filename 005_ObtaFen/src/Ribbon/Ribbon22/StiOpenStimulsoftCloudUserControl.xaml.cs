/*
 * Browses a cloud folder tree one level at a time and lists its folders and report files, sorted
 * by name or by date modified; from the list the user can open, delete or pin items, create
 * folders, and filter the current level through a search popup. The shared state is
 * cloudFileStructure, which holds the chain of levels from the root to the current folder and the
 * active sort. MoveTo, MoveBack, FillLevelsAsync and the sort buttons change that state, and
 * FillItemsAsync then reloads the current level through StiRecent.Connector and rebuilds the list.
 * Search does not call the connector: it filters the items already loaded for the current level
 * into a new level object, and FillItemsSearch renders that level in the popup. The first fetch
 * waits for the Loaded event and is gated by NeedToUpdate. The CloudFolderChanged subscription
 * reloads the list when the event names the folder being shown.
 */
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Логика взаимодействия для StiOpenStimulsoftCloudUserControl.xaml
    /// </summary>
    public partial class StiOpenStimulsoftCloudUserControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// The owning open panel, used to reach the designer's root window (dialog owner, message
        /// box parent) and to open a cloud file through OpenCloudFileAsync.
        /// </summary>
        private StiRibbon22OpenUserControl rootControl = null;
        /// <summary>
        /// Holds the levels from the root to the current folder and the active sort; every fill,
        /// breadcrumb and search reads it.
        /// </summary>
        private StiRecentCloudFileStructure cloudFileStructure = null;
        /// <summary>
        /// Set while a connector call is awaited in open, delete or pin; delete and pin return
        /// early while it is set, so a second click during the await starts no second request.
        /// </summary>
        private bool lockCommands = false;
        /// <summary>
        /// Raised only around the notification the delete handler sends itself, so
        /// Current_CloudFolderChanged skips that one event instead of reloading a list the delete
        /// handler reloads anyway.
        /// </summary>
        private bool skipUpdateCurrentFolder = false;

        /// <summary>
        /// True until the first Loaded event runs; after that, a later Loaded does nothing unless
        /// this is set back to true.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Only wires up images, texts and events here; the listing is fetched later by
        /// This_Loaded, after a possible jump to GotoRecentFolder.
        /// </summary>
        public StiOpenStimulsoftCloudUserControl(StiRibbon22OpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.cloudFileStructure = new StiRecentCloudFileStructure();

            this.DoScaling();
            this.Localize();
            this.textBoxSearch.SetRootWindow(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow());

            StiRecent.Current.CloudFolderChanged += this.Current_CloudFolderChanged;
            this.Loaded += this.This_Loaded;
        }

        /// <summary>
        /// When set before the first load, This_Loaded navigates the structure to this folder's
        /// CloudKey and then clears it, so the jump happens once.
        /// </summary>
        internal StiRecentFolder GotoRecentFolder { get; set; } = null;

        public void Localize()
        {
            // Placeholder caption; UpdateCurrentFullPath replaces it with the breadcrumb path
            // whenever the list is filled.
            this.buttonChangeCurrentFolderLabel.Text = @"Stimulsoft Cloud";
            this.buttonSortByNameLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.menuItemOpen.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Open");
            this.menuItemDelete.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = Stimulsoft.Base.Localization.StiLocalization.Get("RecentFiles", "PinToRecentList");
            // Tooltip opens below the button.
            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(Stimulsoft.Base.Localization.StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Both sort buttons get the same image; UpdateSortType shows the one for the active sort
        /// key and rotates it to show direction.
        /// </summary>
        private void DoScaling()
        {
            Images.StiDesignerWpfImages.InitImage(this.buttonChangeCurrentFolderImage, Images.StiDesignerWpfImages.Ribbon22.BrowseSmall(), false);
            Images.StiDesignerWpfImages.InitImage(this.buttonNewFolderImage, Images.StiDesignerWpfImages.Ribbon22.FolderSmall(), false);
            Images.StiDesignerWpfImages.InitImage(this.buttonSortByNameImage, Images.StiDesignerWpfImages.Ribbon22.Sort(), false);
            Images.StiDesignerWpfImages.InitImage(this.buttonSortByDateModifiedImage, Images.StiDesignerWpfImages.Ribbon22.Sort(), false);

            this.textBoxSearch.CancelSearchIcon = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.CancelSearch());
            this.textBoxSearch.Icon = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Ribbon22.Search());
            this.buttonUpLevel.Content = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Ribbon22.LevelUp());
        }

        /// <summary>
        /// Rebuilds the breadcrumb from every level, root first, joined by " » ", with all
        /// backslashes removed; levels named "A\" and "B\" display as "A » B".
        /// </summary>
        private void UpdateCurrentFullPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();
            for (int index = 0; index < this.cloudFileStructure.Levels.Count; index++)
            {
                var level = this.cloudFileStructure.Levels[index];

                if (index > 0)
                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");
                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace(@"\", ""));
            }
        }

        /// <summary>
        /// Only the image for the active sort key stays visible; descending rotates it 180 degrees,
        /// and ascending sets the transform back to null to undo an earlier rotation of the same
        /// image.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Collapsed;

                        this.buttonSortByNameImage.RenderTransform = null;
                    }
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = new System.Windows.Media.RotateTransform(180);
                    }
                    break;
                    
                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Visible;

                        this.buttonSortByDateModifiedImage.RenderTransform = null;
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Visible;

                        this.buttonSortByDateModifiedImage.RenderTransform = new System.Windows.Media.RotateTransform(180);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reloads the current level and rebuilds the list, folders first and then files, each
        /// ordered by the active sort. The grid is disabled and the progress shown while this runs,
        /// so clicks cannot start another fill midway. When itemKey matches an item, that item is
        /// selected and scrolled into view, for example a folder just created by
        /// ButtonNewFolder_Click.
        /// </summary>
        private async Task FillItemsAsync(string itemKey = null)
        {
            this.listBoxFileStructure.Items.Clear();
            // Without a connector the list stays empty and the progress and grid state are left as
            // they are.
            if (StiRecent.Connector == null) return;
            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            var currentLevel = this.cloudFileStructure.CurrentLevel;
            
            // Cached items are dropped first so FillLevelAsync refills the lists rather than
            // adding to stale ones; the null-conditional covers a level whose lists were never
            // created.
            currentLevel.Folders?.Clear();
            currentLevel.Files?.Clear();

            // Disabled at the root, so ButtonUpLevel_Click is only reachable when MoveBack has a
            // level to return to.
            this.buttonUpLevel.IsEnabled = this.cloudFileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = StiRecent.Connector != null;

            this.UpdateCurrentFullPath();
            this.UpdateSortType();

            // The connector fills currentLevel.Folders and currentLevel.Files in place; the sort
            // below reads them after this await.
            await StiRecent.Connector.FillLevelAsync(currentLevel);

            // These stay null when the level has no list or when the sort matches none of the four
            // cases, and then nothing is added for that kind.
            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();
                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderBy(x => x.Name).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();
                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();
                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();
                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();
                    }
                    break;
            }

            // Folders are always listed before files, whatever the sort.
            if (folders != null)
            {
                // Every tenth item yields with Task.Delay(1) so the UI thread can render and
                // handle input while a long level fills; 25 folders yield twice, after the 10th
                // and 20th.
                int ctd = 0;
                foreach (var item in folders)
                {
                    var folder = this.CreateFolderItem(item, true, false);
                    this.listBoxFileStructure.Items.Add(folder);

                    if (itemKey == item.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = folder;
                        folder.BringIntoView();
                    }

                    ctd++;
                    if (ctd == 10)
                    {
                        ctd = 0;
                        await Task.Delay(1);
                    }
                }
            }

            if (files != null)
            {
                // The counter restarts for files, so yields follow every tenth file independently
                // of how many folders came before.
                int ctd = 0;
                foreach (var item in files)
                {
                    var file = this.CreateFileItem(item, true, false);
                    this.listBoxFileStructure.Items.Add(file);

                    if (itemKey == item.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = file;
                        file.BringIntoView();
                    }

                    ctd++;
                    if (ctd == 10)
                    {
                        ctd = 0;
                        await Task.Delay(1);
                    }
                }
            }

            // Re-enabled only after every folder and file is added, including all the yields
            // above.
            this.rootGrid.IsEnabled = true;
            this.progress.IsActive = false;
        }

        /// <summary>
        /// Tag keeps the structure item, and the click and menu handlers cast it back. In search
        /// mode the tooltip shows the item's location path; otherwise it shows the item's ItemKey.
        /// showDateModified adds the date column.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentCloudFileStructureItem dir, bool showDateModified, bool isSearchMode)
        {
            var folder = new Ribbon22FileStructureListBoxItem
            {
                Icon = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Ribbon22.Folder()),
                Tag = dir
            };
            if (isSearchMode)
            {
                var content = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11,
                    TextWrapping = System.Windows.TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new System.Windows.Thickness(2)
                };

                // With only the root level, the tooltip is just the name minus one trailing
                // backslash; deeper, the level names from index 1 (skipping the root) are joined
                // with " » " and the item name is appended.
                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var fullPath = (string)dir.Name.Clone();
                    if (fullPath.EndsWith(@"\"))
                        fullPath = fullPath.Substring(0, fullPath.Length - 1);

                    content.Inlines.AddRun(fullPath);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1) content.Inlines.AddRun(" » ");

                        var level = this.cloudFileStructure.Levels[index];
                        content.Inlines.AddRun(level.Name.Replace(@"\", ""));
                    }

                    content.Inlines.AddRun(" » ");
                    content.Inlines.AddRun(dir.Name);
                }

                folder.ToolTip = new StiToolTip
                {
                    Content = content,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                folder.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11,
                        Text = dir.ItemKey,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new System.Windows.Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            // Formatted as short date, a space and short time in the current culture; search
            // callers pass false, so popup items show no date.
            if (showDateModified)
                folder.DateModified = dir.DateModified.ToShortDateString() + " " + dir.DateModified.ToShortTimeString();

            // Only one trailing backslash is removed, so "Reports\" displays as "Reports".
            var name = (string)dir.Name.Clone();
            if (name.EndsWith(@"\"))
                name = name.Substring(0, name.Length - 1);

            folder.Text = name;

            return folder;
        }
        /// <summary>
        /// Displays the name without extension, e.g. "Invoice.mrt" shows as "Invoice", while the
        /// non-search tooltip shows the full name with extension; folders show their ItemKey there
        /// instead.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file, bool showDateModified, bool isSearchMode)
        {
            var fileWithoutExt = System.IO.Path.GetFileNameWithoutExtension(file.Name);

            var fileItem = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = fileWithoutExt,
                Icon = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Files.ReportCloudFile())
            };
            if (isSearchMode)
            {
                var content = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11,
                    TextWrapping = System.Windows.TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new System.Windows.Thickness(2)
                };

                // Same path rule as for folders: with levels [root, "A\"] and a file "R.mrt" the
                // tooltip reads "A » R.mrt".
                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var fullPath = (string)file.Name.Clone();
                    if (fullPath.EndsWith(@"\"))
                        fullPath = fullPath.Substring(0, fullPath.Length - 1);

                    content.Inlines.AddRun(fullPath);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1) content.Inlines.AddRun(" » ");

                        var level = this.cloudFileStructure.Levels[index];
                        content.Inlines.AddRun(level.Name.Replace(@"\", ""));
                    }

                    content.Inlines.AddRun(" » ");
                    content.Inlines.AddRun(file.Name);
                }

                fileItem.ToolTip = new StiToolTip
                {
                    Content = content,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                fileItem.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11,
                        Text = file.Name,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new System.Windows.Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            if (showDateModified)
                fileItem.DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString();

            return fileItem;
        }

        /// <summary>
        /// A folder becomes the current level: the search is reset and the list refilled. A file is
        /// stamped and saved to the recent state first, so the stamp stays even if opening fails.
        /// Only when OpenCloudFileAsync reports success is its full path fetched and the file
        /// recorded among recent cloud files.
        /// </summary>
        private async Task ProcessItemClickAsync(StiRecentCloudFileStructureItem item)
        {
            if (item.IsFolder)
            {
                this.cloudFileStructure.MoveTo(item);

                // Search results belong to the previous level, so the text, popup and level are
                // cleared before moving on.
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;

                await this.FillItemsAsync();
            }
            else
            {
                item.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                if (await this.rootControl.OpenCloudFileAsync(item.ItemKey))
                {
                    // Blocks delete and pin while the path lookup is awaited.
                    this.lockCommands = true;
                    var filePath = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
                    this.lockCommands = false;
                    // A null path skips adding the file to the recent list; the file stays open.
                    if (filePath == null) return;

                    StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, filePath, false, true);
                }
            }
        }

        /// <summary>
        /// Renders textBoxSearch.CloudLevel in the popup and leaves the popup list empty when that
        /// is not a cloud level, which includes null. Results at the root keep the order the
        /// connector returned; deeper levels follow the active sort. Items are built in search
        /// mode, with path tooltips and no date.
        /// </summary>
        private void FillItemsSearch()
        {
            this.listBoxFileStructureSearch.Items.Clear();
            if (!(this.textBoxSearch.CloudLevel is StiRecentCloudFileStructureLevel level)) return;
            
            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            // IsRoot is copied from the current level by TextBoxSearch_TextChanged, so root
            // results skip sorting.
            if (level.IsRoot)
            {
                if (level.Folders != null)
                    folders = level.Folders.ToArray();
                if (level.Files != null)
                    files = level.Files.ToArray();
            }
            else
            {
                switch (this.cloudFileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderBy(x => x.Name).ToArray();
                            if (level.Files != null)
                                files = level.Files.OrderBy(x => x.Name).ToArray();
                        }
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.Name).ToArray();
                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.Name).ToArray();
                        }
                        break;

                    case StiRecentFileStructureSort.DateModifiedAsc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderBy(x => x.DateModified).ToArray();
                            if (level.Files != null)
                                files = level.Files.OrderBy(x => x.DateModified).ToArray();
                        }
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();
                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                        }
                        break;
                }
            }

            if (folders != null)
            {
                foreach (var item in folders)
                {
                    var folder = this.CreateFolderItem(item, false, true);
                    // Popup items cannot take keyboard focus.
                    folder.Focusable = false;

                    this.listBoxFileStructureSearch.Items.Add(folder);
                }
            }

            if (files != null)
            {
                foreach (var item in files)
                {
                    var file = this.CreateFileItem(item, false, true);
                    file.Focusable = false;

                    this.listBoxFileStructureSearch.Items.Add(file);
                }
            }
        }
        #endregion

        #region Methods.Goto
        /// <summary>
        /// Asks the connector to rebuild the structure's levels down to the folder with
        /// GotoRecentFolder.CloudKey; it does nothing without a connector or a target, and it does
        /// not refill the list, which is left to the caller.
        /// </summary>
        private async Task GotoFolderAsync()
        {
            if (StiRecent.Connector == null) return;
            if (this.GotoRecentFolder == null) return;

            await StiRecent.Connector.FillLevelsAsync(this.cloudFileStructure, this.GotoRecentFolder.CloudKey);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Loaded can fire again when the control is re-added to the visual tree; NeedToUpdate is
        /// cleared before the first await, so only the first load fetches, unless the flag is set
        /// back.
        /// </summary>
        private async void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;

                if (this.GotoRecentFolder != null)
                {
                    await this.GotoFolderAsync();
                    // Cleared after the jump so later loads do not navigate there again.
                    this.GotoRecentFolder = null;
                }

                await this.FillItemsAsync();
            }
        }

        /// <summary>
        /// Acts on mouse release only when the pointer is still inside the selected item's bounds,
        /// measured from its own top-left corner, so a release over empty list space or another
        /// element does not open the selection.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var rect = new System.Windows.Rect(0, 0, selectedItem.ActualWidth, selectedItem.ActualHeight);
            if (rect.Contains(e.GetPosition(selectedItem)))
            {
                await this.ProcessItemClickAsync((StiRecentCloudFileStructureItem)selectedItem.Tag);
            }
        }

        /// <summary>
        /// Handled stops the click from routing further; FillItemsAsync then re-evaluates whether
        /// the up button stays enabled.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            this.cloudFileStructure.MoveBack();
            await this.FillItemsAsync();
        }

        /// <summary>
        /// Uses the item the event came from rather than the list selection; the same bounds check
        /// as the main list then decides whether to act.
        /// </summary>
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var selectedItem = e.Source as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var rect = new System.Windows.Rect(0, 0, selectedItem.ActualWidth, selectedItem.ActualHeight);
            if (rect.Contains(e.GetPosition(selectedItem)))
            {
                await this.ProcessItemClickAsync((StiRecentCloudFileStructureItem)selectedItem.Tag);
            }
        }

        /// <summary>
        /// Modal dialog owned by the designer's root window and given the structure; only a true
        /// result reloads the list, selecting the new item by the dialog's ItemKey.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new StiNewCloudFolderWindow(this.cloudFileStructure)
            {
                Owner = this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow()
            };
            var dialogResult = window.ShowDialog();

            if (dialogResult == true)
            {
                await this.FillItemsAsync(window.ItemKey);
            }
        }

        /// <summary>
        /// Switching from a date sort starts at name ascending; clicks on the same button then
        /// alternate, NameAsc → NameDesc → NameAsc.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;

                case StiRecentFileStructureSort.NameAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Mirror of the name button: switching from a name sort starts at date ascending, then
        /// each click flips direction.
        /// </summary>
        private async void ButtonSortByDateModified_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Skips exactly one event while the flag is set and clears it; otherwise reloads only when
        /// the event's FolderKey equals the shown level's Key, so changes to other folders trigger
        /// no fetch.
        /// </summary>
        private async void Current_CloudFolderChanged(object sender, StiRecentCloudFolderChangedEventArgs e)
        {
            if (this.skipUpdateCurrentFolder)
            {
                this.skipUpdateCurrentFolder = false;
                return;
            }

            var level = this.cloudFileStructure.CurrentLevel;
            if (level.Key != e.FolderKey) return;
            await this.FillItemsAsync();
        }

        /// <summary>
        /// Matches the current level's already loaded names by substring after lowercasing both
        /// sides invariantly, so "rep" finds "Reports" and "MyREP.mrt"; no connector call is made.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Empty text removes the result level and closes the popup.
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.CloudLevel = null;
                this.textBoxSearch.ClosePopup();
            }
            else
            {
                var folders = new List<StiRecentCloudFileStructureItem>();
                var files = new List<StiRecentCloudFileStructureItem>();

                var textLower = this.textBoxSearch.Text.ToLowerInvariant();

                var currentLevel = this.cloudFileStructure.CurrentLevel;
                if (currentLevel.Folders != null)
                    folders.AddRange(currentLevel.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));
                if (currentLevel.Files != null)
                    files.AddRange(currentLevel.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

                // Matches are wrapped in a new level that copies the current level's name, keys
                // and IsRoot, so FillItemsSearch sorts them as that level would be sorted.
                if ((folders.Count > 0) || (files.Count > 0))
                {
                    this.textBoxSearch.CloudLevel = new StiRecentCloudFileStructureLevel
                    {
                        Name = currentLevel.Name,
                        Key = currentLevel.Key,
                        FolderKey = currentLevel.FolderKey,
                        IsRoot = currentLevel.IsRoot,
                        Folders = folders,
                        Files = files
                    };
                    this.textBoxSearch.ShowPopup();

                    this.FillItemsSearch();
                }
                else
                {
                    this.textBoxSearch.Level = null;
                    this.textBoxSearch.ClosePopup();
                }
            }
        }

        /// <summary>
        /// All three menu items are enabled exactly when a list item is selected, whether it is a
        /// folder or a file.
        /// </summary>
        private void ContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null)
            {
                this.menuItemOpen.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;

                return;
            }

            this.menuItemOpen.IsEnabled = true;
            this.menuItemDelete.IsEnabled = true;
            this.menuItemPinToRecentList.IsEnabled = true;
        }

        /// <summary>
        /// Opening from the menu takes the same path as clicking the item.
        /// </summary>
        private async void MenuItemOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true; 

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            await this.ProcessItemClickAsync((StiRecentCloudFileStructureItem)selectedItem.Tag);
        }

        /// <summary>
        /// Deletes at once, without confirmation. A non-empty message from the connector is shown
        /// as an error and the list is left unchanged. On success the folder change is announced
        /// for the current level so other listeners can refresh, and this control reloads itself.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.lockCommands) return;
            if (StiRecent.Connector == null) return;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var item = (StiRecentCloudFileStructureItem)selectedItem.Tag;
            this.lockCommands = true;
            // Null or empty message means the delete succeeded.
            var message = await StiRecent.Connector.DeleteItemAsync(item.ItemKey);
            this.lockCommands = false;

            if(!string.IsNullOrEmpty(message))
            {
                CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), message, "", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            // The flag makes this control's own handler ignore the event; it is cleared again
            // right after, so it never stays set past this call.
            this.skipUpdateCurrentFolder = true;
            StiRecent.Current.InvokeCloudFolderChanged(this.cloudFileStructure.CurrentLevel.Key);
            this.skipUpdateCurrentFolder = false;

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Resolves the item's full path through the connector and stops if it is null; folders are
        /// added as recent cloud folders, and files as recent cloud files with their FolderKey.
        /// </summary>
        private async void MenuItemPinToRecentList_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.lockCommands) return;
            if (StiRecent.Connector == null) return;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var item = (StiRecentCloudFileStructureItem)selectedItem.Tag;

            this.lockCommands = true;
            var filePath = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
            this.lockCommands = false;
            if (filePath == null) return;

            if (item.IsFolder)
                StiRecent.Current.AddCloudFolder(item.Name, item.ItemKey, filePath, true, true);
            else
                StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, filePath, true, true);
        }
        #endregion
    }
}
