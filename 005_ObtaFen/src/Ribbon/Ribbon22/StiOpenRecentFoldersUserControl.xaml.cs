/*
 * Shows the recent-folders list of a ribbon Open page, read from
 * `StiRecent.Current.RecentFolders`, and handles opening, pinning, removing and clearing those
 * folders. `FillFoldersAsync` sorts every folder into one of three groups: Pinned, modified within
 * the last seven days, or Older. It then rebuilds `listBoxFolders` as a header item followed by
 * that group's folder items, skipping empty groups. Each group keeps its data objects in `Folders`
 * and its list box items in `Items`, and the insert positions used by `AddRecentItem` and
 * `RevertFolderPinStateDocument` depend on that header-then-items layout. Pin and remove actions
 * edit the groups and the list box in place and save the shared recent store, so no full refill is
 * needed. Opening a folder is passed to the root Open control, for either a cloud folder or a
 * local path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Ribbon22;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiOpenRecentFoldersUserControl.xaml
    /// </summary>
    public partial class StiOpenRecentFoldersUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// The Loaded handler rebuilds the list only while this is true, and `FillFoldersAsync`
        /// resets it to false when it starts.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;

        /// <summary>
        /// Owner Open control; it is used to navigate into a chosen folder and to find the window
        /// that owns the message box.
        /// </summary>
        private StiRibbon22OpenUserControl rootControl;

        /// <summary>
        /// Group for pinned folders; its header always sits at list index 0 whenever the group has
        /// folders.
        /// </summary>
        private StiRecentFolderGroup groupPinned;

        /// <summary>
        /// Group for unpinned folders modified within the last seven days; it sits directly after
        /// the pinned block.
        /// </summary>
        private StiRecentFolderGroup groupLastWeek;

        /// <summary>
        /// Group for unpinned folders older than seven days; it is shown last.
        /// </summary>
        private StiRecentFolderGroup groupOlder;
        #endregion

        #region Methods
        public StiOpenRecentFoldersUserControl(StiRibbon22OpenUserControl rootControl)
        {
            // `InitializeComponent` must run before `Localize`, because `Localize` writes to the
            // menu items created from XAML.
            InitializeComponent();
            this.rootControl = rootControl;
            // At this point the group fields are still null, so `Localize` only sets the menu
            // headers; its null checks let it run this early.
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

            // The list is filled on first load rather than in the constructor, and the
            // `NeedToUpdate` flag guards the fill.
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }

        public void Localize()
        {
            menuItemFoldersOpen.Header = StiLocalization.Get("Buttons", "Open");
            menuItemFoldersCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            menuItemFoldersPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            menuItemFoldersUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            menuItemFoldersRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            menuItemFoldersClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            // On a later call, for example after a language change, this relabels the group
            // headers that the constructor created.
            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");
            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");
            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
        }

        internal async Task FillFoldersAsync()
        {
            this.NeedToUpdate = false;
            // Both the list box and each group's `Folders` and `Items` lists are emptied, so
            // repeated calls never duplicate entries.
            this.listBoxFolders.Items.Clear();

            this.groupPinned.Folders.Clear();
            this.groupPinned.Items.Clear();

            this.groupLastWeek.Folders.Clear();
            this.groupLastWeek.Items.Clear();

            this.groupOlder.Folders.Clear();
            this.groupOlder.Items.Clear();

            // Takes a snapshot of the shared collection so later edits to the store cannot disturb
            // this loop.
            var folders = StiRecent.Current.RecentFolders.ToArray();
            // The cutoff is seven days before the current moment, time of day included. For
            // example, at 10:00 a folder modified seven days and one hour earlier lands in Older.
            var dateFirstDayOfLastWeek = DateTime.Now.AddDays(-7);

            foreach (var folder in folders)
            {
                // Pinned wins over age, so a pinned folder of any date goes only to the pinned
                // group.
                if (folder.IsPinned)
                {
                    this.groupPinned.Folders.Add(folder);
                }
                else if (folder.DateModified >= dateFirstDayOfLastWeek)
                {
                    this.groupLastWeek.Folders.Add(folder);
                }
                else
                {
                    this.groupOlder.Folders.Add(folder);
                }
            }

            // Each group is sorted newest first, so the top of each section is the most recently
            // modified folder.
            this.groupPinned.Folders = this.groupPinned.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupLastWeek.Folders = this.groupLastWeek.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupOlder.Folders = this.groupOlder.Folders.OrderByDescending(x => x.DateModified).ToList();

            int localIndex = 0;
            // This order defines the on-screen order Pinned, LastWeek, Older, which the index
            // arithmetic elsewhere assumes.
            var groups = new StiRecentFolderGroup[] { this.groupPinned, this.groupLastWeek, this.groupOlder };

            foreach (var group in groups)
            {
                // Empty groups get no header, so a group's header is in the list exactly when its
                // `Folders` list is non-empty.
                if (group.Folders.Count > 0)
                {
                    this.listBoxFolders.Items.Add(group.GroupItem);

                    foreach (var folder in group.Folders)
                    {
                        var folderItem = CreateFolderItem(folder);
                        group.Items.Add(folderItem);
                        this.listBoxFolders.Items.Add(folderItem);

                        localIndex++;
                        // After every 10 items the method awaits a 1 ms delay. This yields to the
                        // WPF dispatcher so a long list renders progressively without freezing the
                        // UI, and the continuation resumes on the UI thread.
                        if (localIndex == 10)
                        {
                            localIndex = 0;
                            await Task.Delay(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a single folder without a full refill: pinned folders go to the end of the pinned
        /// block, and other folders go to the top of the LastWeek block.
        /// </summary>
        internal void AddRecentItem(StiRecentFolder folder)
        {
            if (folder == null)
                return;

            if (folder.IsPinned)
            {
                // The header is inserted only when the group is empty, which keeps to the rule
                // that a non-empty group has exactly one header.
                if (this.groupPinned.Folders.Count == 0)
                {
                    this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                }

                this.groupPinned.Folders.Add(folder);

                var folderItem = CreateFolderItem(folder);
                this.groupPinned.Items.Add(folderItem);

                // After the add, with n pinned folders, the header is at 0 and the older items are
                // at 1..n-1, so index n puts the new item last in the pinned block.
                this.listBoxFolders.Items.Insert(this.groupPinned.Folders.Count, folderItem);
            }
            else
            {
                if (this.groupLastWeek.Folders.Count == 0)
                {
                    // This is the index just past the pinned block, or 0 when no pinned block
                    // exists. For example, 2 pinned folders occupy 0..2, so the LastWeek header
                    // goes to 3.
                    var groupPosition = this.groupPinned.Folders.Count > 0 ? this.groupPinned.Folders.Count + 1 : 0;
                    this.listBoxFolders.Items.Insert(groupPosition, this.groupLastWeek.GroupItem);
                }

                this.groupLastWeek.Folders.Add(folder);

                var folderItem = CreateFolderItem(folder);
                this.groupLastWeek.Items.Add(folderItem);

                // The position is the pinned count, plus 1 for the pinned header when present,
                // plus 1 for the LastWeek header. With 2 pinned folders that gives 4, directly
                // under the LastWeek header.
                var position = this.groupPinned.Folders.Count;
                if (position > 0) position++;
                position++;

                this.listBoxFolders.Items.Insert(position, folderItem);
            }
        }

        private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
        {
            // `DirectoryInfo.Name` supplies the last path segment for the title. For a drive root
            // such as `C:\` that segment is `C:\`, and the backslash is stripped below.
            var infoPath = new DirectoryInfo(folder.Path);

            // The item's `Tag` holds the `StiRecentFolder`, and every handler and the
            // `FirstOrDefault(x => x.Tag == folder)` lookups recover the folder from it.
            var folderItem = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = folder,
                Text = infoPath.Name.Replace("\\", ""),
                Path = folder.Path.Replace("\\", " » "),
                DateModified = $"{folder.DateModified.ToShortDateString()} {folder.DateModified.ToShortTimeString()}",
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Folder())
            };

            folderItem.ToolTip = new StiToolTip
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                Content = new TextBlock
                {
                    FontSize = 11,
                    Text = folder.Path,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                }
            };

            var item = folderItem as Ribbon22RecentDocumentListBoxItem;
            // The item's own pin button raises `PinChanged`, which goes to the same toggle that
            // the context menu uses.
            item.PinChanged += new EventHandler(ItemFolders_PinChanged);

            // A pinned item always shows the pin icon and offers the unpin icon on selection. An
            // unpinned item shows nothing until selected, then offers the pin icon.
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());

            }

            return folderItem;
        }

        /// <summary>
        /// Toggles a folder's pin state, saves the store, and moves its existing list item between
        /// groups instead of recreating it.
        /// </summary>
        private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var folder = item.Tag as StiRecentFolder;
            // The flag is flipped and the date is set to now before the branches run, so the
            // branches test the new state. The fresh date is also why an unpinned folder belongs
            // in LastWeek.
            folder.IsPinned = !folder.IsPinned;
            folder.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (folder.IsPinned)
            {
                // A newly pinned folder can come from LastWeek or Older. If it is in neither
                // group, the state is still saved but the list is left as it is.
                if (this.groupLastWeek.Folders.Contains(folder))
                {
                    this.groupLastWeek.Folders.Remove(folder);

                    var itemGrid = this.groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupLastWeek.Items.Remove(itemGrid);
                    this.listBoxFolders.Items.Remove(itemGrid);

                    // The emptied group's header is removed so the one-header-per-non-empty-group
                    // rule still holds.
                    if (this.groupLastWeek.Items.Count == 0)
                    {
                        this.listBoxFolders.Items.Remove(this.groupLastWeek.GroupItem);
                    }

                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(itemGrid);

                    // The pinned header is added at index 0 only when this is the first pinned
                    // folder.
                    if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                    {
                        this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                    }

                    // After the add, the index equals the pinned item count, which with the header
                    // at 0 places the item last in the pinned block.
                    this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, itemGrid);

                    UpdateFolderFileItemPinState(folder, itemGrid);
                    return;
                }
                else if (this.groupOlder.Folders.Contains(folder))
                {
                    this.groupOlder.Folders.Remove(folder);

                    var itemGrid = this.groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupOlder.Items.Remove(itemGrid);
                    this.listBoxFolders.Items.Remove(itemGrid);

                    if (this.groupOlder.Items.Count == 0)
                    {
                        this.listBoxFolders.Items.Remove(this.groupOlder.GroupItem);
                    }

                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(itemGrid);

                    if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                    {
                        this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);
                    }

                    this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, itemGrid);

                    UpdateFolderFileItemPinState(folder, itemGrid);
                    return;
                }
            }
            else if (this.groupPinned.Folders.Contains(folder))
            {
                this.groupPinned.Folders.Remove(folder);

                var itemGrid = this.groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
                this.groupPinned.Items.Remove(itemGrid);
                this.listBoxFolders.Items.Remove(itemGrid);

                if (this.groupPinned.Items.Count == 0)
                {
                    this.listBoxFolders.Items.Remove(this.groupPinned.GroupItem);
                }

                this.groupLastWeek.Folders.Add(folder);
                this.groupLastWeek.Items.Add(itemGrid);

                // Finds the LastWeek header's index, which is the remaining pinned items plus
                // their header. For example, 1 pinned item left gives header index 2 and item
                // index 3.
                var position = this.groupPinned.Items.Count;
                if (position > 0) position++;

                if (!this.listBoxFolders.Items.Contains(this.groupLastWeek.GroupItem))
                {
                    this.listBoxFolders.Items.Insert(position, this.groupLastWeek.GroupItem);
                }

                // The unpinned item goes directly under the LastWeek header, which matches its
                // fresh modification date being the newest.
                this.listBoxFolders.Items.Insert(position + 1, itemGrid);

                UpdateFolderFileItemPinState(folder, itemGrid);
            }
        }

        /// <summary>
        /// Sets the pin icons for the folder's current state, using the same images as
        /// `CreateFolderItem`, because a moved item keeps its old icons otherwise.
        /// </summary>
        private void UpdateFolderFileItemPinState(StiRecentFolder folder, Ribbon22RecentDocumentListBoxItem item)
        {
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
            }
        }

        /// <summary>
        /// Removes a folder from whichever group holds it, together with its list item and, if the
        /// group becomes empty, the group header.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var folder = item.Tag as StiRecentFolder;

            var groups = new[] { this.groupPinned, this.groupLastWeek, this.groupOlder };
            foreach (var group in groups)
            {
                if (group.Folders.Contains(folder))
                {
                    group.Folders.Remove(folder);
                    var itemGrid = group.Items.FirstOrDefault(x => x.Tag == folder);
                    group.Items.Remove(itemGrid);
                    this.listBoxFolders.Items.Remove(itemGrid);

                    if (group.Folders.Count == 0)
                    {
                        if (this.listBoxFolders.Items.Contains(group.GroupItem))
                        {
                            this.listBoxFolders.Items.Remove(group.GroupItem);
                        }
                    }

                    // A folder is in at most one group, so the search stops at the first match.
                    break;
                }
            }

            // The folder is removed from the shared store and saved even if it was not found in
            // any group.
            StiRecent.Current.RemoveFolder(folder);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Removes unpinned folders of both unpinned groups from the shared store. It does not
        /// touch the list box here, and relies on the change notification raised below.
        /// </summary>
        private void ClearUnpinnedFolders()
        {
            bool isChanged = false;
            var groups = new[] { this.groupLastWeek, this.groupOlder };
            foreach (var group in groups)
            {
                foreach (var folder in group.Folders)
                {
                    if (!folder.IsPinned)
                    {
                        isChanged = true;
                        // The loop walks the group's own list while removing from the store's
                        // collection, which is a different list, so the iteration is not
                        // disturbed.
                        StiRecent.Current.RecentFolders.Remove(folder);
                    }
                }
            }

            // Save and notification happen once, and only if at least one folder was removed.
            if (isChanged)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFoldersChanged();
            }
        }

        /// <summary>
        /// Cloud folders are handed to the root control's cloud navigation. Local folders are first
        /// checked on disk, and a stop message is shown instead of navigating when the path is
        /// gone.
        /// </summary>
        private async Task GotoFolderInThisPCAsync(StiRecentFolder folder)
        {
            if (folder.IsCloud)
            {
                this.rootControl.GotoCloudFolder(folder);
            }
            else
            {
                if (!Directory.Exists(folder.Path))
                {
                    CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), "We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.", System.Windows.MessageBoxImage.Stop);
                    return;
                }

                await this.rootControl.GotoFolderInThisPCAsync(folder.Path);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The handler runs on every load of the control, but the flag limits the rebuild to the
        /// first load or to a later request.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (NeedToUpdate)
            {
                this.NeedToUpdate = false;
                await FillFoldersAsync();
            }
        }

        private void ItemFolders_PinChanged(object sender, EventArgs e)
        {
            RevertFolderPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// The folder opens only if the button is released while the pointer is still inside the
        /// selected item's bounds, so dragging off the item cancels the open.
        /// </summary>
        private async void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // Group header items carry no `StiRecentFolder` tag, so clicking a header does
            // nothing.
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var itemRect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (itemRect.Contains(e.GetPosition(item)))
            {
                var folder = item.Tag as StiRecentFolder;
                await GotoFolderInThisPCAsync(folder);
            }
        }

        /// <summary>
        /// When the selection is missing or is a header, every command is disabled and both pin
        /// entries are hidden.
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
            }
            else
            {
                var folder = item.Tag as StiRecentFolder;
                
                this.menuItemFoldersOpen.IsEnabled = true;
                this.menuItemFoldersCopyPathToClipboard.IsEnabled = true;
                // Only one of Pin and Unpin is visible at a time, chosen by the folder's current
                // pin state.
                this.menuItemFoldersPinToList.Visibility = (!folder.IsPinned).ToVisibility();
                this.menuItemFoldersUnpinFromList.Visibility = folder.IsPinned.ToVisibility();
                this.menuItemFoldersPinToList.IsEnabled = true;
                this.menuItemFoldersUnpinFromList.IsEnabled = true;
                this.menuItemFoldersRemoveFromList.IsEnabled = true;
                this.menuItemFoldersClearUnpinnedItems.IsEnabled = true;
            }
        }

        /// <summary>
        /// `Handled` is set so the click does not bubble further.
        /// </summary>
        private async void MenuItemFoldersOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item != null && item.Tag is StiRecentFolder)
            {
                await GotoFolderInThisPCAsync(item.Tag as StiRecentFolder);
            }
        }

        private void MenuItemFoldersCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item != null && item.Tag is StiRecentFolder)
            {
                // `Clipboard.SetText` can throw when another process holds the clipboard. The
                // empty catch means the copy then fails silently, without an error shown.
                try
                {
                    Clipboard.SetText((item.Tag as StiRecentFolder).Path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// One handler serves both Pin and Unpin, because the toggle reads the folder's current
        /// state.
        /// </summary>
        private void MenuItemFoldersPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RevertFolderPinStateDocument(this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        private void MenuItemFoldersRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RemoveFromList(this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Clears the unpinned folders from the store only, and does not depend on the current
        /// selection.
        /// </summary>
        private void MenuItemFoldersClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ClearUnpinnedFolders();
        }
        #endregion
    }
}
