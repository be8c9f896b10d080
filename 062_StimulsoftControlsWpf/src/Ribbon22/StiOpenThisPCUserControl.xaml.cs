/*
 * Browses the local file system inside a ribbon page. It shows the current level of a
 * StiRecentFileStructure as a list of folder and file items, and lets the user change level, sort,
 * search, create, rename and delete entries, copy paths and pin entries to the recent list.
 * Navigation handlers change the shared fileStructure and then call FillItemsAsync, which rebuilds
 * the main list from its CurrentLevel. The fillVersion counter lets a newer fill make an older,
 * still-yielding fill stop. Typing in the search box builds a filtered copy of the current level,
 * stores it on the text box, and FillItemsSearch renders it in the popup list. Clicks in either
 * list go through ProcessItemClickAsync, which either enters a folder or asks the owning ribbon
 * menu to open the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Windows.Media;
using System.Threading.Tasks;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenThisPCUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning open-page control. Its RibbonMenu supplies the owner window for dialogs and the
        /// search popup, shows error messages, and opens or browses files.
        /// </summary>
        private StiRibbonOpenUserControl rootControl;

        /// <summary>
        /// Navigation state shared by every handler: the chain of Levels, the CurrentLevel being
        /// shown and the Sort order. Handlers change it first and then refill the list from it.
        /// </summary>
        private StiRecentFileStructure fileStructure = new StiRecentFileStructure();
        /// <summary>
        /// True after construction and after DoScaling, so the next Loaded event rebuilds the list.
        /// It is cleared only after that fill has finished.
        /// </summary>
        private bool needToUpdate = true;
        /// <summary>
        /// Incremented at the start of each FillItemsAsync call. A fill that resumes after yielding
        /// compares its captured copy with this value and stops if a newer fill has started.
        /// </summary>
        private int fillVersion;
        #endregion

        #region Methods
        /// <summary>
        /// Order matters here. InitializeComponent creates the named elements that DoScaling,
        /// Localize and the search box setup touch, and rootControl must be assigned before its
        /// RibbonMenu is read for the search popup's root window. The list itself is not filled
        /// here but on Loaded.
        /// </summary>
        public StiOpenThisPCUserControl(StiRibbonOpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.DoScaling();
            this.Localize();

            this.textBoxSearch.SetRootWindow(this.rootControl.RibbonMenu.GetOwnerWindow());

            this.Loaded += this.This_Loaded;
        }

        /// <summary>
        /// Applies localized texts to the search watermark, button labels, context menu headers and
        /// the up-level tooltip. Being public, it can be called again to refresh all of these
        /// texts.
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
        /// Reloads the button images at the current scale and marks the list as stale, because each
        /// list item holds an icon image created when the list was filled. The refill happens on
        /// the next Loaded event.
        /// </summary>
        public void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), this.buttonChangeCurrentFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonNewFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage);
            // The up-level button receives a newly created Image as its content instead of going
            // through InitImage.
            this.buttonUpLevel.Content = StiControlsWpfImages.Ribbon22.LevelUp(Base.StiImageSize.Medium).ToImage();
            this.needToUpdate = true;
        }

        /// <summary>
        /// Handles Escape in steps and reports whether the key was consumed. The first press closes
        /// an open search popup, the next clears the search text, and only when neither applies
        /// does it return false, leaving the key unhandled.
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
                // Clearing the text raises TextChanged, whose empty-text branch resets the search
                // Level and closes the popup.
                this.textBoxSearch.Text = string.Empty;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the current-folder button label from fileStructure.Levels as a breadcrumb of
        /// runs.
        /// </summary>
        private void UpdateThisPCCurrentPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();

            // With a single level, only that level's name is shown, with one trailing backslash
            // removed; for example, "D:\" becomes "D:".
            if (this.fileStructure.Levels.Count == 1)
            {
                var name = this.fileStructure.Levels[0].Name;
                if (name.EndsWith("\\"))
                    name = name.Substring(0, name.Length - 1);

                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(name);
            }
            else
            {
                // Otherwise level 0 is skipped and the remaining names, with all backslashes
                // removed, are joined by " » ". For example, levels X, "C:\" and "Reports" give
                // "C: » Reports".
                for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                {
                    var level = this.fileStructure.Levels[index];

                    if (index > 1)
                        this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");

                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace("\\", string.Empty));
                }
            }
        }

        /// <summary>
        /// Shows the arrow only on the button of the active sort key. A 180-degree rotation marks
        /// descending order, and clearing RenderTransform restores the ascending orientation.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.fileStructure.Sort)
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
        /// Rebuilds the main list for fileStructure.CurrentLevel, folders first and then files.
        /// Each group is sorted by the current Sort unless the level is root, where source order is
        /// kept. When itemName equals an item's display name, that item is selected and scrolled
        /// into view; this is how a new or renamed entry gets highlighted.
        /// </summary>
        private async Task FillItemsAsync(string itemName = null)
        {
            var currentLevel = this.fileStructure.CurrentLevel;

            // Captured before any await. A newer call increments fillVersion and clears the list,
            // and this call notices the mismatch at its next yield.
            var version = ++this.fillVersion;
            this.listBoxFileStructure.Items.Clear();
            // The up-level and New Folder buttons both follow AllowLevelUp, so they are enabled or
            // disabled together.
            this.buttonUpLevel.IsEnabled = this.fileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = this.fileStructure.AllowLevelUp;

            UpdateThisPCCurrentPath();
            UpdateSortType();
            // The sort buttons are hidden at the root, where the lists below are not reordered.
            this.panelSort.Visibility = currentLevel.IsRoot ? Visibility.Collapsed : Visibility.Visible;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            // A null Folders or Files collection leaves the matching array null, and that group is
            // then skipped.
            if (currentLevel.IsRoot)
            {
                if (currentLevel.Folders != null)
                    folders = currentLevel.Folders.ToArray();

                if (currentLevel.Files != null)
                    files = currentLevel.Files.ToArray();
            }
            else
            {
                // OrderBy and OrderByDescending are stable, so items with equal names or dates
                // keep their source order. Names are compared with the default, culture-sensitive
                // string comparer.
                switch (this.fileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        if (currentLevel.Folders != null) folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();
                        if (currentLevel.Files != null) files = currentLevel.Files.OrderBy(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        if (currentLevel.Folders != null) folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();
                        if (currentLevel.Files != null) files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedAsc:
                        if (currentLevel.Folders != null) folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();
                        if (currentLevel.Files != null) files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        if (currentLevel.Folders != null) folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();
                        if (currentLevel.Files != null) files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();
                        break;
                }
            }

            int processItemIndex;
            if (folders != null)
            {
                processItemIndex = 0;
                foreach (var folder in folders)
                {
                    string name;
                    // Folders request dates, but CreateFolderItem still omits them at the root
                    // level.
                    var item = CreateFolderItem(folder, currentLevel, true, false, out name);
                    this.listBoxFileStructure.Items.Add(item);

                    // itemName is compared with the display name returned by CreateFolderItem,
                    // which has had its trailing backslash removed.
                    if (itemName == name)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    processItemIndex++;
                    // Every 10 items the loop yields with Task.Delay(1) so the dispatcher can
                    // render and handle input while a large folder fills; with 25 folders it
                    // pauses after the 10th and 20th. Because it yields, a second fill started by
                    // another click can clear the list meanwhile; this one then stops.
                    if (processItemIndex == 10)
                    {
                        processItemIndex = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }

            // Files use their own counter, so the yield cadence restarts at the first file. With 5
            // folders and 12 files, there is no pause among the folders and one pause after the
            // 10th file.
            if (files != null)
            {
                processItemIndex = 0;
                foreach (var file in files)
                {
                    string name;
                    var item = CreateFileItem(file, true, false, out name);
                    this.listBoxFileStructure.Items.Add(item);

                    // For files, the compared name is the file name without its extension; for
                    // example, "Sales.mrt" is matched by itemName "Sales".
                    if (itemName == name)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    processItemIndex++;
                    if (processItemIndex == 10)
                    {
                        processItemIndex = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }
        }

        /// <summary>
        /// Renders the search popup from the filtered level stored in textBoxSearch.Level. If there
        /// is no level, the popup list is left empty. Unlike FillItemsAsync, it adds every item in
        /// one pass without yielding or version checks.
        /// </summary>
        private void FillItemsSearch()
        {
            this.listBoxFileStructureSearch.Items.Clear();

            var level = textBoxSearch.Level as StiRecentFileStructureLevel;
            if (level == null)
                return;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            if (level.IsRoot)
            {
                if (level.Folders != null)
                    folders = level.Folders.ToArray();

                if (level.Files != null)
                    files = level.Files.ToArray();
            }
            else
            {
                // Uses the same Sort as the main list, so search results appear in the same order
                // as the folder view.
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
                    string name;
                    // Search items pass showDateModified false and isSearchMode true, which
                    // switches the tooltip to the breadcrumb form and shows no dates.
                    var item = CreateFolderItem(folder, level, false, true, out name);
                    // Items are made non-focusable so that clicking a result does not take
                    // keyboard focus from the search text box.
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }

            if (files != null)
            {
                foreach (var file in files)
                {
                    string name;
                    var item = CreateFileItem(file, false, true, out name);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds a list item for a folder or drive entry and stores the source item in Tag for the
        /// click and menu handlers. In search mode the tooltip shows the current level breadcrumb
        /// plus the folder name; otherwise it shows the full Path. The out name is the display name
        /// without a trailing backslash, which FillItemsAsync uses for selection.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentFileStructureItem dir, StiRecentFileStructureLevel currentLevel, bool showDateModified, bool isSearchMode, out string name)
        {
            var item = new Ribbon22FileStructureListBoxItem()
            {
                Icon = StiControlsWpfImages.Ribbon22.Folder(Base.StiImageSize.Large).ToImage(),
                Tag = dir
            };

            if (isSearchMode)
            {
                var textBlock = new TextBlock()
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                // At a single level, the tooltip shows only the folder's own name, trimmed of one
                // trailing backslash, without any level name.
                if (this.fileStructure.Levels.Count == 1)
                {
                    var name1 = dir.Name;
                    if (name1.EndsWith("\\"))
                        name1 = name1.Substring(0, name1.Length - 1);

                    textBlock.Inlines.AddRun(name1);
                }
                else
                {
                    for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = this.fileStructure.Levels[index];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", string.Empty));
                    }

                    // At deeper levels, the folder name is appended untrimmed after a final
                    // separator. For example, levels X, "C:\" and "Reports" with folder "Q1" give
                    // "C: » Reports » Q1".
                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(dir.Name);
                }

                item.ToolTip = new StiToolTip()
                {
                    Content = textBlock,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip()
                {
                    Content = new TextBlock()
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

            if (showDateModified && !currentLevel.IsRoot)
            {
                // Formatted with the current culture's short date and short time patterns,
                // separated by a space.
                item.DateModified = dir.DateModified.ToShortDateString() + " " + dir.DateModified.ToShortTimeString();
            }

            name = dir.Name;
            if (name.EndsWith("\\"))
                name = name.Substring(0, name.Length - 1);

            // The label is chosen in order. A volume label gives "Label (name)", for example "Data
            // (D:)". An unlabeled fixed drive is formatted with the localized LocalDisk pattern,
            // using the name as its argument. Anything else shows the bare name.
            if (!string.IsNullOrEmpty(dir.VolumeLabel))
            {
                item.Text = dir.VolumeLabel + " (" + name + ")";
            }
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
        /// Builds a list item for a file. Both the displayed text and the out name are the file
        /// name without its extension. Tooltips follow the same search-mode and path rules as in
        /// CreateFolderItem.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentFileStructureItem file, bool showDateModified, bool isSearchMode, out string name)
        {
            name = System.IO.Path.GetFileNameWithoutExtension(file.Name);

            var item = new Ribbon22FileStructureListBoxItem()
            {
                Tag = file, 
                Text = name,
                Icon = StiControlsWpfImages.Files.ReportFile().ToImage()
            };

            if (isSearchMode)
            {
                var textBlock = new TextBlock()
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                if (this.fileStructure.Levels.Count == 1)
                {
                    var name1 = file.Name;
                    if (name1.EndsWith("\\"))
                        name1 = name1.Substring(0, name1.Length - 1);

                    textBlock.Inlines.AddRun(name1);
                }
                else
                {
                    for (int index = 1; index < this.fileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = this.fileStructure.Levels[index];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", string.Empty));
                    }

                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(file.Name);
                }

                item.ToolTip = new StiToolTip()
                {
                    Content = textBlock,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip()
                {
                    Content = new TextBlock()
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

            // Unlike for folders, the date here does not depend on whether the level is root; only
            // showDateModified controls it.
            if (showDateModified)
            {
                item.DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString();
            }

            return item;
        }

        /// <summary>
        /// Shared action for clicks in both lists and for the Open menu item. The item's
        /// DateModified is set to now and StiRecent.Current.Save is called before branching, so
        /// folders and files both get this timestamp, even when the folder move then fails.
        /// </summary>
        private async Task ProcessItemClickAsync(StiRecentFileStructureItem item)
        {
            item.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (item.IsFolder)
            {
                string errorText;
                // MoveTo changes CurrentLevel on success. On failure the list is not refilled, and
                // any non-empty error text is shown.
                var result = this.fileStructure.MoveTo(item, out errorText);
                if (!result)
                {
                    if (!string.IsNullOrEmpty(errorText))
                        this.rootControl.RibbonMenu.ShowMessage(errorText);

                    return;
                }

                // Search state is reset before refilling, because the stored search Level was
                // built from the folder just left.
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;
                await FillItemsAsync();
                return;
            }
            else
            {
                // A file is handed to the ribbon menu to open by its path; this list is not
                // refilled.
                await this.rootControl.RibbonMenu.OpenFileAsync(item.Path);
            }
        }

        /// <summary>
        /// Public entry point for jumping to a folder path. Search state is reset first, then
        /// GotoFolder rebuilds the level chain. On failure, only the trimmed error text is shown
        /// and the list is not refilled.
        /// </summary>
        public async Task GotoFolderAsync(string path)
        {
            this.textBoxSearch.Text = string.Empty;
            this.textBoxSearch.ClosePopup();
            this.textBoxSearch.Level = null;

            string errorText;
            var result = this.fileStructure.GotoFolder(path, out errorText);

            if (!result)
            {
                if (!string.IsNullOrEmpty(errorText))
                    this.rootControl.RibbonMenu.ShowMessage(errorText.Trim());

                return;
            }

            await FillItemsAsync();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs the initial or post-scaling fill on the UI thread. needToUpdate is cleared only
        /// after the fill completes, so a later Loaded event without rescaling only moves focus to
        /// the search box.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (needToUpdate)
            {
                await FillItemsAsync();
                needToUpdate = false;
            }

            // Focus moves to the search box after the fill, so typing right away filters the
            // current folder.
            this.textBoxSearch.Focus();
        }

        /// <summary>
        /// Sets a responsive width. At 810 or wider, the grid is fixed at 780 and left-aligned.
        /// Above 497 plus the New Folder button width, it stretches. Otherwise it is fixed at 462
        /// plus that width. With an 80-wide button, a width of 600 stretches (600 &gt; 577), and a
        /// width of 550 fixes the grid at 542.
        /// </summary>
        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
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

        /// <summary>
        /// Acts on the main list's selected item only if the pointer is still within that item's
        /// bounds on release, so releasing elsewhere does nothing.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
                await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        /// <summary>
        /// In the search popup, the item comes from e.Source rather than SelectedItem, and the same
        /// bounds check applies.
        /// </summary>
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = e.Source as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
                await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        /// <summary>
        /// MoveBack steps one level up. The button is enabled only when AllowLevelUp was true at
        /// the last fill.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.fileStructure.MoveBack();
            await FillItemsAsync();
        }

        /// <summary>
        /// Cycles the name sort: NameAsc becomes NameDesc, while NameDesc or either date order
        /// becomes NameAsc.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await FillItemsAsync();
        }

        /// <summary>
        /// Toggles the date sort: DateModifiedAsc becomes DateModifiedDesc, and any other order,
        /// including DateModifiedDesc, becomes DateModifiedAsc.
        /// </summary>
        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;
            }

            await FillItemsAsync();
        }

        /// <summary>
        /// Shows the new-folder dialog modally. A WPF owner window is used directly; otherwise a
        /// native owner handle is attached through WindowInteropHelper and the dialog is centered
        /// on screen.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var newFolderWindow = new StiNewFolderWindow(this.fileStructure.CurrentLevel);
            var owner = this.rootControl.RibbonMenu.GetOwnerWindow();
            if (owner != null && owner is Window)
            {
                newFolderWindow.Owner = (Window)owner;
            }
            else
            {
                var ownerHandle = this.rootControl.RibbonMenu.GetOwnerWindowHandle();
                if (ownerHandle != IntPtr.Zero)
                    new System.Windows.Interop.WindowInteropHelper(newFolderWindow).Owner = ownerHandle;

                newFolderWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            if (newFolderWindow.ShowDialog() == true)
            {
                string errorText;
                // Error text is shown whenever it is present, whatever the result. Only a
                // successful call refills the list and selects the new folder by name.
                var result = this.fileStructure.NewFolder(newFolderWindow.ItemName, out errorText);

                if (!string.IsNullOrEmpty(errorText))
                    this.rootControl.RibbonMenu.ShowMessage(errorText);

                if (result)
                    await FillItemsAsync(newFolderWindow.ItemName);
            }
        }

        private async void ButtonChangeCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Hands the choice of another folder to the ribbon menu, starting from the current
            // level's path.
            await this.rootControl.RibbonMenu.ProcessBrowseReportAsync(this.fileStructure.CurrentLevel.Path);
        }

        /// <summary>
        /// Filters live by a case-insensitive substring match on names in the current level only,
        /// not in subfolders; for example, "rep" matches "Reports" and "MyReport.mrt". The matches
        /// go into a new level that copies the current name, path and root flag, which
        /// FillItemsSearch then sorts and renders. No match closes the popup.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.Level = null;
                this.textBoxSearch.ClosePopup();
                return;
            }

            var folders = new List<StiRecentFileStructureItem>();
            var files = new List<StiRecentFileStructureItem>();
            string textLower = this.textBoxSearch.Text.ToLowerInvariant();
            var cLevel = this.fileStructure.CurrentLevel;

            if (cLevel.Folders != null)
                folders.AddRange(cLevel.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (cLevel.Files != null)
                files.AddRange(cLevel.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (folders.Count > 0 || files.Count > 0)
            {
                // IsRoot is copied so that FillItemsSearch keeps root results unsorted, as the
                // main list does.
                this.textBoxSearch.Level = new StiRecentFileStructureLevel()
                {
                    Name = cLevel.Name,
                    Path = cLevel.Path,
                    IsRoot = cLevel.IsRoot,
                    Folders = folders,
                    Files = files
                };

                this.textBoxSearch.ShowPopup();
                FillItemsSearch();
            }
            else
            {
                this.textBoxSearch.Level = null;
                this.textBoxSearch.ClosePopup();
            }
        }

        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // This and every other context menu action use the main list's selection, not the
            // search popup's.
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var file = (StiRecentFileStructureItem)item.Tag;
            // Any exception from Clipboard.SetText is swallowed, so a failed copy leaves no
            // message.
            try
            {
                Clipboard.SetText(file.Path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames on disk within the same parent directory, then updates the item's Name and Path
        /// in place, so the refill shows the new entry without reloading the level.
        /// </summary>
        private async void MenuItemRename_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var file = (StiRecentFileStructureItem)item.Tag;

            var renameWindow = new StiRenameWindow(this.fileStructure.CurrentLevel, file);
            var owner = this.rootControl.RibbonMenu.GetOwnerWindow();
            if (owner != null && owner is Window)
            {
                renameWindow.Owner = (Window)owner;
            }
            else
            {
                var ownerHandle = this.rootControl.RibbonMenu.GetOwnerWindowHandle();
                if (ownerHandle != IntPtr.Zero)
                    new System.Windows.Interop.WindowInteropHelper(renameWindow).Owner = ownerHandle;

                renameWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            if (renameWindow.ShowDialog() == true)
            {
                try
                {
                    // DirectoryInfo.MoveTo or FileInfo.MoveTo performs the rename. Any exception,
                    // such as an existing target or denied access, is shown as a trimmed message,
                    // and the list is not refilled.
                    if (file.IsFolder)
                    {
                        var directory = new DirectoryInfo(file.Path);
                        var newName = System.IO.Path.Combine(directory.Parent.FullName, renameWindow.ItemName);

                        directory.MoveTo(newName);
                        file.Name = renameWindow.ItemName;
                        file.Path = newName;
                    }
                    else
                    {
                        var fileInfo = new FileInfo(file.Path);
                        var newName = System.IO.Path.Combine(fileInfo.Directory.FullName, renameWindow.ItemName);

                        fileInfo.MoveTo(newName);
                        file.Name = renameWindow.ItemName;
                        file.Path = newName;
                    }

                    // The refill selects the entry whose display name equals the entered name.
                    await FillItemsAsync(renameWindow.ItemName);
                }
                catch (Exception ex)
                {
                    this.rootControl.RibbonMenu.ShowMessage(ex.Message.Trim());
                }
            }
        }

        /// <summary>
        /// Deletes on disk, then removes the entry from the current level's collection so that the
        /// refill drops it. Directory.Delete without the recursive flag throws for a non-empty
        /// folder, and the catch reports that as a message.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var file = (StiRecentFileStructureItem)item.Tag;

            try
            {
                var cLevel = this.fileStructure.CurrentLevel;
                if (file.IsFolder)
                {
                    // Existence is checked first, so an entry already missing from disk is simply
                    // removed from the list.
                    if (Directory.Exists(file.Path))
                        Directory.Delete(file.Path);

                    if (cLevel.Folders != null && cLevel.Folders.Contains(file))
                        cLevel.Folders.Remove(file);
                }
                else
                {
                    if (File.Exists(file.Path))
                        File.Delete(file.Path);

                    if (cLevel.Files != null && cLevel.Files.Contains(file))
                        cLevel.Files.Remove(file);
                }

                await FillItemsAsync();
            }
            catch (Exception ex)
            {
                this.rootControl.RibbonMenu.ShowMessage(ex.Message.Trim());
            }
        }

        private void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var file = (StiRecentFileStructureItem)item.Tag;
            // Chooses AddLocalFolder or AddLocalFile by IsFolder and passes the path with all
            // three flags set to true. The list itself is not refilled.
            if (file.IsFolder)
                StiRecent.Current.AddLocalFolder(file.Path, true, true, true);
            else
                StiRecent.Current.AddLocalFile(file.Path, true, true, true);
        }

        /// <summary>
        /// All five context menu items are enabled only when the main list has a selected item,
        /// matching the null checks in their handlers.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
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
