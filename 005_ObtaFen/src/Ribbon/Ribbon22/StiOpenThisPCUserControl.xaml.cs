/*
 * Shows a browsable "This PC" folder and report-file list inside the ribbon's Open page, with a
 * search popup, sorting, and a context menu for file operations. All navigation state lives in one
 * StiRecentFileStructure: its level stack drives the breadcrumb label, its current level supplies
 * the folders and files listed, and its Sort value chooses their order. FillItemsAsync rebuilds
 * the main list after every navigation, sort change, rename, delete or folder creation. Typing in
 * the search box filters the current level into a detached level stored on the text box, which
 * FillItemsSearch renders into the popup list. Clicks from either list go through
 * ProcessItemClickAsync, which either enters a folder or asks the owning control to open a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

using WinClipboard = System.Windows.Clipboard;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiOpenThisPCUserControl : System.Windows.Controls.UserControl
    {
        #region Fields       
        /// <summary>
        /// Owning Open page; supplies the root window used as owner for dialogs and message boxes,
        /// and receives OpenFile and ProcessBrowseReport requests.
        /// </summary>
        private StiRibbon22OpenUserControl rootControl;
        /// <summary>
        /// Sole source of navigation state: the stack of visited levels, the current level and the
        /// active sort order. Every handler mutates this and then refills the list from it.
        /// </summary>
        private StiRecentFileStructure fileStructure = new StiRecentFileStructure();
        /// <summary>
        /// Generation counter for FillItemsAsync. Each fill takes a new value, and an older fill
        /// that resumes after a yield sees a different value and stops adding items.
        /// </summary>
        private int fillVersion;
        #endregion

        #region Methods
        /// <summary>
        /// Receives the owning Open page, which must already expose its ribbon menu, because the
        /// search box's root window is taken from it here.
        /// </summary>
        public StiOpenThisPCUserControl(StiRibbon22OpenUserControl rootControl)
        {
            // Named controls only exist after InitializeComponent, so images, texts and the search
            // box setup must come after it.
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.DoScaling();
            this.Localize();
            this.textBoxSearch.SetRootWindow(rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow());

            // The first fill is deferred to Loaded rather than run here, so the list is populated
            // once the control is in the visual tree.
            this.Loaded += This_Loaded;
        }

        /// <summary>
        /// Public so the owner can re-apply texts, for example after the UI language changes; it
        /// only sets strings and can be called repeatedly.
        /// </summary>
        public void Localize()
        {
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");

            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            this.menuItemRename.Header = StiLocalization.Get("Buttons", "Rename");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = StiLocalization.Get("RecentFiles", "PinToRecentList");

            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Assigns every icon on the control from the designer image set; called once from the
        /// constructor.
        /// </summary>
        private void DoScaling()
        {
            StiDesignerWpfImages.InitImage(this.buttonChangeCurrentFolderImage, StiDesignerWpfImages.Ribbon22.BrowseSmall());
            StiDesignerWpfImages.InitImage(this.buttonNewFolderImage, StiDesignerWpfImages.Ribbon22.FolderSmall());
            StiDesignerWpfImages.InitImage(this.buttonSortByNameImage, StiDesignerWpfImages.Ribbon22.Sort());
            StiDesignerWpfImages.InitImage(this.buttonSortByDateModifiedImage, StiDesignerWpfImages.Ribbon22.Sort());

            this.textBoxSearch.CancelSearchIcon = StiDesignerWpfImages.Actions.CancelSearch().ToDesignerImage();
            this.textBoxSearch.Icon = StiDesignerWpfImages.Ribbon22.Search().ToDesignerImage();
            this.buttonUpLevel.Content = StiDesignerWpfImages.Ribbon22.LevelUp().ToDesignerImage();
        }

        /// <summary>
        /// Handles Escape in two steps and returns true when it consumed the key, so the caller
        /// does not also close the menu. The first press closes an open search popup; the next
        /// press clears the search text, which in turn runs TextBoxSearch_TextChanged and resets
        /// the search level. Returns false only when the popup is closed and the text is already
        /// empty.
        /// </summary>
        internal bool CheckEscape()
        {
            if (this.textBoxSearch.IsPopupOpened)
            {
                this.textBoxSearch.ClosePopup();
                return true;
            }

            if (this.textBoxSearch.Text.Length > 0)
            {
                this.textBoxSearch.Text = string.Empty;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the breadcrumb shown on the change-folder button from the level stack.
        /// </summary>
        private void UpdateThisPCCurrentPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();

            // With a single level only the root's own name is shown, minus a trailing backslash,
            // so "C:\" becomes "C:".
            if (this.fileStructure.Levels.Count == 1)
            {
                var rootName = this.fileStructure.Levels[0].Name;
                if (rootName.EndsWith("\\")) rootName = rootName.Substring(0, rootName.Length - 1);
                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(rootName);
            }
            else
            {
                // With more levels, level 0 is skipped and the rest are joined with " » " with
                // backslashes removed; levels [root, "C:\", "Users", "Docs"] give "C: » Users »
                // Docs".
                for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                {
                    var level = this.fileStructure.Levels[index];
                    if (index > 1) this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");

                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace("\\", ""));
                }
            }
        }

        /// <summary>
        /// Shows only the sort arrow for the active sort key and rotates it 180 degrees for
        /// descending order; a null transform restores the ascending direction. A Sort value
        /// outside these four cases leaves the images unchanged.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = null;
                    return;

                case StiRecentFileStructureSort.NameDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    return;

                case StiRecentFileStructureSort.DateModifiedAsc:                    
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = null;
                    return;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    return;
            }
        }

        /// <summary>
        /// Clears and repopulates the main list from the current level, then selects and scrolls to
        /// the item whose display name equals itemName, if given. Items are added in batches of ten
        /// with a short yield between batches so the UI stays responsive on large folders. Async
        /// void handlers call this without guarding against overlap, so fillVersion is what keeps
        /// two fills from mixing their items.
        /// </summary>
        private async Task FillItemsAsync(string itemName = null)
        {
            var level = this.fileStructure.CurrentLevel;

            // Taking the new version before clearing the list means any fill still running will
            // find the version changed at its next yield and return without touching the list
            // again.
            var version = ++this.fillVersion;
            this.listBoxFileStructure.Items.Clear();
            // Both going up and creating a folder are offered only when the structure allows
            // leaving the current level.
            this.buttonUpLevel.IsEnabled = this.fileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = this.fileStructure.AllowLevelUp;
            this.UpdateThisPCCurrentPath();
            this.UpdateSortType();
            // Root entries keep their stored order and cannot be re-sorted, so the sort buttons
            // are hidden there.
            this.panelSort.Visibility = level.IsRoot ? Visibility.Collapsed : Visibility.Visible;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            if (level.IsRoot)
            {
                if (level.Folders != null) folders = level.Folders.ToArray();
                if (level.Files != null) files = level.Files.ToArray();
            }
            else
            {
                // Folders and files are sorted separately by the same key, so folders always come
                // before files whatever the order.
                switch (this.fileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        if (level.Folders != null) folders = level.Folders.OrderBy(x => x.Name).ToArray();
                        if (level.Files != null) files = level.Files.OrderBy(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        if (level.Folders != null) folders = level.Folders.OrderByDescending(x => x.Name).ToArray();
                        if (level.Files != null) files = level.Files.OrderByDescending(x => x.Name).ToArray();                       
                        break;

                    case StiRecentFileStructureSort.DateModifiedAsc:
                        if (level.Folders != null) folders = level.Folders.OrderBy(x => x.DateModified).ToArray();
                        if (level.Files != null) files = level.Files.OrderBy(x => x.DateModified).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        if (level.Folders != null) folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();
                        if (level.Files != null) files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                        break;
                }                
            }

            if (folders != null)
            {
                int index = 0;
                foreach (var folder in folders)
                {
                    string name;
                    var item = this.CreateFolderItem(folder, level, true, false, out name);
                    this.listBoxFileStructure.Items.Add(item);

                    // For folders itemName is compared with the name after its trailing backslash
                    // is trimmed, as returned through the out parameter.
                    if (itemName == name)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    // After every tenth item the loop yields for a moment. Example: a fill with
                    // version 5 is waiting at the delay when a sort click starts version 6 and
                    // clears the list; on resuming, 6 != 5, so the old fill returns instead of
                    // appending stale items.
                    if (++index == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }

            if (files != null)
            {
                int index = 0;
                foreach (var file in files)
                {
                    string itemFilterName;
                    var item = this.CreateFileItem(file, true, false, out itemFilterName);
                    this.listBoxFileStructure.Items.Add(item);

                    // For files the match is against the name without its extension, as produced
                    // by CreateFileItem.
                    if (itemName == itemFilterName)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    if (++index == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }
        }

        /// <summary>
        /// Renders the filtered level that TextBoxSearch_TextChanged stored on textBoxSearch.Level
        /// into the popup list. Unlike the main fill it runs synchronously, hides dates and passes
        /// search mode so tooltips show a breadcrumb instead of the full path.
        /// </summary>
        private void FillItemsSearch()
        {
            this.listBoxFileStructureSearch.Items.Clear();
            var level = this.textBoxSearch.Level as StiRecentFileStructureLevel;
            // Nothing is listed when no search level is set; the list has already been cleared
            // above.
            if (level == null) return;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            if (level.IsRoot)
            {
                if (level.Folders != null) folders = level.Folders.ToArray();
                if (level.Files != null) files = level.Files.ToArray();
            }
            else
            {
                // The search level inherits IsRoot from the current level, so root results stay
                // unsorted while other results follow the same Sort as the main list.
                switch (this.fileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        if (level.Folders != null) folders = level.Folders.OrderBy(x => x.Name).ToArray();
                        if (level.Files != null) files = level.Files.OrderBy(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        if (level.Folders != null) folders = level.Folders.OrderByDescending(x => x.Name).ToArray();
                        if (level.Files != null) files = level.Files.OrderByDescending(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedAsc:
                        if (level.Folders != null) folders = level.Folders.OrderBy(x => x.DateModified).ToArray();
                        if (level.Files != null) files = level.Files.OrderBy(x => x.DateModified).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        if (level.Folders != null) folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();
                        if (level.Files != null) files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                        break;
                }
            }
            
            if (folders != null)
            {
                foreach (var folder in folders)
                {
                    string itemName;
                    var item = this.CreateFolderItem(folder, level, false, true, out itemName);
                    // Popup entries are not focusable, and clicks on them are resolved from the
                    // event source in ListBoxFileStructureSearch_BeforeMouseUp rather than from
                    // the list's selection.
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }

            if (files != null)
            {
                foreach (var file in files)
                {
                    string itemName;
                    var item = this.CreateFileItem(file, false, true, out itemName);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds a list entry for a folder or drive. The underlying item is kept in Tag so click
        /// and menu handlers can recover it. The display name is returned through name with any
        /// trailing backslash removed, and FillItemsAsync uses it to reselect an item.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(
            StiRecentFileStructureItem dir, StiRecentFileStructureLevel currentLevel, bool showDateModified, bool isSearchMode,
            out string name)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiDesignerWpfImages.Ribbon22.Folder().ToDesignerImage(),
                Tag = dir
            };

            // In search mode the tooltip is a breadcrumb of the current location followed by the
            // folder name; otherwise it is the folder's full path.
            if (isSearchMode)
            {
                var toolTip = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                // At the single root level the breadcrumb is just the item's own name, trimmed
                // like drive names.
                if (this.fileStructure.Levels.Count == 1)
                {
                    var rootName = dir.Name;
                    if (rootName.EndsWith("\\")) rootName = rootName.Substring(0, rootName.Length - 1);

                    toolTip.Inlines.AddRun(rootName);
                }
                else
                {
                    // Same joining rule as UpdateThisPCCurrentPath, followed by " » " and the
                    // folder's name, so a match "Reports" under C: » Users reads "C: » Users »
                    // Reports".
                    for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                    {
                        if (index > 1) toolTip.Inlines.AddRun(" » ");

                        var level = this.fileStructure.Levels[index];
                        toolTip.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }
                    toolTip.Inlines.AddRun(" » ");
                    toolTip.Inlines.AddRun(dir.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = toolTip,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11,
                        Text = dir.Path,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }            

            // Dates are left blank for root entries, such as drives, even when the caller asks for
            // them.
            if (showDateModified && !currentLevel.IsRoot) 
                item.DateModified = dir.DateModified.ToShortDateString() + " " + dir.DateModified.ToShortTimeString();

            name = dir.Name;
            if (name.EndsWith("\\")) name = name.Substring(0, name.Length - 1);

            // Labelled volumes show "Label (C:)"; unlabelled fixed disks use the localized
            // local-disk format with the name; anything else shows the bare name.
            if (!string.IsNullOrEmpty(dir.VolumeLabel))
                item.Text = dir.VolumeLabel + " (" + name + ")";
            else
            {
                if (dir.DriveType == DriveType.Fixed)
                    item.Text = string.Format(StiLocalization.Get("RecentFiles", "LocalDisk"), name);
                else
                    item.Text = name;
            }

            return item;
        }

        /// <summary>
        /// Builds a list entry for a file, using the file name without extension as both the
        /// display text and the out name that FillItemsAsync matches against. Tooltips follow the
        /// same two modes as CreateFolderItem, with the breadcrumb ending in the full file name
        /// including extension.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(
            StiRecentFileStructureItem file, bool showDateModified, bool isSearchMode,
            out string name)
        {
            name = Path.GetFileNameWithoutExtension(file.Name);

            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = name,
                Icon = StiDesignerWpfImages.Files.ReportFile().ToDesignerImage()
            };

            if (isSearchMode)
            {
                var toolTip = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                if (this.fileStructure.Levels.Count == 1)
                {
                    var rootName = file.Name;
                    if (rootName.EndsWith("\\")) rootName = rootName.Substring(0, rootName.Length - 1);

                    toolTip.Inlines.AddRun(rootName);
                }
                else
                {
                    for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                    {
                        if (index > 1) toolTip.Inlines.AddRun(" » ");

                        var level = this.fileStructure.Levels[index];
                        toolTip.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }
                    toolTip.Inlines.AddRun(" » ");
                    toolTip.Inlines.AddRun(file.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = toolTip,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11,
                        Text = file.Path,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            // Unlike folders, files show a date whenever the caller requests it, including at the
            // root level.
            if (showDateModified) 
                item.DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString();

            return item;
        }

        /// <summary>
        /// Shared click action for both lists and the Open menu item. The item's DateModified is
        /// stamped with the current time and the recent-file store is saved before any navigation
        /// or opening, so this happens even if moving into the folder then fails.
        /// </summary>
        private async Task ProcessItemClickAsync(StiRecentFileStructureItem item)
        {
            item.DateModified = DateTime.Now;

            StiRecent.Current.Save();

            if (item.IsFolder)
            {                
                string message;
                // MoveTo reports success through its return value; on failure an error box appears
                // only when a message was supplied, and the view stays on the current level.
                var result = this.fileStructure.MoveTo(item, out message);

                if (!result)
                {
                    if (!string.IsNullOrEmpty(message)) 
                        CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), message, MessageBoxImage.Error);

                    return;
                }

                // After a successful move the search text, popup and search level are reset before
                // refilling, because the search results belonged to the level just left.
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;

                await this.FillItemsAsync();

                return;
            }

            // Files are not opened here; the path is handed to the owning Open page.
            this.rootControl.OpenFile(item.Path);
        }
        #endregion

        #region Methods.Async
        /// <summary>
        /// Navigates directly to a path given by the caller. The search state is cleared before the
        /// attempt, so it is reset even when GotoFolder fails and the list is left unchanged.
        /// </summary>
        public async Task GotoFolderAsync(string path)
        {
            this.textBoxSearch.Text = string.Empty;
            this.textBoxSearch.ClosePopup();
            this.textBoxSearch.Level = null;

            string message;
            if (!this.fileStructure.GotoFolder(path, out message))
            {
                if (!string.IsNullOrEmpty(message))
                    CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), message.Trim(), MessageBoxImage.Error);
                
                return;
            }

            await FillItemsAsync();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes first so the initial fill runs on the first load only and not each time the
        /// control is reattached to the tree.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Acts on mouse-up only when the pointer is still within the selected item's bounds, so
        /// pressing on an item and releasing elsewhere does not open it.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var rect = new Rect(0, 0, selectedItem.ActualWidth, selectedItem.ActualHeight);
            if (rect.Contains(e.GetPosition(selectedItem)))
                await this.ProcessItemClickAsync(selectedItem.Tag as StiRecentFileStructureItem);
        }

        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Uses the event source instead of the selection, since entries in the search popup
            // are non-focusable; the same bounds check guards against releases outside the entry.
            var selectedItem = e.Source as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var rect = new Rect(0, 0, selectedItem.ActualWidth, selectedItem.ActualHeight);
            if (rect.Contains(e.GetPosition(selectedItem)))
                await this.ProcessItemClickAsync(selectedItem.Tag as StiRecentFileStructureItem);
        }

        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // MoveBack changes the current level, and the refill then rebuilds the breadcrumb,
            // button states and list from it.
            this.fileStructure.MoveBack();
            await this.FillItemsAsync();
        }

        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Clicking name sort switches from any date sort to ascending name, and otherwise
            // toggles between ascending and descending name.
            switch (this.fileStructure.Sort)
            {
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.NameAsc;                    
                    break;

                case StiRecentFileStructureSort.NameAsc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.NameDesc;                    
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Mirror of the name toggle: any name sort becomes ascending date, and ascending and
            // descending date alternate.
            switch (this.fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:                    
                    this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;               
            }

            await this.FillItemsAsync();
        }

        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The dialog receives the current level, presumably so it can check the new name
            // against existing entries.
            var newFolderWindow = new StiNewFolderWindow(this.fileStructure.CurrentLevel) { Owner = this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow() };
            if (newFolderWindow.ShowDialog() == true)
            {
                string message;
                var result = this.fileStructure.NewFolder(newFolderWindow.ItemName, out message);

                // A non-empty message is shown whether or not NewFolder succeeded; the list is
                // refilled only on success, with the new folder selected by its name.
                if (!string.IsNullOrEmpty(message))
                    CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), message, MessageBoxImage.Error);

                if (result)
                    await this.FillItemsAsync(newFolderWindow.ItemName);
            }
        }

        private void ButtonChangeCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Passes the current level's path to the owner's browse action so the browse starts
            // from the folder being viewed.
            this.rootControl.ProcessBrowseReport(this.fileStructure.CurrentLevel.Path);
        }

        /// <summary>
        /// Filters only the current level, not its subfolders, by case-insensitive substring match
        /// on names. Typing "rep" matches "Report1" and "old reports". Matches are wrapped in a new
        /// level copying Name, Path and IsRoot, which is stored on the search box before
        /// FillItemsSearch reads it there.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Empty text clears the search level and hides the popup; CheckEscape relies on this
            // when it clears the text.
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.Level = null;
                this.textBoxSearch.ClosePopup();
                return;
            }

            var folders = new List<StiRecentFileStructureItem>();
            var files = new List<StiRecentFileStructureItem>();
            string textLower = this.textBoxSearch.Text.ToLowerInvariant();

            var level = this.fileStructure.CurrentLevel;
            if (level.Folders != null) folders.AddRange(level.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));
            if (level.Files != null) files.AddRange(level.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (folders.Count > 0 || files.Count > 0)
            {
                this.textBoxSearch.Level = new StiRecentFileStructureLevel
                {
                    Name = level.Name,
                    Path = level.Path,
                    IsRoot = level.IsRoot,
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

        /// <summary>
        /// Same action as clicking the selected item in the main list.
        /// </summary>
        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            await this.ProcessItemClickAsync(selectedItem.Tag as StiRecentFileStructureItem);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var recentFileItem = selectedItem.Tag as StiRecentFileStructureItem;
            // Clipboard failures are caught and ignored, so the menu action simply has no effect
            // in that case.
            try
            {
                WinClipboard.SetText(recentFileItem.Path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames the selected entry on disk inside its current parent, then updates the in-memory
        /// item's Name and Path only after the move has succeeded. Any exception, for example from
        /// an existing target name, is shown in an error box and leaves the item unchanged.
        /// </summary>
        private async void MenuItemRename_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var recentFileItem = selectedItem.Tag as StiRecentFileStructureItem;

            var renameWindow = new StiRenameWindow(this.fileStructure.CurrentLevel, recentFileItem) { Owner = this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow() };
            if (renameWindow.ShowDialog() == true)
            {
                try
                {
                    if (recentFileItem.IsFolder)
                    {
                        var dir = new DirectoryInfo(recentFileItem.Path);
                        var path = Path.Combine(dir.Parent.FullName, renameWindow.ItemName);
                        dir.MoveTo(path);

                        recentFileItem.Name = renameWindow.ItemName;
                        recentFileItem.Path = path;
                    }
                    else
                    {
                        var file = new FileInfo(recentFileItem.Path);
                        var path = Path.Combine(file.Directory.FullName, renameWindow.ItemName);
                        file.MoveTo(path);

                        recentFileItem.Name = renameWindow.ItemName;
                        recentFileItem.Path = path;

                    }

                    // The refill tries to reselect the entry by the name entered in the dialog.
                    await this.FillItemsAsync(renameWindow.ItemName);
                }
                catch (Exception ex)
                {
                    CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), ex.Message.Trim(), MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the selected entry from disk and then removes it from the current level's list.
        /// Directory.Delete without the recursive flag throws for a non-empty folder; the exception
        /// is shown and the list is left as it was.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var recentFileItem = selectedItem.Tag as StiRecentFileStructureItem;

            try
            {
                var level = this.fileStructure.CurrentLevel;

                if (recentFileItem.IsFolder)
                {
                    // The existence checks let an entry whose file or folder is already gone still
                    // be dropped from the level.
                    if (Directory.Exists(recentFileItem.Path)) Directory.Delete(recentFileItem.Path);
                    if (level.Folders != null && level.Folders.Contains(recentFileItem)) level.Folders.Remove(recentFileItem);
                }
                else
                {
                    if (File.Exists(recentFileItem.Path)) File.Delete(recentFileItem.Path);
                    if (level.Files != null && level.Files.Contains(recentFileItem)) level.Files.Remove(recentFileItem);
                }

                await this.FillItemsAsync();
            }
            catch (Exception ex)
            {
                CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), ex.Message.Trim(), MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds the selected folder or file to the recent list through StiRecent.Current, choosing
        /// the folder or file call by IsFolder.
        /// </summary>
        private void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null) return;

            var recentFileItem = selectedItem.Tag as StiRecentFileStructureItem;

            if (recentFileItem.IsFolder)
                StiRecent.Current.AddLocalFolder(recentFileItem.Path, true, true);

            else
                StiRecent.Current.AddLocalFile(recentFileItem.Path, true, true);
        }

        /// <summary>
        /// All five menu items are enabled together only when the main list has a selection,
        /// because every item handler acts on that selection.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var selectedItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (selectedItem == null)
            {
                this.menuItemOpen.IsEnabled = false;
                this.menuItemCopyPathToClipboard.IsEnabled = false;
                this.menuItemRename.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;
            }
            else
            {
                this.menuItemOpen.IsEnabled = true;
                this.menuItemCopyPathToClipboard.IsEnabled = true;
                this.menuItemRename.IsEnabled = true;
                this.menuItemDelete.IsEnabled = true;
                this.menuItemPinToRecentList.IsEnabled = true;
            }
        }
        #endregion
    }
}
