/*
 * Shows the shared recent-files list as one list box split into three headed sections: pinned
 * files, files modified in the last seven days, and older files. The constructor builds the three
 * group objects, and the list is filled on the Loaded event by FillDocumentsAsync, but only while
 * NeedToUpdate is set. Each group keeps its file list and its list-box items in step with
 * listBoxDocuments, so pinning, removing and deleting edit all three in place instead of
 * refilling. Changed entries are written back through StiRecent.Current, and opening a file is
 * handed to the owning root control.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenRecentDocumentsUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Each group pairs a file list with the list-box items built for those files and a header
        /// item shown above them; the methods below expect a group's Files and Items to hold
        /// matching entries.
        /// </summary>
        private StiRecentFileGroup groupPinned;
        private StiRecentFileGroup groupLastWeek;
        private StiRecentFileGroup groupOlder;
        /// <summary>
        /// Owning control; this class uses it only to open a chosen file path.
        /// </summary>
        private StiMenuItem2013OpenFilesUserControl rootControl;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Starts true so the first Loaded event fills the list; setting it true again makes the
        /// next Loaded event rebuild the list.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        #endregion Properties

        #region Methods
        /// <summary>
        /// Runs from the constructor before the group fields are assigned, so the group header
        /// texts can only be set on later calls.
        /// </summary>
        public void Localize()
        {
            labelHeaderName.Text = Loc.GetCleaned("Report", "LabelName");
            labelHeaderDateModified.Text = StiLocalization.Get("RecentFiles", "DateModified");

            this.menuItemDocumentsOpen.Header = Loc.Get("Buttons", "Open");
            this.menuItemDocumentsDeleteFile.Header = Loc.Get("Cloud", "DeleteFile");
            this.menuItemDocumentsCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            this.menuItemDocumentsPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            this.menuItemDocumentsUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            this.menuItemDocumentsRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            this.menuItemDocumentsClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            // The null checks cover the constructor call, where the groups do not exist yet and
            // take their header text from their own initializers.
            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");
            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");
            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
        }

        private void DoScaling()
        {
            // Only the header icon is set here.
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.File(), this.imageIcon);
        }

        /// <summary>
        /// Localize and DoScaling run before the groups are created, so nothing here depends on the
        /// groups until the Loaded event fills the list.
        /// </summary>
        public StiOpenRecentDocumentsUserControl(StiMenuItem2013OpenFilesUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;            
            Localize();
            DoScaling();

            this.groupPinned = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Pinned"),
                }
            };

            this.groupLastWeek = new StiRecentFileGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "LastWeek"),
                }
            };

            this.groupOlder = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Older"),
                }
            };

            // Filling waits for Loaded rather than running in the constructor.
            this.Loaded += This_Loaded;
        }

        /// <summary>
        /// Rebuilds everything from scratch: it clears the list box and both lists of every group,
        /// places each recent file in exactly one group, sorts each group newest first, and then
        /// adds a header followed by that group's items. Pinned takes priority over date, so a
        /// pinned file modified yesterday goes under Pinned and not under LastWeek.
        /// </summary>
        internal async Task FillDocumentsAsync()
        {
            // Cleared before the first await, so a Loaded event raised while this fill is paused
            // finds the flag false and does not start a second fill.
            NeedToUpdate = false;

            this.listBoxDocuments.Items.Clear();
            this.groupPinned.Files.Clear();
            this.groupPinned.Items.Clear();
            this.groupLastWeek.Files.Clear();
            this.groupLastWeek.Items.Clear();
            this.groupOlder.Files.Clear();
            this.groupOlder.Items.Clear();

            var files = StiRecent.Current.RecentFiles;
            // The cutoff is taken once and compared with >=. At 10:00 today, a file modified
            // exactly seven days ago at 10:00 goes to LastWeek, and one modified seven days ago at
            // 09:59 goes to Older.
            var dateMinLastWeek = DateTime.Now.AddDays(-7);
            foreach (var file in files)
            {
                if (file.IsPinned)
                    this.groupPinned.Files.Add(file);
                else if (file.DateModified >= dateMinLastWeek)
                    this.groupLastWeek.Files.Add(file);
                else
                    this.groupOlder.Files.Add(file);
            }

            // Each Files list is replaced with a new list here, so later edits to a group's Files
            // do not touch StiRecent.Current.RecentFiles.
            this.groupPinned.Files = this.groupPinned.Files.OrderByDescending(x => x.DateModified).ToList();
            this.groupLastWeek.Files = this.groupLastWeek.Files.OrderByDescending(x => x.DateModified).ToList();
            this.groupOlder.Files = this.groupOlder.Files.OrderByDescending(x => x.DateModified).ToList();

            // Yields the UI thread after every 10 document items so a long list does not freeze
            // the window. The count runs across groups and skips headers, so 25 files pause twice,
            // after the 10th and the 20th item.
            int count = 0;
            var items = new[] { this.groupPinned, this.groupLastWeek, this.groupOlder };
            foreach (var item in items)
            {
                // An empty group adds no header.
                if (item.Files.Count > 0)
                {
                    this.listBoxDocuments.Items.Add(item.GroupItem);
                    foreach (var file in item.Files)
                    {
                        var listBoxItem = CreateDocumentItem(file);
                        item.Items.Add(listBoxItem);
                        this.listBoxDocuments.Items.Add(listBoxItem);

                        count++;
                        if (count == 10)
                        {
                            count = 0;
                            await Task.Delay(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A pinned item shows the pinned image normally and the unpinned image when selected. An
        /// unpinned item shows no image normally and the pinned image when selected.
        /// CreateDocumentItem makes the same choice inline.
        /// </summary>
        private void UpdateDocumentFileItemPinState(StiRecentFile file, Ribbon22RecentDocumentListBoxItem item)
        {
            if (file.IsPinned)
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
        /// Tag holds the StiRecentFile. Every other method gets the file back by casting Tag and
        /// finds list items by comparing their Tag with the file.
        /// </summary>
        private Ribbon22RecentDocumentListBoxItem CreateDocumentItem(StiRecentFile file)
        {
            // Path shows backslashes as " » ", so C:\Reports\Sales.mrt reads "C: » Reports »
            // Sales.mrt", while the tooltip keeps the raw path.
            var listBoxItem = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = file,
                Text = Path.GetFileNameWithoutExtension(file.Name),
                Path = file.Path.Replace("\\", " » "),
                Icon = file.IsCloud
                    ? StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportCloudFile()) : StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportFile()),
                DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = file.Path,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    }
                }
            };
            // Clicks on the item's pin image go to RevertDocumentPinStateDocument.
            listBoxItem.PinChanged += ItemDocument_PinChanged;

            if (file.IsPinned)
            {
                listBoxItem.PinImageNormal = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
                listBoxItem.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                listBoxItem.PinImageNormal = null;
                listBoxItem.PinImageSelected = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Pinned());
            }

            return listBoxItem;
        }

        /// <summary>
        /// Deletes the file from disk and removes it from the list and from StiRecent. Any failure
        /// while deleting the file is swallowed, and the entry is removed from the list and from
        /// StiRecent either way.
        /// </summary>
        private void TryDeleteFileDocument(StiRecentFile file)
        {
            try
            {
                if (File.Exists(file.Path))
                    File.Delete(file.Path);
            }
            catch
            {
            }

            // Only the first group that holds the file is changed: both breaks leave the loop. The
            // header is removed as well when the group becomes empty.
            var groups = new[] { this.groupPinned, this.groupLastWeek, this.groupOlder };
            foreach (var group in groups)
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);

                    var item = group.Items.FirstOrDefault(x => (StiRecentFile)x.Tag == file);
                    group.Items.Remove(item);
                    this.listBoxDocuments.Items.Remove(item);

                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                    {
                        this.listBoxDocuments.Items.Remove(group.GroupItem);
                        break;
                    }
                    break;
                }
            }

            // ClearUnpinnedDocuments passes false to RemoveFile and then calls Save once itself.
            StiRecent.Current.RemoveFile(file, true);
        }

        /// <summary>
        /// Same removal as TryDeleteFileDocument, without touching the file on disk.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            var file = (StiRecentFile)item.Tag;
            var groups = new[] { this.groupPinned, this.groupLastWeek, this.groupOlder };
            foreach (var group in groups)
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);

                    var listItem = group.Items.FirstOrDefault(x => (StiRecentFile)x.Tag == file);
                    group.Items.Remove(listItem);
                    this.listBoxDocuments.Items.Remove(listItem);

                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                    {
                        this.listBoxDocuments.Items.Remove(group.GroupItem);
                        break;
                    }
                    break;
                }
            }

            StiRecent.Current.RemoveFile(file, true);
        }

        /// <summary>
        /// Toggles IsPinned, sets DateModified to now, saves, and then moves the item between
        /// groups without refilling. Pinning takes the file out of LastWeek or Older. Unpinning
        /// always puts it into LastWeek, which fits the date that was just set.
        /// </summary>
        private void RevertDocumentPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            var file = (StiRecentFile)item.Tag;
            file.IsPinned = !file.IsPinned;
            file.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            if (file.IsPinned)
            {
                if (this.groupLastWeek.Files.Contains(file))
                {
                    this.groupLastWeek.Files.Remove(file);

                    var listItem1 = this.groupLastWeek.Items.FirstOrDefault(x => (StiRecentFile)x.Tag == file);
                    this.groupLastWeek.Items.Remove(listItem1);
                    this.listBoxDocuments.Items.Remove(listItem1);

                    // An emptied group also loses its header.
                    if (this.groupLastWeek.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(this.groupLastWeek.GroupItem);

                    this.groupPinned.Files.Add(file);
                    this.groupPinned.Items.Add(listItem1);
                    if (!this.listBoxDocuments.Items.Contains(this.groupPinned.GroupItem))
                        this.listBoxDocuments.Items.Insert(0, this.groupPinned.GroupItem);

                    // The Pinned header sits at index 0 and its items follow it, so after adding,
                    // Items.Count is the slot right after the last pinned item. For example, with
                    // two items already pinned, the count becomes 3 and the item goes to index 3,
                    // just above the next header. The new item is placed last in the group and the
                    // group is not re-sorted.
                    this.listBoxDocuments.Items.Insert(this.groupPinned.Items.Count, listItem1);
                    UpdateDocumentFileItemPinState(file, listItem1);
                }
                else if (this.groupOlder.Files.Contains(file))
                {
                    this.groupOlder.Files.Remove(file);

                    var listItem1 = this.groupOlder.Items.FirstOrDefault(x => (StiRecentFile)x.Tag == file);
                    this.groupOlder.Items.Remove(listItem1);
                    this.listBoxDocuments.Items.Remove(listItem1);

                    if (this.groupOlder.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(this.groupOlder.GroupItem);

                    this.groupPinned.Files.Add(file);
                    this.groupPinned.Items.Add(listItem1);
                    if (!this.listBoxDocuments.Items.Contains(this.groupPinned.GroupItem))
                        this.listBoxDocuments.Items.Insert(0, this.groupPinned.GroupItem);

                    this.listBoxDocuments.Items.Insert(this.groupPinned.Items.Count, listItem1);
                    UpdateDocumentFileItemPinState(file, listItem1);
                }
            }
            else
            {
                if (this.groupPinned.Files.Contains(file))
                {
                    this.groupPinned.Files.Remove(file);

                    var listItem1 = this.groupPinned.Items.FirstOrDefault(x => (StiRecentFile)x.Tag == file);
                    this.groupPinned.Items.Remove(listItem1);
                    this.listBoxDocuments.Items.Remove(listItem1);

                    if (this.groupPinned.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(this.groupPinned.GroupItem);

                    this.groupLastWeek.Files.Add(file);
                    this.groupLastWeek.Items.Add(listItem1);

                    // Finds where LastWeek starts. If pinned items remain, they take indexes 1 to
                    // n under the header, so LastWeek starts at n + 1. For example, two remaining
                    // pinned items give 3. If none remain, the Pinned header was removed above and
                    // LastWeek starts at 0.
                    var index = this.groupPinned.Items.Count;
                    if (index > 0)
                        index += 1;

                    if (!this.listBoxDocuments.Items.Contains(this.groupLastWeek.GroupItem))
                        this.listBoxDocuments.Items.Insert(index, this.groupLastWeek.GroupItem);

                    // The item goes directly under the LastWeek header, whether that header was
                    // just inserted or was already there.
                    this.listBoxDocuments.Items.Insert(index + 1, listItem1);
                    UpdateDocumentFileItemPinState(file, listItem1);
                }
            }
        }

        /// <summary>
        /// Removes every unpinned file of LastWeek and Older from StiRecent without saving after
        /// each one. It then saves once and raises the change event, but only if something was
        /// removed. The groups and the list box are not edited here. The loops read the groups' own
        /// Files lists, which are separate lists from StiRecent.Current.RecentFiles, the list that
        /// RemoveFile changes.
        /// </summary>
        private void ClearUnpinnedDocuments()
        {
            var wasItem = false;
            var items = new[] { this.groupLastWeek, this.groupOlder };
            foreach (var item in items)
            {
                foreach (var file in item.Files)
                {
                    if (!file.IsPinned)
                    {
                        wasItem = true;
                        StiRecent.Current.RemoveFile(file, false);
                    }
                }
            }

            if (wasItem)
            {
                StiRecent.Current.Save();

                StiRecent.Current.InvokeRecentFilesChanged();
            }
        }
        #endregion Methods

        #region Handlers
        /// <summary>
        /// Uses the same flag check as FillDocumentsAsync, so reloading the control does not refill
        /// the list unless NeedToUpdate was set again.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;
                await FillDocumentsAsync();
            }
        }

        private void ItemDocument_PinChanged(object sender, EventArgs e)
        {
            RevertDocumentPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Opens the selected document only if the mouse is released inside that item's bounds,
        /// measured from the item's own top-left corner. A release at (-5, 10) is left of the item
        /// and opens nothing. A selected group header is not a document item and is ignored.
        /// </summary>
        private void ListBoxDocuments_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            var position = e.GetPosition(item);
            if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(position))
            {
                var file = (StiRecentFile)item.Tag;
                // The date is updated and saved, but the item stays in its current group until the
                // next fill.
                file.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                this.rootControl.OpenFile(file.Path);
            }
        }

        /// <summary>
        /// When no document item is selected, for example when a group header is, every command is
        /// disabled and both pin entries are collapsed. Otherwise, Pin's visibility follows
        /// !IsPinned and Unpin's follows IsPinned.
        /// </summary>
        private void ContextMenuDocuments_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFile))
            {
                this.menuItemDocumentsOpen.IsEnabled = false;
                this.menuItemDocumentsDeleteFile.IsEnabled = false;
                this.menuItemDocumentsCopyPathToClipboard.IsEnabled = false;
                this.menuItemDocumentsPinToList.Visibility = Visibility.Collapsed;
                this.menuItemDocumentsUnpinFromList.Visibility = Visibility.Collapsed;
                this.menuItemDocumentsRemoveFromList.IsEnabled = false;
                this.menuItemDocumentsClearUnpinnedItems.IsEnabled = false;
            }
            else
            {
                var file = (StiRecentFile)item.Tag;
                this.menuItemDocumentsOpen.IsEnabled = true;
                this.menuItemDocumentsDeleteFile.IsEnabled = true;
                this.menuItemDocumentsCopyPathToClipboard.IsEnabled = true;
                this.menuItemDocumentsPinToList.Visibility = (!file.IsPinned).ToVisibility();
                this.menuItemDocumentsUnpinFromList.Visibility = (file.IsPinned).ToVisibility();
                this.menuItemDocumentsPinToList.IsEnabled = true;
                this.menuItemDocumentsUnpinFromList.IsEnabled = true;
                this.menuItemDocumentsRemoveFromList.IsEnabled = true;
                this.menuItemDocumentsClearUnpinnedItems.IsEnabled = true;
            }
        }

        private void MenuItemDocumentsOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click as handled before acting; the other menu handlers do the same.
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                var file = (StiRecentFile)item.Tag;
                file.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                this.rootControl.OpenFile(file.Path);
            }
        }

        /// <summary>
        /// The file is removed from disk and from the list; the selected item is looked up again
        /// rather than taken from the sender.
        /// </summary>
        private void MenuItemDocumentsDeleteFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
                TryDeleteFileDocument((StiRecentFile)item.Tag);
        }

        private void MenuItemDocumentsCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                try
                {
                    // Clipboard.SetText can throw when another process holds the clipboard; the
                    // exception is swallowed and nothing is copied.
                    Clipboard.SetText(((StiRecentFile)item.Tag).Path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shared by Pin and Unpin: the current IsPinned value decides the direction, and a null or
        /// non-document selection is ignored inside the called method.
        /// </summary>
        private void MenuItemDocumentsPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            RevertDocumentPinStateDocument(item);
        }

        private void MenuItemDocumentsRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // RemoveFromList itself returns early for a null selection or a header item.
            RemoveFromList(item);
        }

        /// <summary>
        /// Removes all unpinned entries regardless of which item is selected.
        /// </summary>
        private void MenuItemDocumentsClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            ClearUnpinnedDocuments();
        }
        #endregion Handlers
    }
}
