/*
 * Lets the user browse local folders and report files through a StiRecentFileStructure: open
 * files, move up and down levels, sort, search, and create, rename, delete or pin items.
 * Navigation and sort actions first change the shared fileStructure and then call FillItemsAsync,
 * which rebuilds the main list from fileStructure.CurrentLevel. The fillVersion counter lets a
 * newer fill stop an older one that is still adding items. Search text filters the current level
 * into a temporary level kept on textBoxSearch.Level, and FillItemsSearch shows that level in a
 * separate popup list. Clicking a folder moves into it and refills the list, while clicking a file
 * passes its path to rootControl.OpenFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenThisPCUserControl : UserControl
    {
        #region Variables

        /// <summary>
        /// Navigation model read and changed by every handler. It holds the level stack (Levels),
        /// the current level and the sort mode, and every list fill reads from it.
        /// </summary>
        private StiRecentFileStructure fileStructure = new StiRecentFileStructure();

        /// <summary>
        /// Owning menu control. Its DesignerControl is used to find the owner window for dialogs
        /// and message boxes, and it also opens files and browses for reports.
        /// </summary>
        private StiMenuItem2013OpenFilesUserControl rootControl;

        /// <summary>
        /// Each FillItemsAsync call increments this counter. A running fill compares its captured
        /// copy after each await and stops when a newer call has started.
        /// </summary>
        private int fillVersion;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because DoScaling and Localize set properties on the
        /// named elements it creates. The first fill is deferred to the Loaded event rather than
        /// run here.
        /// </summary>
        public StiOpenThisPCUserControl(StiMenuItem2013OpenFilesUserControl rootControl)
        {
            InitializeComponent();

            this.rootControl = rootControl;
            DoScaling();
            Localize();
            this.textBoxSearch.SetRootWindow(StiWindowHelper.FindWindow(rootControl.DesignerControl));

            Loaded += This_Loaded;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every caption, watermark, menu header and tooltip is read from StiLocalization by
        /// category and key, so all visible texts follow the current localization.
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
        /// Assigns the folder, sort, search, clear and level-up images. The two sort images start
        /// visible here, and UpdateSortType later hides the one that does not match the active
        /// sort.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonChangeCurrentFolderImage, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonNewFolderImage, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage, StiScaleImageMode.None, false);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage, StiScaleImageMode.None, false);
            this.textBoxSearch.Icon = StiControlsWpfImages.Actions.Search().ToImage();
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.SystemParts.Remove().ToImage();
            this.buttonUpLevel.Content = StiControlsWpfImages.Ribbon22.LevelUp().ToImage();
        }

        /// <summary>
        /// Undoes Escape in steps. An open search popup is closed first; otherwise non-empty search
        /// text is cleared. It returns true when one of these happened and false when there was
        /// nothing to undo, which leaves the key to the caller.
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
        /// Rebuilds the breadcrumb label from fileStructure.Levels. With a single level, it shows
        /// that level's name without a trailing backslash. Otherwise it skips Levels[0] and joins
        /// the rest with " » ". For example, Levels [root, "C:\", "Reports"] gives "C: » Reports".
        /// With zero levels, the loop adds nothing and the label stays empty.
        /// </summary>
        private void UpdateThisPCCurrentPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();

            if (fileStructure.Levels.Count == 1)
            {
                var name1 = fileStructure.Levels[0].Name;
                if (name1.EndsWith("\\"))
                    name1 = name1.Substring(0, name1.Length - 1);

                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(name1);
                return;
            }

            for (int index = 1; index < fileStructure.Levels.Count; index++)
            {
                var level = fileStructure.Levels[index];

                if (index > 1)
                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");

                // Replace removes every backslash in the name, not only a trailing one.
                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace("\\", ""));
            }
        }

        /// <summary>
        /// Shows only the arrow of the active sort key. Descending modes rotate that arrow 180
        /// degrees, and ascending modes clear the rotation. A sort value outside these four cases
        /// leaves both images as they were.
        /// </summary>
        private void UpdateSortType()
        {
            switch (fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = null;
                        return;
                    }
                case StiRecentFileStructureSort.NameDesc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                        return;
                    }
                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = null;
                        return;
                    }
                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                        return;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the main list for the current level. Folders come first, then files. The root
        /// level keeps its stored order, and other levels are ordered by fileStructure.Sort. When
        /// itemName is given, the entry whose display name equals it is selected and scrolled into
        /// view. A folder's display name has its trailing backslash stripped, and a file's has its
        /// extension removed.
        /// </summary>
        private async Task FillItemsAsync(string itemName = null)
        {
            var currentLevel = fileStructure.CurrentLevel;

            // Fill files anf folders
            var version = ++this.fillVersion;
            // The version is taken before the list is cleared. Any older fill that resumes after
            // its await therefore sees a mismatch and does not add items to the list cleared here.
            this.listBoxFileStructure.Items.Clear();

            // Both buttons follow AllowLevelUp, so New Folder is available exactly when going up a
            // level is.
            this.buttonUpLevel.IsEnabled = fileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = fileStructure.AllowLevelUp;
            UpdateThisPCCurrentPath();
            UpdateSortType();
            // The sort panel is hidden at the root because root items are listed unsorted, as the
            // branch below shows.
            this.panelSort.Visibility = currentLevel.IsRoot ? Visibility.Collapsed : Visibility.Visible;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            if (currentLevel.IsRoot)
            {
                if (currentLevel.Folders != null)
                    folders = this.fileStructure.CurrentLevel.Folders.ToArray();

                if (currentLevel.Files != null)
                    files = this.fileStructure.CurrentLevel.Files.ToArray();
            }
            else
            {
                // Folders and files are sorted separately with the default string or DateTime
                // comparison. A Sort value outside these four cases leaves both arrays null, which
                // gives an empty list.
                switch (fileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderBy(x => x.Name).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.NameDesc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedAsc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedDesc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();

                            break;
                        }
                }
            }

            // Every match with itemName sets SelectedItem, so if several items share that name,
            // the last one added stays selected.
            if (folders != null)
            {
                var index = 0;
                foreach (var dir in folders)
                {
                    // Main-list items show the modified date (except at the root) and a tooltip
                    // with the full path, instead of the breadcrumb used in search mode.
                    var item = CreateFolderItem(dir, currentLevel, true, false, out string name);

                    this.listBoxFileStructure.Items.Add(item);
                    if (itemName == name)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    index++;
                    if (index == 10)
                    {
                        index = 0;
                        // Yields to the dispatcher after every 10 items so a large folder fills
                        // the list in batches without freezing the UI. When the user navigates or
                        // re-sorts meanwhile, a new call clears the list and this earlier fill
                        // stops after the await.
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }

            // The batch counter restarts for files. For example, 15 folders followed by 15 files
            // yield twice: after the 10th folder and after the 10th file.
            if (files != null)
            {
                var index = 0;
                foreach (var file in files)
                {
                    var item = CreateFileItem(file, true, false, out string name);

                    this.listBoxFileStructure.Items.Add(item);
                    if (itemName == name)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    index++;
                    if (index == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        // As with folders, a newer fill that started during the delay ends this
                        // one here.
                        if (version != this.fillVersion) return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the search popup list from textBoxSearch.Level, the filtered copy built by
        /// TextBoxSearch_TextChanged. It uses the same ordering rules as FillItemsAsync, but runs
        /// synchronously without batching and shows no dates. The list is left empty when Level is
        /// null.
        /// </summary>
        private void FillItemsSearch()
        {
            // Fill files anf folders
            this.listBoxFileStructureSearch.Items.Clear();

            if (!(this.textBoxSearch.Level is StiRecentFileStructureLevel currentLevel))
                return;

            StiRecentFileStructureItem[] folders = null;
            StiRecentFileStructureItem[] files = null;

            if (currentLevel.IsRoot)
            {
                if (currentLevel.Folders != null)
                    folders = currentLevel.Folders.ToArray();

                if (currentLevel.Files != null)
                    files = currentLevel.Files.ToArray();
            }
            else
            {
                // Ordering uses the main view's fileStructure.Sort. The copied IsRoot flag means
                // root results stay in stored order, as they do in the main list.
                switch (fileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderBy(x => x.Name).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.NameDesc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedAsc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();

                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedDesc:
                        {
                            if (currentLevel.Folders != null)
                                folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();

                            if (currentLevel.Files != null)
                                files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();

                            break;
                        }
                }
            }

            if (folders != null)
            {
                foreach (var dir in folders)
                {
                    var item = CreateFolderItem(dir, currentLevel, false, true, out string name);
                    // Search items cannot take keyboard focus. Clicks on them are handled through
                    // ListBoxFileStructureSearch_BeforeMouseUp via the event source, not through
                    // selection.
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }

            if (files != null)
            {
                foreach (var file in files)
                {
                    var item = CreateFileItem(file, false, true, out string name);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds a list entry for a folder or drive. Tag holds the model item, which the handlers
        /// cast back. In search mode, the tooltip is a breadcrumb path; otherwise it shows
        /// dir.Path. The out name, with its trailing backslash removed, is what FillItemsAsync
        /// compares against itemName.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentFileStructureItem dir, StiRecentFileStructureLevel currentLevel, bool showDateModified, bool isSearchMode, out string name)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Small).ToImage(),
                Tag = dir,
            };

            if (isSearchMode)
            {
                var text = new TextBlock { FontSize = 11, TextWrapping = TextWrapping.Wrap, MaxWidth = 350, Margin = new Thickness(2) };

                // With one level, the tooltip is the item's own name without a trailing backslash.
                // Otherwise the breadcrumb starts at Levels[1] and ends with dir.Name as stored.
                // For example, Levels [root, "C:\", "Reports"] and folder "Old" give "C: » Reports
                // » Old".
                if (fileStructure.Levels.Count == 1)
                {
                    var name1 = dir.Name;
                    if (name1.EndsWith("\\"))
                        name1 = name1.Substring(0, name1.Length - 1);

                    text.Inlines.AddRun(name1);
                }
                else
                {
                    for (int index = 1; index < fileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            text.Inlines.AddRun(" » ");

                        var level = fileStructure.Levels[index];
                        text.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    text.Inlines.AddRun(" » ");
                    text.Inlines.AddRun(dir.Name);
                }
                item.ToolTip = new StiToolTip { Content = text, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new TextBlock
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

            // Folder entries at the root level never show a date, even when showDateModified is
            // true.
            if (showDateModified && !currentLevel.IsRoot)
            {
                // The date and time are formatted as short strings in the current culture, joined
                // by a space.
                item.DateModified =
                    dir.DateModified.ToShortDateString() +
                    " " +
                    dir.DateModified.ToShortTimeString();
            }

            name = dir.Name;
            if (name.EndsWith("\\"))
                name = name.Substring(0, name.Length - 1);

            // Display text is chosen in order. A volume label wins, for example label "Data" and
            // name "D:\" give "Data (D:)". Next, a fixed drive without a label gets the localized
            // LocalDisk template with the name inserted. Anything else shows the plain name.
            if (!string.IsNullOrEmpty(dir.VolumeLabel))
                item.Text = $"{dir.VolumeLabel} ({name})";
            else if (dir.DriveType == DriveType.Fixed)
                item.Text = string.Format(StiLocalization.Get("RecentFiles", "LocalDisk"), name);
            else
                item.Text = name;

            return item;
        }

        /// <summary>
        /// Builds a list entry for a file. The display text and out name are the file name without
        /// its extension, so "Sales.mrt" becomes "Sales". The tooltip follows the same search or
        /// path rule as CreateFolderItem.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentFileStructureItem file, bool showDateModified, bool isSearchMode, out string name)
        {
            name = Path.GetFileNameWithoutExtension(file.Name);

            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = name,
                Icon = StiControlsWpfImages.Files.ReportFile().ToImage()
            };

            if (isSearchMode)
            {
                var text = new TextBlock { FontSize = 11, TextWrapping = TextWrapping.Wrap, MaxWidth = 350, Margin = new Thickness(2) };

                if (fileStructure.Levels.Count == 1)
                {
                    var name1 = file.Name;
                    if (name1.EndsWith("\\"))
                        name1 = name1.Substring(0, name1.Length - 1);

                    text.Inlines.AddRun(name1);
                }
                else
                {
                    for (int index = 1; index < fileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            text.Inlines.AddRun(" » ");

                        var level = fileStructure.Levels[index];
                        text.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    text.Inlines.AddRun(" » ");
                    text.Inlines.AddRun(file.Name);
                }
                item.ToolTip = new StiToolTip { Content = text, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new TextBlock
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

            // Unlike folders, files show their date at any level, including the root, whenever
            // showDateModified is true.
            if (showDateModified)
            {
                item.DateModified =
                    file.DateModified.ToShortDateString() +
                    " " +
                    file.DateModified.ToShortTimeString();
            }

            return item;
        }

        /// <summary>
        /// Stamps the item's DateModified with the current time and calls StiRecent.Current.Save()
        /// before acting. This affects date sorting on later fills. A folder is entered through
        /// fileStructure.MoveTo; on failure, a non-empty message is shown and the view stays
        /// unchanged. A file is passed to rootControl.OpenFile.
        /// </summary>
        private async Task ProcessItemClickAsync(StiRecentFileStructureItem item)
        {
            item.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (item.IsFolder)
            {
                var result = this.fileStructure.MoveTo(item, out string message);
                if (!result)
                {
                    if (!string.IsNullOrEmpty(message))
                        StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), message, MessageBoxImage.Error);

                    return;
                }

                // After moving into a folder, the search is reset (text cleared, popup closed,
                // Level null), so no results from the previous folder remain, and then the list is
                // refilled.
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;
                await FillItemsAsync();
            }
            else
            {
                rootControl.OpenFile(item.Path);
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The list is filled when the control is loaded. Because each fill clears the list and
        /// bumps fillVersion, a repeated Loaded event gives a fresh list, not duplicates.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await FillItemsAsync();
        }

        /// <summary>
        /// Acts on the selected entry only when the mouse-up point, measured relative to that
        /// entry, falls inside its bounds. Releasing the button outside the selected entry does
        /// nothing.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var pos = e.GetPosition(item);
            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(pos))
                await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        /// <summary>
        /// Uses the event source rather than the selection, because search items are not focusable.
        /// If the source is not a list entry itself, the cast gives null and nothing happens.
        /// </summary>
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = e.Source as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var pos = e.GetPosition(item);
            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(pos))
                await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        /// <summary>
        /// Goes up one level and refills. Unlike folder clicks and GotoFolderAsync, this path
        /// leaves the search state untouched.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.fileStructure.MoveBack();

            await FillItemsAsync();
        }

        /// <summary>
        /// Name sorting toggles. Any date mode switches to NameAsc, and NameAsc and NameDesc swap
        /// with each other. The refill also updates the arrow through UpdateSortType.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (fileStructure.Sort)
            {
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        fileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                        break;
                    }
                case StiRecentFileStructureSort.NameAsc:
                    {
                        fileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                        break;
                    }
                case StiRecentFileStructureSort.NameDesc:
                    {
                        fileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                        break;
                    }
            }

            await FillItemsAsync();
        }

        /// <summary>
        /// Mirrors the name button. Any name mode switches to DateModifiedAsc, and the two date
        /// modes swap with each other.
        /// </summary>
        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (fileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                    {
                        this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        this.fileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                        break;
                    }
            }

            await FillItemsAsync();
        }

        /// <summary>
        /// Opens the new-folder dialog for the current level. After OK, fileStructure.NewFolder
        /// creates the folder. Its message is shown whenever it is non-empty, even when creation
        /// succeeded. Only on success is the list refilled with the new folder selected by name.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var form = new Stimulsoft.Controls.Wpf.Ribbon22.StiNewFolderWindow(fileStructure.CurrentLevel) { Owner = StiWindowHelper.FindWindow(rootControl.DesignerControl) };
            if (form.ShowDialog() == true)
            {
                var result = this.fileStructure.NewFolder(form.ItemName, out string message);
                if (!string.IsNullOrEmpty(message))
                    StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), message, MessageBoxImage.Error);

                if (result)
                    await FillItemsAsync(form.ItemName);
            }

        }

        /// <summary>
        /// Browsing is delegated to the root control, starting from the current level's path.
        /// </summary>
        private void ButtonChangeCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            rootControl.ProcessBrowseReport(this.fileStructure.CurrentLevel.Path);
        }

        /// <summary>
        /// Filters the current level by case-insensitive substring match on names. Only direct
        /// folders and files are checked, not subfolders. For example, "rep" matches "Reports" and
        /// "MyReport.mrt". Empty text or no match clears Level and closes the popup.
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
            var textLower = this.textBoxSearch.Text.ToLowerInvariant();

            var level = this.fileStructure.CurrentLevel;

            if (level.Folders != null)
                folders.AddRange(level.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (level.Files != null)
                files.AddRange(level.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (folders.Count > 0 || files.Count > 0)
            {
                // A detached level copies Name, Path and IsRoot but holds only the matches. The
                // main fileStructure is not changed, and FillItemsSearch applies the same root
                // rule to this copy.
                this.textBoxSearch.Level = new StiRecentFileStructureLevel
                {
                    Name = level.Name,
                    Path = level.Path,
                    IsRoot = level.IsRoot,
                    Folders = folders,
                    Files = files
                };
                this.textBoxSearch.ShowPopup();

                FillItemsSearch();
                return;
            }

            this.textBoxSearch.Level = null;
            this.textBoxSearch.ClosePopup();
        }

        /// <summary>
        /// Acts exactly like clicking the selected entry: it enters a folder or opens a file.
        /// </summary>
        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            await ProcessItemClickAsync((StiRecentFileStructureItem)item.Tag);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var fileItem = (StiRecentFileStructureItem)item.Tag;

            // Any exception from Clipboard.SetText is ignored, so the copy simply does not happen.
            try
            {
                Clipboard.SetText(fileItem.Path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renames the selected item on disk through its rename dialog. The model's Name and Path
        /// are updated only after MoveTo succeeds, so a failed move leaves the item unchanged and
        /// shows the exception message. The list is then refilled with the renamed entry selected.
        /// </summary>
        private async void MenuItemRename_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var fileItem = (StiRecentFileStructureItem)item.Tag;

            var form = new StiRenameWindow(fileStructure.CurrentLevel, fileItem) { Owner = StiWindowHelper.FindWindow(rootControl.DesignerControl) };
            if (form.ShowDialog() == true)
            {
                try
                {
                    if (fileItem.IsFolder)
                    {
                        var folderInfo = new DirectoryInfo(fileItem.Path);
                        // form.ItemName replaces the whole last path segment in the same parent
                        // folder. For files, it is therefore the complete new file name, extension
                        // included.
                        string pathNew = Path.Combine(folderInfo.Parent.FullName, form.ItemName);
                        folderInfo.MoveTo(pathNew);

                        fileItem.Name = form.ItemName;
                        fileItem.Path = pathNew;
                    }
                    else
                    {
                        var fileInfo = new FileInfo(fileItem.Path);
                        string pathNew = Path.Combine(fileInfo.Directory.FullName, form.ItemName);
                        fileInfo.MoveTo(pathNew);

                        fileItem.Name = form.ItemName;
                        fileItem.Path = pathNew;
                    }

                    await FillItemsAsync(form.ItemName);
                }
                catch (Exception ex)
                {
                    StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), ex.Message.Trim(), MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the selected item without asking for confirmation here. Directory.Delete without
        /// the recursive flag throws on a non-empty folder. Any exception shows its message and
        /// skips the refill, and the entry stays in the level. An item already missing on disk is
        /// still removed from the level's list.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var fileItem = (StiRecentFileStructureItem)item.Tag;

            try
            {
                var level = fileStructure.CurrentLevel;

                if (fileItem.IsFolder)
                {
                    if (Directory.Exists(fileItem.Path))
                        Directory.Delete(fileItem.Path);

                    if (level.Folders != null && level.Folders.Contains(fileItem))
                        level.Folders.Remove(fileItem);
                }
                else
                {
                    if (File.Exists(fileItem.Path))
                        File.Delete(fileItem.Path);

                    if (level.Files != null && level.Files.Contains(fileItem))
                        level.Files.Remove(fileItem);
                }

                await FillItemsAsync();
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), ex.Message.Trim(), MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds the selected folder or file to the recent-files store through StiRecent.Current.
        /// Folders and files use separate methods.
        /// </summary>
        private void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
                return;

            var fileItem = (StiRecentFileStructureItem)item.Tag;

            if (fileItem.IsFolder)
                StiRecent.Current.AddLocalFolder(fileItem.Path, true, true, true);
            else
                StiRecent.Current.AddLocalFile(fileItem.Path, true, true, true);
        }

        /// <summary>
        /// Enables all five menu items when an entry is selected and disables them all otherwise.
        /// The menu handlers read the same SelectedItem and also return early when it is null.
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
                return;
            }

            this.menuItemOpen.IsEnabled = true;
            this.menuItemCopyPathToClipboard.IsEnabled = true;
            this.menuItemRename.IsEnabled = true;
            this.menuItemDelete.IsEnabled = true;
            this.menuItemPinToRecentList.IsEnabled = true;
        }

        /// <summary>
        /// Resets the search first and then asks fileStructure to go to the path. On failure, a
        /// non-empty message is shown and the old list stays, but the search has already been
        /// cleared. On success, the list is refilled.
        /// </summary>
        public async Task GotoFolderAsync(string path)
        {
            this.textBoxSearch.Text = string.Empty;
            this.textBoxSearch.ClosePopup();
            this.textBoxSearch.Level = null;

            if (!fileStructure.GotoFolder(path, out string message))
            {
                if (!string.IsNullOrEmpty(message))
                    StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), message.Trim(), MessageBoxImage.Error);

                return;
            }

            await FillItemsAsync();
        }

        #endregion
    }
}
