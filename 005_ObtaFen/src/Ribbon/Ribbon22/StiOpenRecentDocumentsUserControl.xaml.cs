/*
 * Shows the recent-files list for the ribbon's Open page, sorted into three sections: Pinned, last
 * seven days and Older. The list is built from the shared StiRecent.Current store. Each section is
 * a StiRecentFileGroup that keeps its source files, its list-box rows and a header row, and these
 * stay matched to what listBoxDocuments shows. The list is filled on the first Loaded event, or
 * whenever NeedToUpdate is set again. After that, pin, remove and delete actions patch the list
 * box in place and persist the change through StiRecent.Current. Opening a file refreshes its
 * DateModified and hands its path to the owning open control.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Controls.Wpf.Ribbon22;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiOpenRecentDocumentsUserControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Owning open control; only its OpenFile method is called, when a document row is opened.
        /// </summary>
        private StiRibbon22OpenUserControl rootControl;
        /// <summary>
        /// Each group pairs Files (StiRecentFile entries) with Items (their list-box rows); rows
        /// are matched back to files through Tag reference equality.
        /// </summary>
        private StiRecentFileGroup groupPinned;
        private StiRecentFileGroup groupLastWeek;
        private StiRecentFileGroup groupOlder;

        /// <summary>
        /// Starts true so the first Loaded event fills the list; FillDocumentsAsync clears it.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;

        #endregion

        #region Methods

        /// <summary>
        /// Can be called again to refresh texts. The constructor calls it before the groups exist,
        /// so the group header texts are guarded by null checks and are set again when the groups
        /// are built.
        /// </summary>
        public void Localize()
        {
            this.labelHeaderName.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("Report", "LabelName");
            this.labelHeaderDateModified.Text = StiLocalization.Get("RecentFiles", "DateModified");

            this.menuItemDocumentsOpen.Header = Stimulsoft.Base.Localization.Loc.Get("Buttons", "Open");
            this.menuItemDocumentsDeleteFile.Header = Stimulsoft.Base.Localization.Loc.Get("Cloud", "DeleteFile");
            this.menuItemDocumentsCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            this.menuItemDocumentsPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            this.menuItemDocumentsUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            this.menuItemDocumentsRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            this.menuItemDocumentsClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

            if (this.groupPinned != null && this.groupPinned.GroupItem != null)
                this.groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");

            if (this.groupLastWeek != null && this.groupLastWeek.GroupItem != null)
                this.groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");

            if (this.groupOlder != null && this.groupOlder.GroupItem != null)
                this.groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
        }

        /// <summary>
        /// Sets the header icon image.
        /// </summary>
        private void DoScaling()
        {
            StiDesignerWpfImages.InitImage(this.imageIcon, StiDesignerWpfImages.Ribbon22.File(), false);
        }

        /// <summary>
        /// Rebuilds everything from scratch. The groups must already exist, so this runs only after
        /// the constructor. Pinned files go to Pinned whatever their date. The others split on a
        /// point seven days before now: a file modified six days ago goes to LastWeek, one modified
        /// eight days ago goes to Older.
        /// </summary>
        internal async Task FillDocumentsAsync()
        {
            this.NeedToUpdate = false;
            this.listBoxDocuments.Items.Clear();

            this.groupPinned.Files.Clear();
            this.groupPinned.Items.Clear();

            this.groupLastWeek.Files.Clear();
            this.groupLastWeek.Items.Clear();

            this.groupOlder.Files.Clear();
            this.groupOlder.Items.Clear();

            // Takes a snapshot with ToArray, so the loop does not enumerate the shared list
            // directly.
            var files = StiRecent.Current.RecentFiles.ToArray();
            var borderDate = DateTime.Now.AddDays(-7);

            foreach (var file in files)
            {
                if (file.IsPinned)
                    this.groupPinned.Files.Add(file);
                else if (file.DateModified >= borderDate)
                    this.groupLastWeek.Files.Add(file);
                else
                    this.groupOlder.Files.Add(file);
            }

            // sorting
            this.groupPinned.Files = this.groupPinned.Files.OrderByDescending(x => x.DateModified).ToList();
            // Each section shows newest first.
            this.groupLastWeek.Files = this.groupLastWeek.Files.OrderByDescending(x => x.DateModified).ToList();
            this.groupOlder.Files = this.groupOlder.Files.OrderByDescending(x => x.DateModified).ToList();

            // displaying followed by a slight pause
            int counter = 0;

            // Section order here sets display order; a header is added only when its section has
            // files, so empty sections take no rows.
            foreach (var group in new StiRecentFileGroup[] { groupPinned, groupLastWeek, groupOlder })
            {
                if (group.Files.Count > 0)
                {
                    this.listBoxDocuments.Items.Add(group.GroupItem);

                    foreach (var file in group.Files)
                    {
                        var item = CreateDocumentItem(file);
                        group.Items.Add(item);
                        listBoxDocuments.Items.Add(item);

                        counter++;

                        // Every tenth row awaits a 1 ms delay, which lets the UI thread render and
                        // respond while a long list builds. With 25 files it pauses after the 10th
                        // and the 20th.
                        if (counter == 10)
                        {
                            counter = 0;
                            await Task.Delay(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A pinned row shows the pinned image normally and the unpinned image when selected, as a
        /// hint of what a click will do. An unpinned row shows nothing until selected, then shows
        /// the pinned image. CreateDocumentItem applies the same rule inline.
        /// </summary>
        private void UpdateDocumentFileItemPinState(StiRecentFile file, Ribbon22RecentDocumentListBoxItem item)
        {
            if (file.IsPinned)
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

        private Ribbon22RecentDocumentListBoxItem CreateDocumentItem(StiRecentFile file)
        {
            // Text drops the extension. Path turns backslashes into " » " separators, so
            // "C:\Reports\a.mrt" shows as "C: » Reports » a.mrt". The date uses the current
            // culture's short date and time.
            var item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = file,
                Text = Path.GetFileNameWithoutExtension(file.Name),
                Icon = file.IsCloud
                    ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.ReportCloudFile())
                    : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Files.ReportFile()),
                Path = file.Path.Replace("\\", " » "),
                DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString()
            };

            // The tooltip shows the raw path, wrapped at 350 pixels, near the mouse pointer.
            item.ToolTip = new StiToolTip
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
            };

            // Clicking the row's pin glyph toggles the pin through RevertDocumentPinStateDocument.
            item.PinChanged += ItemDocument_PinChanged;

            if (file.IsPinned)
            {
                item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
            }

            return item;
        }

        /// <summary>
        /// Errors while deleting the file on disk are swallowed, so the entry leaves the list even
        /// if the file could not be deleted.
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

            // A file belongs to at most one group, so the loop stops at the first match. A header
            // left with no files is removed as well.
            foreach (var group in new StiRecentFileGroup[] { groupPinned, groupLastWeek, groupOlder })
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);
                    var item = group.Items.FirstOrDefault(x => x.Tag == file);
                    group.Items.Remove(item);
                    this.listBoxDocuments.Items.Remove(item);

                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                        this.listBoxDocuments.Items.Remove(group.GroupItem);

                    break;
                }
            }

            // Removes the entry from the shared store directly and saves.
            StiRecent.Current.RecentFiles.Remove(file);
            StiRecent.Current.Save();
        }

        /// <summary>
        /// Unlike TryDeleteFileDocument, this leaves the file on disk and only drops the entry,
        /// through StiRecent.Current.RemoveFile.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFile file))
                return;

            foreach (var group in new StiRecentFileGroup[] { groupPinned, groupLastWeek, groupOlder })
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);
                    var ribbonItem = group.Items.FirstOrDefault(x => x.Tag == file);
                    group.Items.Remove(ribbonItem);
                    this.listBoxDocuments.Items.Remove(ribbonItem);

                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                        this.listBoxDocuments.Items.Remove(group.GroupItem);

                    break;
                }
            }

            StiRecent.Current.RemoveFile(file);
        }

        /// <summary>
        /// Toggles the pin and moves the existing row between sections instead of rebuilding the
        /// list. The toggled state is saved before the UI is patched. If the file is in none of the
        /// expected groups, only the saved state changes.
        /// </summary>
        private void RevertDocumentPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFile file))
                return;

            file.IsPinned = !file.IsPinned;
            file.DateModified = DateTime.Now; // Set modified date to current to allow move top change sort position.

            StiRecent.Current.Save();

            // Pinning: the row leaves LastWeek or Older, and that section's header goes if it is
            // now empty.
            if (file.IsPinned)
            { // move from not pinned to pinned category
              // find and remove group and item from not pinned groups

                if (groupLastWeek.Files.Contains(file))
                {
                    groupLastWeek.Files.Remove(file);

                    var lastItem = groupLastWeek.Items.FirstOrDefault(x => x.Tag == file);
                    groupLastWeek.Items.Remove(lastItem);
                    this.listBoxDocuments.Items.Remove(lastItem);

                    if (groupLastWeek.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(groupLastWeek.GroupItem);

                    // add to pinned group
                    groupPinned.Files.Add(file);
                    groupPinned.Items.Add(lastItem);

                    // recreate pinned group if it's not exists
                    if (!this.listBoxDocuments.Items.Contains(groupPinned.GroupItem))
                    {
                        // Pinned is always the first section, so its header goes at index 0.
                        this.listBoxDocuments.Items.Insert(0, groupPinned.GroupItem);
                    }

                    // add item to group
                    this.listBoxDocuments.Items.Insert(groupPinned.Items.Count, lastItem);
                    this.UpdateDocumentFileItemPinState(file, lastItem);
                }
                else if (groupOlder.Files.Contains(file))
                {
                    groupOlder.Files.Remove(file);

                    var lastItem = groupOlder.Items.FirstOrDefault(x => x.Tag == file);
                    groupOlder.Items.Remove(lastItem);
                    this.listBoxDocuments.Items.Remove(lastItem);

                    if (groupOlder.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(groupOlder.GroupItem);

                    // add to pinned group
                    groupPinned.Files.Add(file);
                    groupPinned.Items.Add(lastItem);

                    // recreate pinned group if it's not exists
                    if (!this.listBoxDocuments.Items.Contains(groupPinned.GroupItem))
                    {
                        this.listBoxDocuments.Items.Insert(0, groupPinned.GroupItem);
                    }

                    // add item to group
                    this.listBoxDocuments.Items.Insert(groupPinned.Items.Count, lastItem);
                    // Refreshes the pin glyphs to match the new state.
                    this.UpdateDocumentFileItemPinState(file, lastItem);
                }
            }
            else
            { // move from pinned to not pinned category
              // find and remove group and item from pinned group

                if (groupPinned.Files.Contains(file))
                {
                    groupPinned.Files.Remove(file);

                    var lastItem = groupPinned.Items.FirstOrDefault(x => x.Tag == file);
                    groupPinned.Items.Remove(lastItem);
                    this.listBoxDocuments.Items.Remove(lastItem);

                    if (groupPinned.Items.Count == 0)
                        this.listBoxDocuments.Items.Remove(groupPinned.GroupItem);

                    // add to last week group
                    groupLastWeek.Files.Add(file);
                    groupLastWeek.Items.Add(lastItem);

                    // Index where the LastWeek section starts: the remaining pinned rows plus
                    // their header, if any remain. With two pinned rows left, shift is 3. With
                    // none left, the pinned header was removed and shift stays 0.
                    int shift = groupPinned.Items.Count;
                    if (shift > 0)
                        shift++;

                    // recreate last week group if it's not exists
                    if (!this.listBoxDocuments.Items.Contains(groupLastWeek.GroupItem))
                    {
                        this.listBoxDocuments.Items.Insert(shift, groupLastWeek.GroupItem);
                    }

                    // add item to group
                    this.listBoxDocuments.Items.Insert(shift + 1, lastItem);
                    this.UpdateDocumentFileItemPinState(file, lastItem);
                }
            }
        }

        /// <summary>
        /// Only LastWeek and Older are scanned. Removal targets StiRecent.Current.RecentFiles while
        /// the loop enumerates group.Files, so the enumerated lists are not changed mid-loop.
        /// </summary>
        private void ClearUnpinnedDocuments()
        {
            bool raise = false;

            foreach (var group in new StiRecentFileGroup[] { groupLastWeek, groupOlder })
            {
                foreach (var file in group.Files)
                {
                    if (!file.IsPinned)
                    {
                        raise = true;
                        StiRecent.Current.RecentFiles.Remove(file);
                    }
                }
            }

            // Saves and raises the change notification only when something was removed. This
            // method does not touch the list box or the group collections.
            if (raise)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFilesChanged();
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Clears the flag before awaiting, so a second Loaded during the fill does not start
        /// another fill.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;

                await this.FillDocumentsAsync();
            }
        }

        private void ItemDocument_PinChanged(object sender, EventArgs e)
        {
            this.RevertDocumentPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        /// <summary>
        /// Opens the selected row only when the release point lies within that row's own bounds,
        /// measured from the row's top-left corner. The refreshed DateModified is saved before the
        /// file is opened.
        /// </summary>
        private void ListBoxDocuments_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFile file))
                return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            var mousePosition = e.GetPosition(item);

            if (rect.Contains(mousePosition))
            {
                var recentFile = ((StiRecentFile)item.Tag);
                recentFile.DateModified = DateTime.Now; // refresh modified time
                StiRecent.Current.Save();

                this.rootControl.OpenFile(recentFile.Path);
            }
        }

        /// <summary>
        /// With no document row selected, for example on a header, every action is disabled and
        /// both pin items are hidden. Otherwise only the pin or the unpin item is visible, to match
        /// the file's state.
        /// </summary>
        private void ContextMenuDocuments_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFile file))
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
                var f = (StiRecentFile)item.Tag;

                this.menuItemDocumentsOpen.IsEnabled = true;
                this.menuItemDocumentsDeleteFile.IsEnabled = true;
                this.menuItemDocumentsCopyPathToClipboard.IsEnabled = true;

                this.menuItemDocumentsPinToList.Visibility = Stimulsoft.Controls.Wpf.Extensions.ToVisibility(!f.IsPinned);
                this.menuItemDocumentsUnpinFromList.Visibility = Stimulsoft.Controls.Wpf.Extensions.ToVisibility(f.IsPinned);

                this.menuItemDocumentsPinToList.IsEnabled = true;
                this.menuItemDocumentsUnpinFromList.IsEnabled = true;

                this.menuItemDocumentsRemoveFromList.IsEnabled = true;
                this.menuItemDocumentsClearUnpinnedItems.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same as opening by mouse: the date is refreshed and saved, then the path goes to the
        /// root control.
        /// </summary>
        private void MenuItemDocumentsOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile file)
            {
                var recentFile = ((StiRecentFile)item.Tag);
                recentFile.DateModified = DateTime.Now; // refresh modified time
                StiRecent.Current.Save();

                this.rootControl.OpenFile(recentFile.Path);
            }
        }

        private void MenuItemDocumentsDeleteFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile file)
            {
                this.TryDeleteFileDocument((StiRecentFile)item.Tag);
            }
        }

        /// <summary>
        /// Clipboard errors are swallowed; WPF's Clipboard.SetText can throw when another process
        /// holds the clipboard.
        /// </summary>
        private void MenuItemDocumentsCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile file)
            {
                try
                {
                    Clipboard.SetText((item.Tag as StiRecentFile).Path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Both Pin and Unpin menu items share this handler, since the action is a toggle.
        /// </summary>
        private void MenuItemDocumentsPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RevertDocumentPinStateDocument(this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        private void MenuItemDocumentsRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.RemoveFromList(this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem);
        }

        private void MenuItemDocumentsClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.ClearUnpinnedDocuments();
        }

        #endregion

        /// <summary>
        /// Localize and DoScaling run after InitializeComponent because they set named XAML
        /// elements. The groups are built after that, with their header texts set directly.
        /// </summary>
        public StiOpenRecentDocumentsUserControl(StiRibbon22OpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.Localize();
            this.DoScaling();

            this.groupPinned = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "Pinned") }
            };

            this.groupLastWeek = new StiRecentFileGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "LastWeek") }
            };

            this.groupOlder = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem { Text = StiLocalization.Get("RecentFiles", "Older") }
            };

            this.Loaded += This_Loaded;
        }
    }
}
