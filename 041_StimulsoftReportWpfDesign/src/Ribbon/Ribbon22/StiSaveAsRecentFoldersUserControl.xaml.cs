/*
 * Shows the Save As page's recent-folders list, split into Pinned, Last week and Older sections
 * built from StiRecent.Current.RecentFolders. FillFoldersAsync rebuilds the whole list from the
 * store. AddRecentItem, RevertFolderPinStateDocument and RemoveFromList change the list in place,
 * keeping each group's Folders, Items and header row in step with listBoxFolders. A rebuild runs
 * on Loaded or when the store raises RecentFoldersChanged, and NeedToUpdate holds a pending
 * rebuild while the control is not loaded. Clicking a row or choosing Open hands the folder to the
 * owning save-as control; the context menu pins, unpins, copies, removes or clears entries and
 * saves the store.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.RecentFiles;
using System.ComponentModel;
using System.Linq;
using System.IO;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiSaveAsRecentFoldersUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning save-as control; folder navigation and local saving go through it, and its
        /// DesignerControl locates the window that owns the error message box.
        /// </summary>
        private StiMenuItem2013SaveAsUserControl rootControl;
        /// <summary>
        /// Each group keeps its folders and their rows in parallel lists, plus a header row that
        /// sits in listBoxFolders only while the group has entries. The list reads: pinned header
        /// and rows, then last-week header and rows, then older header and rows.
        /// </summary>
        private StiRecentFolderGroup groupPinned;
        private StiRecentFolderGroup groupLastWeek;
        private StiRecentFolderGroup groupOlder;
        #endregion

        #region Properties
        /// <summary>
        /// Starts true so the first Loaded fills the list; set back to true when the store changes
        /// while the control is not loaded.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        /// <summary>
        /// Incremented by each FillFoldersAsync call; a fill that sees a different value after an
        /// await knows a newer fill has begun.
        /// </summary>
        private int fillVersion;
        #endregion

        #region Methods
        public StiSaveAsRecentFoldersUserControl(StiMenuItem2013SaveAsUserControl rootControl)
        {
            InitializeComponent();

            this.rootControl = rootControl;

            // Runs before the groups exist, which is why Localize checks each group for null.
            Localize();

            // Any later change to the recent-folders store rebuilds or marks this list, see
            // Current_RecentFoldersChanged.
            StiRecent.Current.RecentFoldersChanged += Current_RecentFoldersChanged;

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

            // The first fill is deferred to Loaded instead of running in the constructor.
            this.Loaded += This_Loaded;
        }

        /// <summary>
        /// Can be called again after construction to refresh menu captions and group header texts
        /// in the current language.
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
        /// Fully rebuilds the list: empties it, sorts each store folder into one group, orders each
        /// group newest first, then adds a header and rows for every group that has entries.
        /// </summary>
        internal async Task FillFoldersAsync()
        {
            this.NeedToUpdate = false;
            var version = ++this.fillVersion;

            this.listBoxFolders.Items.Clear();

            this.groupPinned.Folders.Clear();
            this.groupPinned.Items.Clear();

            this.groupLastWeek.Folders.Clear();
            this.groupLastWeek.Items.Clear();

            this.groupOlder.Folders.Clear();
            this.groupOlder.Items.Clear();

            // Cutoff for the last-week group. Pinned takes priority over date: an unpinned folder
            // modified 3 days ago goes to LastWeek, one from 10 days ago goes to Older, and a
            // pinned one from 30 days ago stays in Pinned.
            var currentDate = DateTime.Now.AddDays(-7);

            var folders = StiRecent.Current.RecentFolders;
            foreach (var folder in folders)
            {
                if (folder.IsPinned)
                {
                    this.groupPinned.Folders.Add(folder);
                    continue;
                }

                if (folder.DateModified >= currentDate)
                {
                    this.groupLastWeek.Folders.Add(folder);
                    continue;
                }

                this.groupOlder.Folders.Add(folder);
            }

            // Replaces each Folders list with a sorted copy, so group order is by DateModified
            // descending, not store order.
            this.groupPinned.Folders = this.groupPinned.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupLastWeek.Folders = this.groupLastWeek.Folders.OrderByDescending(x => x.DateModified).ToList();
            this.groupOlder.Folders = this.groupOlder.Folders.OrderByDescending(x => x.DateModified).ToList();

            // Shared by all three group loops and never reset between them, so batching counts
            // total rows added.
            int index = 0;

            if (this.groupPinned.Folders.Count > 0)
            {
                this.listBoxFolders.Items.Add(this.groupPinned.GroupItem);

                foreach (var folder in this.groupPinned.Folders)
                {
                    var item = CreateFolderItem(folder);
                    this.groupPinned.Items.Add(item);
                    this.listBoxFolders.Items.Add(item);

                    // Every tenth row added, across all three groups, the method awaits a 1 ms
                    // delay so the dispatcher can render and handle input between batches. For
                    // example, 25 folders yield twice, after rows 10 and 20. Because of these
                    // awaits, a second call can start before the first finishes; the first then
                    // stops after its await.
                    if ((++index) == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }

            // Empty groups get no header row.
            if (this.groupLastWeek.Folders.Count > 0)
            {
                this.listBoxFolders.Items.Add(this.groupLastWeek.GroupItem);

                foreach (var folder in this.groupLastWeek.Folders)
                {
                    var item = CreateFolderItem(folder);
                    this.groupLastWeek.Items.Add(item);
                    this.listBoxFolders.Items.Add(item);

                    if ((++index) == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }

            if (this.groupOlder.Folders.Count > 0)
            {
                this.listBoxFolders.Items.Add(this.groupOlder.GroupItem);

                foreach (var folder in this.groupOlder.Folders)
                {
                    var item = CreateFolderItem(folder);
                    this.groupOlder.Items.Add(item);
                    this.listBoxFolders.Items.Add(item);

                    if ((++index) == 10)
                    {
                        index = 0;
                        await Task.Delay(1);
                        if (version != this.fillVersion) return;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one folder without a rebuild. A pinned folder goes to the end of the pinned
        /// rows; any other folder goes to the top of the last-week rows, whatever its date.
        /// </summary>
        internal void AddRecentItem(StiRecentFolder folder)
        {
            if (folder == null)
                return;

            Ribbon22RecentDocumentListBoxItem item;

            if (folder.IsPinned)
            {
                // The first pinned entry also brings the pinned header to the top of the list.
                if (this.groupPinned.Folders.Count == 0)
                    this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                this.groupPinned.Folders.Add(folder);

                item = CreateFolderItem(folder);
                this.groupPinned.Items.Add(item);

                // With n pinned folders after the add, the header is at 0 and earlier rows at
                // 1..n-1, so index n places the new row last in the group.
                this.listBoxFolders.Items.Insert(this.groupPinned.Folders.Count, item);
            }
            else
            {
                if (this.groupLastWeek.Folders.Count == 0)
                    this.listBoxFolders.Items.Insert(this.groupPinned.Folders.Count > 0 ? this.groupPinned.Folders.Count + 1 : 0, this.groupLastWeek.GroupItem);

                this.groupLastWeek.Folders.Add(folder);

                item = CreateFolderItem(folder);
                this.groupLastWeek.Items.Add(item);

                // The index skips the pinned section and the last-week header. Example: 2 pinned
                // folders fill 0..2 and the header sits at 3, so the new row lands at 2+1+1 = 4;
                // with no pinned folders it lands at 1.
                int index = groupPinned.Folders.Count;
                if (index > 0)
                    index++;

                index++;

                this.listBoxFolders.Items.Insert(index, item);
            }
        }

        /// <summary>
        /// Builds one row for a folder. Example: path C:\Data\Reports displays as "C: » Data »
        /// Reports", while the tooltip shows the raw path.
        /// </summary>
        private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
        {
            var item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = folder,
                Text = Path.GetFileNameWithoutExtension(folder.Name),
                Path = folder.Path.Replace("\\", " » "),
                Icon = StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Large).ToImage(),
                DateModified = folder.DateModified.ToShortDateString() + " " + folder.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        MaxWidth = 350,
                        Text = folder.Path,
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(2)
                    }
                }
            };

            // Clicking the row's pin glyph toggles pinning through the same path as the
            // context-menu pin items.
            item.PinChanged += ItemFolders_PinChanged;

            // A pinned row shows the pinned glyph and switches to the unpinned glyph when
            // selected. An unpinned row shows no glyph until selected.
            // UpdateFolderFileItemPinState repeats this mapping, so the two must change together.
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
        /// Toggles the folder's pin state, stamps it with the current time, saves the store, then
        /// moves the existing row object between groups instead of rebuilding. A folder being
        /// pinned that is in neither LastWeek nor Older gets no list change.
        /// </summary>
        private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var folder = (StiRecentFolder)item.Tag;
            folder.IsPinned = !folder.IsPinned;
            folder.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (folder.IsPinned)
            {
                if (this.groupLastWeek.Folders.Contains(folder))
                {
                    // Remove folder and item from lastWeek group
                    this.groupLastWeek.Folders.Remove(folder);
                    // Rows are matched to folders by reference through Tag, which CreateFolderItem
                    // sets to the folder.
                    var lastItem = this.groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupLastWeek.Items.Remove(lastItem);
                    this.listBoxFolders.Items.Remove(lastItem);

                    if (this.groupLastWeek.Items.Count == 0)
                        this.listBoxFolders.Items.Remove(this.groupLastWeek.GroupItem);

                    // Insert folder into pinned group
                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(lastItem);

                    if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                        this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                    // After the add the pinned group has n rows with the header at 0, so index n
                    // appends the row at the end of the pinned section.
                    this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, lastItem);
                    UpdateFolderFileItemPinState(folder, lastItem);
                }
                else if (this.groupOlder.Folders.Contains(folder))
                {
                    // Remove folder and item from older group
                    this.groupOlder.Folders.Remove(folder);
                    var oldItem = this.groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupOlder.Items.Remove(oldItem);
                    this.listBoxFolders.Items.Remove(oldItem);

                    if (this.groupOlder.Items.Count == 0)
                        this.listBoxFolders.Items.Remove(this.groupOlder.GroupItem);

                    // Insert folder into pinned group
                    this.groupPinned.Folders.Add(folder);
                    this.groupPinned.Items.Add(oldItem);

                    if (!this.listBoxFolders.Items.Contains(this.groupPinned.GroupItem))
                        this.listBoxFolders.Items.Insert(0, this.groupPinned.GroupItem);

                    this.listBoxFolders.Items.Insert(this.groupPinned.Items.Count, oldItem);
                    UpdateFolderFileItemPinState(folder, oldItem);
                }
            }
            else
            {
                // An unpinned folder always moves to LastWeek, which matches its DateModified
                // having just been set to now.
                if (this.groupPinned.Folders.Contains(folder))
                {
                    // Remove folder and item from pinned group
                    this.groupPinned.Folders.Remove(folder);
                    var pinnedItem = this.groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
                    this.groupPinned.Items.Remove(pinnedItem);
                    this.listBoxFolders.Items.Remove(pinnedItem);

                    if (this.groupPinned.Items.Count == 0)
                        this.listBoxFolders.Items.Remove(this.groupPinned.GroupItem);

                    // Insert folder into lastWeek group
                    this.groupLastWeek.Folders.Add(folder);
                    this.groupLastWeek.Items.Add(pinnedItem);

                    // Index of the last-week header: pinned rows plus the pinned header, or 0 when
                    // nothing is pinned. Example: 2 pinned rows give header index 3 and row index
                    // 4, the top of the last-week group.
                    int index = this.groupPinned.Items.Count;
                    if (index > 0)
                        index++;

                    if (!this.listBoxFolders.Items.Contains(this.groupLastWeek.GroupItem))
                        this.listBoxFolders.Items.Insert(index, this.groupLastWeek.GroupItem);

                    this.listBoxFolders.Items.Insert(index + 1, pinnedItem);
                    UpdateFolderFileItemPinState(folder, pinnedItem);
                }
            }
        }
        /// <summary>
        /// Refreshes a moved row's pin glyphs after its folder changes state.
        /// </summary>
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
        /// Removes the folder from its group, its row (and the group's header once the group is
        /// empty) from the list, and the folder from the store, which is saved.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFolder))
                return;
            var folder = (StiRecentFolder)item.Tag;

            // Remove folder from lists     
            var groups = new StiRecentFolderGroup[] { this.groupPinned, this.groupLastWeek, this.groupOlder };
            // A folder belongs to a single group, so the search stops at the first match.
            foreach (var group in groups)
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

            // The row is taken out of the list even when no group held the folder.
            this.listBoxFolders.Items.Remove(item);
            StiRecent.Current.RemoveFolder(folder);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Removes unpinned folders from the store only. The visible list is not edited here;
        /// raising RecentFoldersChanged makes Current_RecentFoldersChanged rebuild it. Nothing is
        /// saved or raised when no folder was removed. Pinned folders are left alone.
        /// </summary>
        private void ClearUnpinnedFolders()
        {
            bool changed = false;

            var groups = new StiRecentFolderGroup[] { this.groupLastWeek, this.groupOlder };
            foreach (var group in groups)
            {
                foreach (var folder in group.Folders)
                {
                    if (!folder.IsPinned)
                    {
                        changed = true;
                        StiRecent.Current.RemoveFolder(folder);
                    }
                }
            }

            if (changed)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFoldersChanged();
            }
        }

        /// <summary>
        /// Cloud folders are opened through the owning control. A local folder must still exist on
        /// disk; otherwise an error box is shown and nothing is saved.
        /// </summary>
        private void GotoFolderInThisPC(StiRecentFolder folder)
        {
            if (folder.IsCloud)
            {
                this.rootControl.GotoCloudFolder(folder);
            }
            else
            {
                if (!Directory.Exists(folder.Path))
                {
                    StiMessageBox.Show(StiWindowHelper.FindWindow(this.rootControl.DesignerControl), "We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.", System.Windows.MessageBoxImage.Error);
                    return;
                }

                this.rootControl.SaveToLocalFolder(folder.Path);
            }
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Skips the rebuild when the list is already current, such as on a later Loaded with
            // no store change in between.
            if (this.NeedToUpdate)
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
        /// Acts on the selected row only if the button is released inside that row's bounds, so a
        /// press that is dragged off the row does not navigate.
        /// </summary>
        private void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            var mouseUpPos = e.GetPosition(item);
            var hitArea = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (hitArea.Contains(mouseUpPos))
            {
                var folder = (StiRecentFolder)item.Tag;
                GotoFolderInThisPC(folder);
            }
        }
        private void ContextMenuFolders_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // With no folder row selected, for example a header row or an empty click, the folder
            // actions are disabled and both pin entries are hidden.
            if (item == null || !(item.Tag is StiRecentFolder))
            {
                this.menuItemFoldersOpen.IsEnabled = false;
                this.menuItemFoldersCopyPathToClipboard.IsEnabled = false;
                this.menuItemFoldersPinToList.Visibility = System.Windows.Visibility.Collapsed;
                this.menuItemFoldersUnpinFromList.Visibility = System.Windows.Visibility.Collapsed;
                this.menuItemFoldersRemoveFromList.IsEnabled = false;
                this.menuItemFoldersClearUnpinnedItems.IsEnabled = false;
                return;
            }

            var folder = (StiRecentFolder)item.Tag;
            this.menuItemFoldersOpen.IsEnabled = true;
            this.menuItemFoldersCopyPathToClipboard.IsEnabled = true;
            // Only one of Pin and Unpin is visible, chosen by the folder's current state.
            this.menuItemFoldersPinToList.Visibility = (!folder.IsPinned).ToVisibility();
            this.menuItemFoldersUnpinFromList.Visibility = (folder.IsPinned).ToVisibility();
            this.menuItemFoldersPinToList.IsEnabled = true;
            this.menuItemFoldersUnpinFromList.IsEnabled = true;
            this.menuItemFoldersRemoveFromList.IsEnabled = true;
            this.menuItemFoldersClearUnpinnedItems.IsEnabled = true;
        }
        private void MenuItemFoldersOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so it is not routed further up the tree.
            e.Handled = true;

            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            GotoFolderInThisPC((StiRecentFolder)item.Tag);
        }

        private void MenuItemFoldersCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFolder))
                return;

            // Any clipboard failure is ignored, so a failed copy is silent.
            try
            {
                Clipboard.SetText(((StiRecentFolder)item.Tag).Path);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Serves both Pin and Unpin, since the underlying action toggles the current state.
        /// </summary>
        private void MenuItemFoldersPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            RevertFolderPinStateDocument(item);
        }

        private void MenuItemFoldersRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            RemoveFromList(item);
        }

        private void MenuItemFoldersClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            ClearUnpinnedFolders();
        }
        /// <summary>
        /// Rebuilds immediately when shown; otherwise flags the list so This_Loaded rebuilds it on
        /// the next load.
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
