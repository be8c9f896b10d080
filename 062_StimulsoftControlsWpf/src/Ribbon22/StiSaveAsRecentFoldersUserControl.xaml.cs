/*
 * Shows the user's recent folders in a ribbon "Save As" page, grouped under Pinned, Last week and
 * Older headers in one list box, and lets the user open, pin, unpin, copy or remove them. Each
 * group object keeps a folder list and a matching row list, and the list box holds each non-empty
 * group's header followed by its rows. FillFoldersAsync rebuilds everything from StiRecent.Current
 * when the control loads or the store reports a change. The pin, remove and add paths edit the
 * rows in place, using index arithmetic that depends on that header-then-rows layout. Changes to
 * pin state or membership are written back to the store and saved immediately.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Логика взаимодействия для StiSaveAsRecentFoldersUserControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSaveAsRecentFoldersUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owner page, used to navigate to a chosen folder or show a message.
        /// </summary>
        private StiRibbonSaveAsUserControl rootControl;
        /// <summary>
        /// Each group pairs Folders with Items in the same order; a group's GroupItem header is in
        /// the list box only while the group has rows.
        /// </summary>
        private StiRecentFolderGroup groupPinned;
        private StiRecentFolderGroup groupLastWeek;
        private StiRecentFolderGroup groupOlder;
        /// <summary>
        /// Set when the list must be rebuilt on the next Loaded; starts true so the first load
        /// fills it.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        /// <summary>
        /// Incremented by each fill, so a fill suspended at its delay can see that a newer fill has
        /// started and stop.
        /// </summary>
        private int fillVersion;
        #endregion

        public StiSaveAsRecentFoldersUserControl(StiRibbonSaveAsUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            // Runs before the groups exist, which is why Localize null-checks them.
            this.Localize();

            // Subscribes to the shared store's change event so the list follows edits made
            // elsewhere.
            StiRecent.Current.RecentFoldersChanged += Current_RecentFoldersChanged;

            this.groupPinned = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Pinned"),
                }
            };

            this.groupLastWeek = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "LastWeek"),
                }
            };

            this.groupOlder = new StiRecentFolderGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Older"),
                }
            };
            // Filling waits for Loaded rather than running in the constructor; the handler also
            // skips it unless NeedToUpdate is set.
            Loaded += this_Loaded;
        }

        /// <summary>
        /// Can be called again after a language change; the group headers are updated only once
        /// they exist.
        /// </summary>
        public void Localize()
        {
            this.menuItemFoldersOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemFoldersCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            this.menuItemFoldersPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            this.menuItemFoldersUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            this.menuItemFoldersRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            this.menuItemFoldersClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");

            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");

            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
        }

        /// <summary>
        /// Only marks the list stale, so the rows are rebuilt at the next Loaded.
        /// </summary>
        public void DoScaling()
        {
            this.NeedToUpdate = true;
        }

        /// <summary>
        /// Rebuilds all groups and rows from the store, classifying each folder as pinned, modified
        /// within the last 7 days, or older.
        /// </summary>
        internal async Task FillFoldersAsync()
        {
            // Cleared up front so a Loaded that arrives while this fill is still running does not
            // start another.
            this.NeedToUpdate = false;
            // Captures this fill's number. If a later call bumps fillVersion, this one returns at
            // its next checkpoint, and the later call has already cleared the lists.
            var version = ++this.fillVersion;
            this.listBoxFolders.Items.Clear();
            this.groupPinned.Folders.Clear();
            this.groupPinned.Items.Clear();
            this.groupLastWeek.Folders.Clear();
            this.groupLastWeek.Items.Clear();
            this.groupOlder.Folders.Clear();
            this.groupOlder.Items.Clear();

            // The rows are built in batches of 10 with a short delay between them. The await
            // resumes on the dispatcher, so the UI can repaint and handle input while long lists
            // load. Each group's rows are then listed under its header.
            int k = 0;
            foreach (StiRecentFolder folder in StiRecent.Current.RecentFolders)
            {
                // Pinned takes precedence over age; for example, a folder pinned 30 days ago still
                // goes under Pinned.
                StiRecentFolderGroup group = folder.IsPinned ? this.groupPinned
                    : folder.DateModified >= DateTime.Now.AddDays(-7) ? this.groupLastWeek : this.groupOlder;
                group.Folders.Add(folder);
                group.Items.Add(this.CreateFolderItem(folder));

                k++;
                if (k == 10)
                {
                    k = 0;
                    // The version is checked only here, so a superseded fill still adds the
                    // current batch of up to 9 rows to its group lists before returning.
                    await Task.Delay(1);
                    if (version != this.fillVersion) return;
                }
            }

            // Rows are attached only after all folders are read, in fixed Pinned, Last week, Older
            // order, and a group with no rows gets no header.
            foreach (StiRecentFolderGroup group in new[] { this.groupPinned, this.groupLastWeek, this.groupOlder })
            {
                if (group.Items.Count == 0) continue;
                this.listBoxFolders.Items.Add(group.GroupItem);
                foreach (Ribbon22RecentDocumentListBoxItem item in group.Items)
                    this.listBoxFolders.Items.Add(item);
            }
        }

        /// <summary>
        /// Inserts one folder without a full rebuild. A pinned folder goes to the end of the Pinned
        /// block; any other goes to the top of the Last week block, whatever its date.
        /// </summary>
        internal void AddRecentItem(StiRecentFolder folder)
        {
            if (folder == null) return;
            if (folder.IsPinned)
            {
                if (this.groupPinned.Folders.Count == 0)
                    this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                this.groupPinned.Folders.Add(folder);
                Ribbon22RecentDocumentListBoxItem item = this.CreateFolderItem(folder);
                this.groupPinned.Items.Add(item);
                // Folders.Count already includes the new folder, and the header sits at 0; with 2
                // pinned before, the new one is third and lands at index 3.
                this.listBoxFolders.Items.Insert(this.groupPinned.Folders.Count, item);
            }
            else
            {
                if (this.groupLastWeek.Folders.Count == 0)
                    this.listBoxFolders.Items.Insert(this.groupPinned.Folders.Count > 0 ? this.groupPinned.Folders.Count + 1 : 0, this.groupLastWeek.GroupItem);

                this.groupLastWeek.Folders.Add(folder);
                Ribbon22RecentDocumentListBoxItem item = this.CreateFolderItem(folder);
                this.groupLastWeek.Items.Add(item);

                // Index of the first row under the Last week header; for example, with 2 pinned
                // rows the header is at 3 and the item goes to 4.
                int ind = this.groupPinned.Folders.Count;
                if (ind > 0)
                    ind = ind + 1;

                ind = ind + 1;
                this.listBoxFolders.Items.Insert(ind, item);
            }
        }

        /// <summary>
        /// Builds one row. Backslashes are removed from the name and shown as " » " in paths; for
        /// example, C:\Reports\Sales displays as C: » Reports » Sales. The full path appears in the
        /// tooltip.
        /// </summary>
        private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
        {
            string shortestName = folder.Name.Replace("\\", "");
            string shortPath = StiRecentFilesSpecialFolderHelper.GetSimplifiedPath(folder.Path).Replace("\\", " » ");
            string fullPath = folder.Path.Replace("\\", " » ");

            // For cloud folders, everything up to and including the first "] " is dropped from the
            // name and both paths.
            if (folder.IsCloud)
            {
                int ind = shortestName.IndexOf("] ");
                if (ind != -1) shortestName = shortestName.Substring(ind + 2);

                ind = shortPath.IndexOf("] ");
                if (ind != -1) shortPath = shortPath.Substring(ind + 2);

                ind = fullPath.IndexOf("] ");
                if (ind != -1) fullPath = fullPath.Substring(ind + 2);
            }

            Ribbon22RecentDocumentListBoxItem item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = folder,
                Text = shortestName,
                Path = shortPath,
                Icon = StiControlsWpfImages.Ribbon22.Folder().ToImage(),
                DateModified = folder.DateModified.ToShortDateString() + " " + folder.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Content = new TextBlock()
                    {
                        FontSize = 11,
                        Text = fullPath,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new System.Windows.Thickness(2)
                    }
                }
            };
            // Clicking the row's pin toggles the folder through RevertFolderPinStateDocument.
            item.PinChanged += ItemFolders_PinChanged;

            // The same image rules as UpdateFolderFileItemPinState: a pinned row shows the pin
            // always and offers unpin on selection, while an unpinned row shows nothing until
            // selected.
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiControlsWpfImages.Ribbon22.Pinned().ToImage();
                item.PinImageSelected = StiControlsWpfImages.Ribbon22.Unpinned().ToImage();
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiControlsWpfImages.Ribbon22.Pinned().ToImage();
            }
            return item;
        }

        /// <summary>
        /// Toggles a folder's pin state, stamps it with the current time and saves, then moves its
        /// row between groups without a rebuild.
        /// </summary>
        private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder)) return;

            var folder = (StiRecentFolder)item.Tag;

            folder.IsPinned = !folder.IsPinned;
            // Because the date becomes now, an unpinned folder belongs in Last week, which is
            // where the unpin branch puts it.
            folder.DateModified = DateTime.Now;

            StiRecent.Current.Save();

            if (folder.IsPinned)
            {
                // Pinning: the row is taken from Last week or Older, its header is dropped if the
                // group empties, and the row is appended as the last row of the Pinned block.
                if (this.groupLastWeek.Folders.Contains(folder))
                {
                    this.groupLastWeek.Folders.Remove(folder);
                    Ribbon22RecentDocumentListBoxItem item1 = this.groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
                    if (item1 != null)
                    {
                        this.groupLastWeek.Items.Remove(item1);
                        this.listBoxFolders.Items.Remove(item1);

                        if (this.groupLastWeek.Items.Count == 0)
                            this.listBoxFolders.Items.Remove(this.groupLastWeek.GroupItem);

                        this.groupPinned.Folders.Add(folder);
                        this.groupPinned.Items.Add(item1);

                        if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                            this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                        // With the Pinned header at 0, Items.Count is the index just after the
                        // previous last pinned row.
                        this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, item1);
                        this.UpdateFolderFileItemPinState(folder, item1);
                    }
                    return;
                }
                if (this.groupOlder.Folders.Contains(folder))
                {
                    this.groupOlder.Folders.Remove(folder);
                    Ribbon22RecentDocumentListBoxItem item3 = this.groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
                    if (item3 != null)
                    {
                        this.groupOlder.Items.Remove(item3);
                        this.listBoxFolders.Items.Remove(item3);
                        if (this.groupOlder.Items.Count == 0)
                            this.listBoxFolders.Items.Remove(this.groupOlder.GroupItem);

                        this.groupPinned.Folders.Add(folder);
                        this.groupPinned.Items.Add(item3);

                        if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                            this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                        this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, item3);
                        this.UpdateFolderFileItemPinState(folder, item3);
                    }
                }
            }
            else
            {
                // Unpinning: the row moves to the top of Last week. If the folder is found in none
                // of the checked groups, only the stored flag and date change.
                if (this.groupPinned.Folders.Contains(folder))
                {
                    this.groupPinned.Folders.Remove(folder);
                    Ribbon22RecentDocumentListBoxItem item2 = this.groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
                    if (item2 != null)
                    {
                        this.groupPinned.Items.Remove(item2);
                        this.listBoxFolders.Items.Remove(item2);
                        if (this.groupPinned.Items.Count == 0)
                            this.listBoxFolders.Items.Remove(this.groupPinned.GroupItem);

                        this.groupLastWeek.Folders.Add(folder);
                        this.groupLastWeek.Items.Add(item2);

                        // After removal, this is the Last week header's index: the remaining
                        // pinned rows plus their header, or 0 if Pinned is now gone.
                        int ind = this.groupPinned.Items.Count;
                        if (ind > 0)
                            ind = ind + 1;

                        if (!this.listBoxFolders.Items.Contains(this.groupLastWeek.GroupItem))
                            this.listBoxFolders.Items.Insert(ind, this.groupLastWeek.GroupItem);

                        this.listBoxFolders.Items.Insert(ind + 1, item2);
                        this.UpdateFolderFileItemPinState(folder, item2);
                    }
                }
            }
        }

        private void UpdateFolderFileItemPinState(StiRecentFolder folder, Ribbon22RecentDocumentListBoxItem item)
        {
            if (folder.IsPinned)
            {
                item.PinImageNormal = StiControlsWpfImages.Ribbon22.Pinned().ToImage();
                item.PinImageSelected = StiControlsWpfImages.Ribbon22.Unpinned().ToImage();
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiControlsWpfImages.Ribbon22.Pinned().ToImage();
            }
        }

        /// <summary>
        /// Deletes a folder's row and its store entry, dropping the group header if that group
        /// becomes empty. Only the first group found holding the folder is edited.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder)) return;

            var folder = (StiRecentFolder)item.Tag;

            foreach (StiRecentFolderGroup group in new StiRecentFolderGroup[] { this.groupPinned, this.groupLastWeek, this.groupOlder })
            {
                if (group.Folders.Contains(folder))
                {
                    group.Folders.Remove(folder);
                    group.Items.Remove(item);
                    if (group.Items.Count == 0)
                        this.listBoxFolders.Items.Remove(group.GroupItem);
                    break;
                }
            }
            this.listBoxFolders.Items.Remove(item);
            StiRecent.Current.RemoveFolder(folder);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Removes unpinned folders in Last week and Older from the store only; the rows here are
        /// left to be rebuilt through the change notification raised afterwards.
        /// </summary>
        private void ClearUnpinnedFolders()
        {
            bool changed = false;

            foreach (StiRecentFolderGroup group in new[] { this.groupLastWeek, this.groupOlder })
            {
                foreach (StiRecentFolder folder in group.Folders)
                {
                    if (!folder.IsPinned)
                    {
                        changed = true;
                        StiRecent.Current.RemoveFolder(folder);
                    }
                }
            }

            // Nothing is saved or announced when no folder was removed.
            if (changed)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFoldersChanged();
            }
        }

        /// <summary>
        /// Cloud folders are handed to the owner page. Local folders are checked for existence
        /// first, so a missing path shows a message instead of opening.
        /// </summary>
        private void GotoFolderInThisPC(StiRecentFolder folder)
        {
            if (folder.IsCloud)
                this.rootControl.GotoCloudFolder(folder);
            else
            {
                if (!Directory.Exists(folder.Path))
                {
                    this.rootControl.RibbonMenu.ShowMessage("We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.");
                    return;
                }
                this.rootControl.RibbonMenu.SaveToLocalFolder(folder.Path);
            }
        }

        #region Events
        /// <summary>
        /// Fills only when marked stale, so reloading the page without changes keeps the existing
        /// rows.
        /// </summary>
        async void this_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;
                await this.FillFoldersAsync();
            }
        }

        private void ItemFolders_PinChanged(object sender, EventArgs e)
        {
            RevertFolderPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Opens the selected folder only if the mouse is released inside that row's own bounds;
        /// for example, a 300×40 row ignores a release at (310, 10).
        /// </summary>
        private void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var loc = e.GetPosition(item);
            var rect = new System.Windows.Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(loc))
            {
                var folder = (StiRecentFolder)item.Tag;
                GotoFolderInThisPC(folder);
            }
        }

        /// <summary>
        /// When the selection is not a folder row, such as a group header or nothing, Open, Copy
        /// path and Remove are disabled; Pin/Unpin and Clear are left as they are.
        /// </summary>
        private void ContextMenuFolders_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item == null || !(item.Tag is StiRecentFolder))
            {
                this.menuItemFoldersOpen.IsEnabled = false;
                this.menuItemFoldersCopyPathToClipboard.IsEnabled = false;
                this.menuItemFoldersRemoveFromList.IsEnabled = false;
                return;
            }

            var folder = (StiRecentFolder)item.Tag;
            this.menuItemFoldersOpen.IsEnabled = true;
            this.menuItemFoldersCopyPathToClipboard.IsEnabled = true;
            this.menuItemFoldersRemoveFromList.IsEnabled = true;
        }

        private void MenuItemFoldersOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item != null && item.Tag is StiRecentFolder)
            {
                var folder = (StiRecentFolder)item.Tag;
                GotoFolderInThisPC(folder);
            }
        }

        private void MenuItemFoldersCopyPathToClipboard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            if (item != null && item.Tag is StiRecentFolder)
            {
                // Clipboard access can throw; any exception is swallowed, so a failed copy does
                // nothing visible.
                try
                {
                    var folder = (StiRecentFolder)item.Tag;
                    System.Windows.Clipboard.SetText(folder.Path);
                }
                catch { }
            }
        }

        private void MenuItemFoldersPinUnpin_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            // Shares the toggle path with the row's own pin button; a non-folder selection is
            // ignored inside.
            RevertFolderPinStateDocument(item);
        }

        private void MenuItemFoldersRemoveFromList_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;

            RemoveFromList(item);
        }

        private void MenuItemFoldersClearUnpinnedItems_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.ClearUnpinnedFolders();
        }

        /// <summary>
        /// A change while the control is not loaded is deferred to the next Loaded instead of
        /// rebuilding now.
        /// </summary>
        private async void Current_RecentFoldersChanged(object sender, EventArgs e)
        {
            if (this.IsLoaded)
                await FillFoldersAsync();
            else
                this.NeedToUpdate = true;
        }
        #endregion
    }
}
