/*
 * Shows the recent folders from StiRecent.Current in listBoxFolders under three headers (Pinned,
 * Last week, Older) and lets the user open, pin, unpin, copy or remove them. Each group keeps two
 * parallel lists: Folders holds the records and Items holds the rows built for them, with each
 * row's Tag pointing back to its record. The list box holds each non-empty group's header followed
 * by its rows, in the order Pinned, Last week, Older. FillFoldersAsync builds this layout from
 * scratch. Later edits patch it in place, computing insert positions from group counts. Pin
 * changes and removals are saved back to StiRecent.Current.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenRecentFoldersUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Starts true so the first Loaded event fills the list; both this_Loaded and
        /// FillFoldersAsync clear it, so later Loaded events skip the rebuild unless it is set back
        /// to true.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        #endregion

        #region Fields
        /// <summary>
        /// Owner control used to open local or cloud folders and to find the owner window for the
        /// error message box.
        /// </summary>
        private readonly StiMenuItem2013OpenFilesUserControl rootControl;
        /// <summary>
        /// Each group pairs a header row with its Folders and Items lists; rows are matched to
        /// records by comparing Tag with the folder.
        /// </summary>
        private StiRecentFolderGroup groupPinned;
        private StiRecentFolderGroup groupLastWeek;
        private StiRecentFolderGroup groupOlder;
        #endregion

        #region Constructors
        public StiOpenRecentFoldersUserControl(StiMenuItem2013OpenFilesUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;

            // Runs before the groups exist; Localize's null checks cover that case, and the group
            // headers get their text from the initializers below.
            Localize();

            this.groupPinned = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Pinned")
                }
            };

            this.groupLastWeek = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "LastWeek")
                }
            };

            this.groupOlder = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Older")
                }
            };

            // The list is filled on load rather than in the constructor; see this_Loaded.
            Loaded += this_Loaded;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the context menu headers and the group header texts. The group checks let it run
        /// from the constructor before the groups are created, and they also let it run again later
        /// to refresh texts.
        /// </summary>
        public void Localize()
        {
            menuItemFoldersOpen.Header = StiLocalization.Get("Buttons", "Open");
            menuItemFoldersCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            menuItemFoldersPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            menuItemFoldersUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            menuItemFoldersRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            menuItemFoldersClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");

            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");

            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
        }

        #region Update Folders
        internal async Task FillFoldersAsync()
        {
            // Cleared here as well as in this_Loaded, so a direct call also marks the list as
            // current.
            this.NeedToUpdate = false;
            // Everything is cleared first because the fill appends; without this, each call would
            // duplicate headers and rows.
            listBoxFolders.Items.Clear();

            this.groupPinned.Folders.Clear();
            this.groupPinned.Items.Clear();

            this.groupLastWeek.Folders.Clear();
            this.groupLastWeek.Items.Clear();

            this.groupOlder.Folders.Clear();
            this.groupOlder.Items.Clear();

            var items = StiRecent.Current.RecentFolders;

            // Cutoff for the Last week group; a folder modified exactly seven days ago goes to
            // Last week (>=), and one modified a minute earlier goes to Older.
            var lastWeek = DateTime.Now.AddDays(-7);
            foreach (var item in items)
            {
                // Pinned folders go to the Pinned group whatever their age and skip the date test.
                if (item.IsPinned)
                {
                    this.groupPinned.Folders.Add(item);
                    continue;
                }

                if (item.DateModified >= lastWeek)
                {
                    this.groupLastWeek.Folders.Add(item);
                }
                else
                {
                    this.groupOlder.Folders.Add(item);
                }
            }

            // Each group is sorted newest first, and its Folders list is replaced with the sorted
            // copy.
            this.groupPinned.Folders = this.groupPinned.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupLastWeek.Folders = this.groupLastWeek.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupOlder.Folders = this.groupOlder.Folders.OrderByDescending(x => x.DateModified).ToList();

            // Counts rows added. After every tenth row the method yields with Task.Delay(1) so the
            // UI thread can render and handle input during a long fill; with 25 folders it pauses
            // after rows 10 and 20.
            var index = 0;
            // This order fixes the layout that AddRecentItem and RevertFolderPinStateDocument rely
            // on for their index arithmetic. Empty groups get no header.
            foreach (var group in new[] { this.groupPinned, this.groupLastWeek, this.groupOlder })
            {
                if (group.Folders.Count > 0)
                {
                    listBoxFolders.Items.Add(group.GroupItem);

                    foreach (var folder in group.Folders)
                    {
                        var folderItem = CreateFolderItem(folder);
                        group.Items.Add(folderItem);

                        listBoxFolders.Items.Add(folderItem);
                        index++;
                        if (index == 10)
                        {
                            index = 0;
                            await Task.Delay(1);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Adds one folder without rebuilding. A pinned folder goes to the end of the Pinned block,
        /// and any other folder goes to the top of Last week whatever its date. The row is appended
        /// to Items but shown first, so Items order can differ from display order.
        /// </summary>
        internal void AddRecentItem(StiRecentFolder folder)
        {
            if (folder == null) return;

            if (folder.IsPinned)
            {
                if (this.groupPinned.Folders.Count == 0)
                {
                    // The Pinned header always sits at index 0.
                    listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                }

                this.groupPinned.Folders.Add(folder);

                var tempPinnedItem = CreateFolderItem(folder);
                this.groupPinned.Items.Add(tempPinnedItem);

                // After the Add, the count equals the new row's slot, because the header occupies
                // 0. Example: with two pinned rows at 1 and 2, the count becomes 3 and the row
                // goes to index 3.
                listBoxFolders.Items.Insert(this.groupPinned.Folders.Count, tempPinnedItem);
                return;
            }

            if (this.groupLastWeek.Folders.Count == 0)
            {
                // The Last week header follows the pinned rows plus their header; with two pinned
                // folders it goes to index 3, and with none it goes to index 0.
                listBoxFolders.Items.Insert(this.groupPinned.Folders.Count > 0 ? this.groupPinned.Folders.Count + 1 : 0, this.groupLastWeek.GroupItem);
            }

            this.groupLastWeek.Folders.Add(folder);

            var tempItem = CreateFolderItem(folder);
            this.groupLastWeek.Items.Add(tempItem);

            // First slot under the Last week header: pinned rows, plus one for the Pinned header
            // if present, plus one for the Last week header. With two pinned folders this gives
            // 2+1+1=4.
            var index = this.groupPinned.Folders.Count;
            if (index > 0) index++;
            index++;

            listBoxFolders.Items.Insert(index, tempItem);
        }

        /// <summary>
        /// Builds a row for a folder. Text is the last path segment with backslashes stripped, so a
        /// drive root such as C:\ shows as C:. Path shows separators as " » ", so C:\Reports\Sales
        /// becomes "C: » Reports » Sales". The row's own pin control toggles the folder through
        /// PinChanged.
        /// </summary>
        private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
        {
            var di = new DirectoryInfo(folder.Path);

            var item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = folder,
                Text = di.Name.Replace(@"\", @""),
                Path = folder.Path.Replace(@"\", @" » "),
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Medium)),
                DateModified = folder.DateModified.ToShortDateString() + @" " + folder.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = PlacementMode.MousePoint,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = folder.Path,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    }
                }
            };
            item.PinChanged += ItemFolders_PinChanged;
            
            // A pinned row always shows the pinned icon and shows the unpin icon when selected; an
            // unpinned row shows no pin icon until selected. UpdateFolderFileItemPinState applies
            // the same rule.
            if (folder.IsPinned)
            {
                item.PinImageNormal   = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
            }

            return item;
        }

        /// <summary>
        /// Flips the pin state, stamps DateModified with the current time and saves, then moves the
        /// existing row between groups instead of recreating it. Pinning moves the row to the end
        /// of the Pinned block; unpinning moves it to the top of Last week, since the row has just
        /// been modified. If the folder isn't in the expected group, only the stored state changes.
        /// </summary>
        private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder)) return;

            var folder = (StiRecentFolder)item.Tag;
            folder.IsPinned = !folder.IsPinned;
            folder.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (folder.IsPinned)
            {
                if (this.groupLastWeek.Folders.Contains(folder))
                {
                    this.groupLastWeek.Folders.Remove(folder);
                    var tempItem = this.groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupLastWeek.Items.Remove(tempItem);
                    listBoxFolders.Items.Remove(tempItem);
                    // A group whose last row leaves also loses its header, so no empty headers
                    // remain.
                    if (this.groupLastWeek.Items.Count == 0) listBoxFolders.Items.Remove(this.groupLastWeek.GroupItem);

                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(tempItem);
                    if (!listBoxFolders.Items.Contains(this.groupPinned.GroupItem)) listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                    // After the Add, Items.Count is the index just past the last pinned row,
                    // because the header is at 0.
                    listBoxFolders.Items.Insert(this.groupPinned.Items.Count, tempItem);
                    UpdateFolderFileItemPinState(folder, tempItem);
                    return;
                }
                else if (this.groupOlder.Folders.Contains(folder))
                {
                    this.groupOlder.Folders.Remove(folder);
                    var tempItem = this.groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupOlder.Items.Remove(tempItem);
                    listBoxFolders.Items.Remove(tempItem);
                    if (this.groupOlder.Items.Count == 0) listBoxFolders.Items.Remove(this.groupOlder.GroupItem);

                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(tempItem);
                    if (!listBoxFolders.Items.Contains(this.groupPinned.GroupItem)) listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                    listBoxFolders.Items.Insert(this.groupPinned.Items.Count, tempItem);
                    UpdateFolderFileItemPinState(folder, tempItem);
                    return;
                }
            }
            else
            {
                if (this.groupPinned.Folders.Contains(folder))
                {
                    this.groupPinned.Folders.Remove(folder);
                    var tempItem = this.groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupPinned.Items.Remove(tempItem);
                    listBoxFolders.Items.Remove(tempItem);
                    if (this.groupPinned.Items.Count == 0) listBoxFolders.Items.Remove(this.groupPinned.GroupItem);

                    this.groupLastWeek.Folders.Add(folder);
                    this.groupLastWeek.Items.Add(tempItem);

                    // Locates the Last week header after the removal. Example: unpinning one of
                    // three pinned folders leaves the header at 0 and rows at 1–2, so the index is
                    // 3.
                    var index = this.groupPinned.Items.Count;
                    if (index > 0) index++;
                    // An existing Last week header already sits at this index, so it is inserted
                    // only when absent; the row then goes directly beneath it.
                    if (!listBoxFolders.Items.Contains(this.groupLastWeek.GroupItem)) listBoxFolders.Items.Insert(index, this.groupLastWeek.GroupItem);

                    listBoxFolders.Items.Insert(index + 1, tempItem);
                    UpdateFolderFileItemPinState(folder, tempItem);
                }
            }
        }

        /// <summary>
        /// Refreshes a reused row's pin images after it moves, following the same rule as
        /// CreateFolderItem.
        /// </summary>
        private void UpdateFolderFileItemPinState(StiRecentFolder folder, Ribbon22RecentDocumentListBoxItem item)
        {
            if (folder.IsPinned)
            {
                item.PinImageNormal   = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
            }
        }

        /// <summary>
        /// Finds the one group that holds the folder, drops its record and row, and removes the
        /// group header if the group is now empty. It then removes the folder from
        /// StiRecent.Current and saves.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder)) return;


            var folder = (StiRecentFolder)item.Tag;

            foreach (var group in new[] { this.groupPinned, this.groupLastWeek, this.groupOlder })
            {
                if (group.Folders.Contains(folder))
                {
                    group.Folders.Remove(folder);
                    var tempItem = group.Items.FirstOrDefault(x => x.Tag == folder);
                    group.Items.Remove(tempItem);
                    listBoxFolders.Items.Remove(tempItem);
                    // The Contains check avoids removing a header that isn't currently in the list
                    // box.
                    if (group.Folders.Count == 0 && listBoxFolders.Items.Contains(group.GroupItem)) listBoxFolders.Items.Remove(group.GroupItem);
                    break;
                }
            }

            StiRecent.Current.RemoveFolder(folder);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Removes the unpinned folders of Last week and Older from StiRecent.Current only. The
        /// group lists and the list box are left unchanged here, and InvokeRecentFoldersChanged is
        /// the only signal raised.
        /// </summary>
        private void ClearUnpinnedFolders()
        {
            var state = false;
            foreach (var group in new[] { this.groupLastWeek, this.groupOlder })
            {
                foreach (var folder in group.Folders)
                {
                    if (!folder.IsPinned)
                    {
                        state = true;
                        StiRecent.Current.RemoveFolder(folder);
                    }
                }
            }
            
            // Saving and the change notification happen only when at least one folder was removed.
            if (state) 
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFoldersChanged();
            }
        }

        /// <summary>
        /// Cloud folders are handed to the owner control directly. Local paths are checked for
        /// existence first, and navigation is awaited only if the path exists.
        /// </summary>
        private async Task GotoFolderInThisPCAsync(StiRecentFolder folder)
        {
            if (folder.IsCloud)
            {
                rootControl.GotoCloudFolder(folder);
                return;
            }

            if (!Directory.Exists(folder.Path))
            {
                // Shown over the designer's window; the entry stays in the list and no navigation
                // happens.
                StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), "We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.", MessageBoxImage.Error);
                return;
            }

            await rootControl.GotoFolderInThisPCAsync(folder.Path);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// An async void event handler. The flag is cleared before the await, so a second Loaded
        /// event during the fill doesn't start another fill.
        /// </summary>
        private async void this_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;
                await FillFoldersAsync();
            }
        }

        /// <summary>
        /// Raised by a row's own pin control; the sender is the row, and its Tag identifies the
        /// folder.
        /// </summary>
        private void ItemFolders_PinChanged(object sender, EventArgs e)
        {
            RevertFolderPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Opens the selected folder only if the mouse is released inside that row's bounds,
        /// measured in the row's own coordinates from 0,0. Header rows are skipped because their
        /// Tag isn't a folder.
        /// </summary>
        private async void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var itemFile = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (itemFile != null && itemFile.Tag is StiRecentFolder)
            {
                var rect = new Rect(0, 0, itemFile.ActualWidth, itemFile.ActualHeight);
                if (rect.Contains(e.GetPosition(itemFile)))
                {
                    var mruFile = (StiRecentFolder)itemFile.Tag;
                    await GotoFolderInThisPCAsync(mruFile);
                }
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// When nothing or a header row is selected, both pin entries are hidden and the other
        /// commands are disabled. Otherwise every command is enabled.
        /// </summary>
        private void ContextMenuFolders_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFolder))
            {
                this.menuItemFoldersOpen.IsEnabled = false;
                this.menuItemFoldersCopyPathToClipboard.IsEnabled = false;
                this.menuItemFoldersPinToList.Visibility = Visibility.Collapsed;
                this.menuItemFoldersUnpinFromList.Visibility = Visibility.Collapsed;
                this.menuItemFoldersRemoveFromList.IsEnabled = false;
                this.menuItemFoldersClearUnpinnedItems.IsEnabled = false;
                return;
            }

            var folder = (StiRecentFolder)item.Tag;
            
            this.menuItemFoldersOpen.IsEnabled = true;
            this.menuItemFoldersCopyPathToClipboard.IsEnabled = true;
            // Pin and Unpin take their visibility from opposite values of IsPinned.
            this.menuItemFoldersPinToList.Visibility = Extensions.ToVisibility(!folder.IsPinned);
            this.menuItemFoldersUnpinFromList.Visibility = Extensions.ToVisibility(folder.IsPinned);
            this.menuItemFoldersPinToList.IsEnabled = true;
            this.menuItemFoldersUnpinFromList.IsEnabled = true;
            this.menuItemFoldersRemoveFromList.IsEnabled = true;
            this.menuItemFoldersClearUnpinnedItems.IsEnabled = true;
        }

        private async void MenuItemFoldersOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled before the async navigation starts.
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFolder)
            {
                await GotoFolderInThisPCAsync((StiRecentFolder)item.Tag);
                return;
            }
        }

        private void MenuItemFoldersCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFolder)
            {
                // Clipboard access can throw, for example when another process holds the
                // clipboard. Any error is swallowed, so a failed copy does nothing visible.
                try
                {
                    Clipboard.SetText(((StiRecentFolder)item.Tag).Path);
                }
                catch { }
            }
        }

        /// <summary>
        /// Also handles Unpin, since RevertFolderPinStateDocument just flips whatever state the
        /// folder has.
        /// </summary>
        private void MenuItemFoldersPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RevertFolderPinStateDocument(this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Acts on the current selection; RemoveFromList ignores a null selection and header rows.
        /// </summary>
        private void MenuItemFoldersRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RemoveFromList(this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// The visible list isn't edited here; see ClearUnpinnedFolders.
        /// </summary>
        private void MenuItemFoldersClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ClearUnpinnedFolders();
        }
        #endregion
    }
}
