/*
 * Shows the recent-folders list of a ribbon Open page under Pinned, Last Week and Older headers,
 * and keeps it in step with the shared StiRecent store. FillFoldersAsync rebuilds the whole list
 * from the store on Loaded when NeedToUpdate is set, while AddRecentItem,
 * RevertFolderPinStateDocument and RemoveFromList patch the list box in place. Each group keeps a
 * Folders collection and an Items collection that change together. The list box holds a flat run
 * of each header followed by its rows, so insert positions are worked out from the group counts.
 * Row clicks and context menu commands take the folder from the item's Tag, and the root control
 * does the navigation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiOpenRecentFoldersUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning Open page; folder navigation and user messages go through it.
        /// </summary>
        private StiRibbonOpenUserControl rootControl;

        /// <summary>
        /// Starts true so the first Loaded builds the list; DoScaling sets it again to force a
        /// rebuild on the next Loaded.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        #endregion

        #region Groups
        /// <summary>
        /// Each group holds its header item plus the folders and rows shown under it. The three are
        /// built in the constructor, so they are null while Localize runs there.
        /// </summary>
        private StiRecentFolderGroup groupPinned;
        private StiRecentFolderGroup groupLastWeek;
        private StiRecentFolderGroup groupOlder;
        #endregion

        #region Constructors
        public StiOpenRecentFoldersUserControl(StiRibbonOpenUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;
            // Runs before the groups exist, so only the menu headers are set here; the group
            // headers get their text when created just below.
            Localize();

            groupPinned = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "Pinned") }
            };

            groupLastWeek = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "LastWeek") }
            };

            groupOlder = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "Older") }
            };

            // Loaded fires each time the control enters the visual tree, which is when a pending
            // rebuild runs.
            Loaded += This_Loaded;
        }
        #endregion

        #region Methods
        public void Localize()
        {
            menuItemFoldersOpen.Header = StiLocalization.Get("Buttons", "Open");
            menuItemFoldersCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            menuItemFoldersPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            menuItemFoldersUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            menuItemFoldersRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            menuItemFoldersClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            // The null checks let the constructor call this before the groups are created; later
            // calls also refresh the header texts.
            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
            {
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");
            }
            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
            {
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");
            }
            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
            {
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
            }
        }

        public void DoScaling()
        {
            // Only marks the list as stale; the rows are rebuilt on the next Loaded, not here.
            NeedToUpdate = true;
        }

        /// <summary>
        /// Rebuilds the list from the shared store. The group collections are refilled here, and the
        /// rows are added to the list box under their group headers.
        /// </summary>
        internal async System.Threading.Tasks.Task FillFoldersAsync()
        {
            // Cleared first so a Loaded that arrives during the awaits below does not start a
            // second fill.
            NeedToUpdate = false;
            listBoxFolders.Items.Clear();

            // Both collections of every group are emptied so that no folder or row is left over
            // from the last fill.
            groupPinned.Folders.Clear();
            groupPinned.Items.Clear();

            groupLastWeek.Folders.Clear();
            groupLastWeek.Items.Clear();

            groupOlder.Folders.Clear();
            groupOlder.Items.Clear();

            var folders = StiRecent.Current.RecentFolders;
            int index = 0;
            foreach (var folder in folders)
            {
                // Pinned wins over date; otherwise the seven-day window decides. An unpinned
                // folder modified 3 days ago goes to Last Week, and one modified 10 days ago goes
                // to Older.
                var group = folder.IsPinned ? groupPinned
                    : folder.DateModified >= DateTime.Now.AddDays(-7) ? groupLastWeek : groupOlder;
                group.Folders.Add(folder);
                group.Items.Add(CreateFolderItem(folder));

                index++;
                // After every 10 folders the method yields for a millisecond, which lets the UI
                // thread process other work during a long fill.
                if (index == 10)
                {
                    index = 0;
                    await System.Threading.Tasks.Task.Delay(1);
                }
            }

            // Groups are added in the fixed order Pinned, Last Week, Older, and a group with no
            // rows gets no header.
            foreach (var group in new StiRecentFolderGroup[] { groupPinned, groupLastWeek, groupOlder })
            {
                if (group.Items.Count == 0) continue;
                listBoxFolders.Items.Add(group.GroupItem);
                foreach (var groupItem in group.Items)
                    listBoxFolders.Items.Add(groupItem);
            }
        }

        /// <summary>
        /// Adds one folder to the list without a rebuild. A pinned folder goes to the end of the
        /// pinned block; any other folder goes to the top of Last Week, whatever its date.
        /// </summary>
        internal void AddRecentItem(StiRecentFolder folder)
        {
            if (folder == null) return;

            if (folder.IsPinned)
            {
                #region Pinned
                // The pinned header is always first, so it is inserted at index 0 when the group
                // was empty.
                if (groupPinned.Folders.Count == 0)
                {
                    //add group
                    listBoxFolders.Items.Insert(0, groupPinned.GroupItem);
                }

                groupPinned.Folders.Add(folder);
                var item = CreateFolderItem(folder);
                groupPinned.Items.Add(item);
                // With the header at 0 and the rows at 1..n, index n is the last slot of the
                // block. With two pinned folders already, the count becomes 3 and the new row goes
                // in at 3, after them.
                listBoxFolders.Items.Insert(groupPinned.Folders.Count, item);
                #endregion
            }
            else
            {
                #region LastWeek
                // The Last Week header is put just after the pinned block, if one is shown.
                if (groupLastWeek.Folders.Count == 0)
                {
                    //add group
                    int headerIndex = groupPinned.Folders.Count;
                    // The extra 1 skips the pinned header, which is shown only when pinned rows
                    // exist. With 2 pinned folders the Last Week header goes in at 3; with none it
                    // goes in at 0.
                    if (headerIndex > 0) headerIndex++;
                    listBoxFolders.Items.Insert(headerIndex, groupLastWeek.GroupItem);
                }

                groupLastWeek.Folders.Add(folder);
                var item = CreateFolderItem(folder);
                groupLastWeek.Items.Add(item);
                // Index of the first row under the Last Week header. With 2 pinned folders it is
                // 2+1+1=4; with none it is 0+1=1.
                int stubIndex = groupPinned.Folders.Count;
                if (stubIndex > 0) stubIndex++;
                stubIndex++;
                listBoxFolders.Items.Insert(stubIndex, item);
                #endregion
            }
        }

        /// <summary>
        /// Builds one row for a folder. The folder itself is kept in Tag, and every handler below
        /// relies on that.
        /// </summary>
        private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
        {
            var directoryInfo = new DirectoryInfo(folder.Path);
            // The displayed path uses separators in place of backslashes. For cloud folders,
            // everything up to and including the first "] " is cut off. The same trimming is
            // applied to the tooltip path and the name.
            var path = StiRecentFilesSpecialFolderHelper.GetSimplifiedPath(folder.Path).Replace(@"\", @" » ");
            if (folder.IsCloud)
            {
                int index = path.IndexOf(@"] ");
                if (index != -1)
                    path = path.Substring(index + 2);
            }

            // The tooltip shows the full, unsimplified path, but with the same separators.
            var fullPath = folder.Path.Replace(@"\", @" » ");
            if (folder.IsCloud)
            {
                int index = fullPath.IndexOf(@"] ");
                if (index != -1)
                    fullPath = fullPath.Substring(index + 2);
            }

            var text = directoryInfo.Name.Replace(@"\", @"");
            if (folder.IsCloud)
            {
                int index = text.IndexOf(@"] ");
                if (index != -1)
                    text = text.Substring(index + 2);
            }

            var item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = folder,
                Text = text,
                Path = path,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(Base.StiImageSize.Large)),
                DateModified = folder.DateModified.ToShortDateString() + " " + folder.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = fullPath,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    }
                }
            };

            // The row's pin button toggles the state through the same path as the Pin/Unpin menu
            // command.
            item.PinChanged += ItemFolders_PinChanged;
            // A pinned row shows the pinned image at rest and the unpinned image when selected. An
            // unpinned row shows nothing at rest and the pinned image when selected.
            // UpdateFolderFileItemPinState sets the same pair.
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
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
        /// Flips the pin state of the row's folder, saves the store and moves the existing row
        /// object between groups instead of recreating it. The row's images are then refreshed to
        /// match.
        /// </summary>
        private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || item.Tag is not StiRecentFolder) return;

            var folder = (StiRecentFolder)item.Tag;
            folder.IsPinned = !folder.IsPinned;
            // The folder is stamped with the current time, so when unpinned it falls within the
            // Last Week window and belongs in the group it is moved to below.
            folder.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (folder.IsPinned)
            {
                if (groupLastWeek.Folders.Contains(folder))
                {
                    groupLastWeek.Folders.Remove(folder);
                    var findItem = groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
                    if (findItem != null)
                    {
                        groupLastWeek.Items.Remove(findItem);
                        // The header of a group is removed when its last row leaves, so no empty
                        // header is left in the list.
                        listBoxFolders.Items.Remove(findItem);

                        if (groupLastWeek.Items.Count == 0)
                            listBoxFolders.Items.Remove(groupLastWeek.GroupItem);

                        groupPinned.Folders.Add(folder);
                        groupPinned.Items.Add(findItem);

                        if (!listBoxFolders.Items.Contains(groupPinned.GroupItem))
                            listBoxFolders.Items.Insert(0, groupPinned.GroupItem);

                        // The Items count already includes the moved row, so this index is the
                        // last slot of the pinned block, just as in AddRecentItem.
                        listBoxFolders.Items.Insert(groupPinned.Items.Count, findItem);

                        UpdateFolderFileItemPinState(folder, findItem);
                    }
                }
                else
                {
                    // The Older group is searched only when the folder was not in Last Week.
                    if (groupOlder.Folders.Contains(folder))
                    {
                        groupOlder.Folders.Remove(folder);
                        var findItem = groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
                        if (findItem != null)
                        {
                            groupOlder.Items.Remove(findItem);
                            listBoxFolders.Items.Remove(findItem);

                            if (groupOlder.Items.Count == 0)
                                listBoxFolders.Items.Remove(groupOlder.GroupItem);

                            groupPinned.Folders.Add(folder);
                            groupPinned.Items.Add(findItem);

                            if (!listBoxFolders.Items.Contains(groupPinned.GroupItem))
                                listBoxFolders.Items.Insert(0, groupPinned.GroupItem);
                            listBoxFolders.Items.Insert(groupPinned.Items.Count, findItem);

                            UpdateFolderFileItemPinState(folder, findItem);
                        }
                    }
                }
            }
            else
            {
                // Unpinning always moves the row to the top of Last Week, whatever group it was
                // first filled into.
                if (groupPinned.Folders.Contains(folder))
                {
                    groupPinned.Folders.Remove(folder);

                    var findItem = groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
                    if (findItem != null)
                    {
                        groupPinned.Items.Remove(findItem);
                        listBoxFolders.Items.Remove(findItem);

                        if (groupPinned.Items.Count == 0)
                            listBoxFolders.Items.Remove(groupPinned.GroupItem);

                        groupLastWeek.Folders.Add(folder);
                        groupLastWeek.Items.Add(findItem);

                        // Position of the Last Week header: the remaining pinned rows plus their
                        // header, if any are left. If 0 pinned rows remain, the header goes in at
                        // 0 and the row goes in at 1.
                        int stubCount = groupPinned.Items.Count;
                        if (stubCount > 0)
                            stubCount++;

                        if (!listBoxFolders.Items.Contains(groupLastWeek.GroupItem))
                            listBoxFolders.Items.Insert(stubCount, groupLastWeek.GroupItem);

                        // The row goes right under the header. The header is already at that index
                        // or has just been inserted there.
                        listBoxFolders.Items.Insert(stubCount + 1, findItem);

                        UpdateFolderFileItemPinState(folder, findItem);
                    }
                }
            }
        }

        /// <summary>
        /// Needed because toggled rows are reused, so their images must be reset to match the new
        /// state.
        /// </summary>
        private void UpdateFolderFileItemPinState(StiRecentFolder folder, Ribbon22RecentDocumentListBoxItem item)
        {
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
            }
        }

        /// <summary>
        /// Removes the row's folder from the list and from the store, then saves the store.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || item.Tag is not StiRecentFolder) return;

            var folder = (StiRecentFolder)item.Tag;
            var groups = new StiRecentFolderGroup[] { groupPinned, groupLastWeek, groupOlder };
            foreach (var group in groups)
            {
                if (group.Folders.Contains(folder))
                {
                    group.Folders.Remove(folder);
                    var findItem = group.Items.FirstOrDefault(x => x.Tag == folder);
                    group.Items.Remove(findItem);
                    listBoxFolders.Items.Remove(findItem);

                    if (group.Folders.Count == 0 && listBoxFolders.Items.Contains(group.GroupItem))
                        listBoxFolders.Items.Remove(group.GroupItem);

                    // A folder is in at most one group, so the search stops at the first match.
                    break;
                }
            }

            // The store is updated even when no group held the folder.
            StiRecent.Current.RemoveFolder(folder);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Removes every unpinned folder of Last Week and Older from the store. The list box and
        /// group collections are not edited here; only the store changes and its change
        /// notification is raised.
        /// </summary>
        private void ClearUnpinnedFolders()
        {
            bool isStateChanged = false;
            var groups = new StiRecentFolderGroup[] { groupLastWeek, groupOlder };
            foreach (var group in groups)
            {
                foreach (var folder in group.Folders)
                {
                    if (!folder.IsPinned)
                    {
                        isStateChanged = true;
                        StiRecent.Current.RemoveFolder(folder);
                    }
                }
            }

            // Saving and raising the notification happen only when at least one folder was
            // removed.
            if (isStateChanged)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFoldersChanged();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Cloud folders go to the root control's cloud view. A local folder is first checked with
        /// Directory.Exists; if it is missing, a message is shown in place of navigating.
        /// </summary>
        private async System.Threading.Tasks.Task GotoFolderInThisPCAsync(StiRecentFolder folder)
        {
            if (folder.IsCloud)
            {
                this.rootControl.GotoCloudFolder(folder);
            }
            else
            {
                if (!Directory.Exists(folder.Path))
                {
                    this.rootControl.RibbonMenu.ShowMessage("We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.");
                }
                else
                {
                    await this.rootControl.GotoFolderInThisPCAsync(folder.Path);
                }
            }
        }

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag is reset before the await, so another Loaded during the fill does not start
            // a second one.
            if (NeedToUpdate)
            {
                NeedToUpdate = false;
                await FillFoldersAsync();
            }
        }

        private void ItemFolders_PinChanged(object sender, EventArgs e)
        {
            RevertFolderPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        private async void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || item.Tag is not StiRecentFolder) return;

            // The position is taken relative to the item, so only a release inside the selected
            // row's bounds opens the folder. A release outside the row does nothing.
            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)))
            {
                var folder = (StiRecentFolder)item.Tag;
                await GotoFolderInThisPCAsync(folder);
            }
        }

        private void ContextMenuFolders_Opened(object sender, RoutedEventArgs e)
        {
            var item = listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // Open, Copy Path and Remove are disabled unless a folder row is selected; the other
            // menu items are not changed here.
            if (item == null || item.Tag is not StiRecentFolder)
            {
                menuItemFoldersOpen.IsEnabled = false;
                menuItemFoldersCopyPathToClipboard.IsEnabled = false;
                menuItemFoldersRemoveFromList.IsEnabled = false;
                return;
            }

            var folder = (StiRecentFolder)item.Tag;

            menuItemFoldersOpen.IsEnabled = true;
            menuItemFoldersCopyPathToClipboard.IsEnabled = true;
            menuItemFoldersRemoveFromList.IsEnabled = true;
        }

        private async void MenuItemFoldersOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled so the click does not bubble further up the tree.
            e.Handled = true;

            var item = listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFolder)
            {
                var folder = (StiRecentFolder)item.Tag;
                await GotoFolderInThisPCAsync(folder);
            }
        }

        private void MenuItemFoldersCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFolder)
            {
                // Clipboard.SetText can throw when the clipboard cannot be opened; the exception
                // is swallowed, so the command then does nothing.
                try
                {
                    var folder = (StiRecentFolder)item.Tag;
                    Clipboard.SetText(folder.Path);
                }
                catch
                {
                }
            }
        }

        private void MenuItemFoldersPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Toggles the pin state of the selected row, the same as clicking its pin button.
            RevertFolderPinStateDocument(listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        private void MenuItemFoldersRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RemoveFromList(listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        private void MenuItemFoldersClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the store is changed here; the rows on screen are not edited directly.
            ClearUnpinnedFolders();
        }
        #endregion
    }
}
