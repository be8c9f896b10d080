/*
 * Shows the recent-files list of a ribbon Open page as a list box split into Pinned, Last week and
 * Older sections, each headed by its group's header row. FillDocumentsAsync rebuilds the whole
 * list from StiRecent.Current. Pin, remove and delete actions edit the list box and the three
 * groups in place so they stay in step, and each group keeps its files and their rows in two
 * parallel lists. The Loaded handler chooses between a full rebuild, flagged by NeedToUpdate, and
 * a lighter pass that drops rows whose local files have vanished. Opening a file, by a click or
 * from the context menu, is handed to the root control's ribbon menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Clipboard = System.Windows.Clipboard;
using System.IO;
using System.Diagnostics;
using Path = System.IO.Path;
using System.Threading.Tasks;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiOpenRecentDocumentsUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Starts true so the first Loaded event builds the list; DoScaling sets it again to force
        /// a rebuild, and FillDocumentsAsync clears it as soon as it starts.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;

        /// <summary>
        /// Owner page; its RibbonMenu supplies the designer control passed to the display callback
        /// and performs the open and message actions.
        /// </summary>
        StiRibbonOpenUserControl rootControl;
        /// <summary>
        /// Each group keeps its files and their list rows in parallel lists, plus a header row that
        /// sits in the list box only while the group has rows.
        /// </summary>
        private StiRecentFileGroup groupPinned;
        /// <summary>
        /// Unpinned files whose date is within the last seven days.
        /// </summary>
        private StiRecentFileGroup groupLastWeek;
        /// <summary>
        /// Unpinned files dated earlier than that.
        /// </summary>
        private StiRecentFileGroup groupOlder;
        #endregion

        #region Methods
        public StiOpenRecentDocumentsUserControl(StiRibbonOpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;
            // Localize runs here before the three groups are created, which is why it null-checks
            // them.
            this.Localize();
            this.DoScaling();

            // These three context menu entries are shown or hidden once, from global recent-file
            // options; ContextMenuDocuments_Opened later only enables or disables them.
            this.menuItemDocumentsDeleteFile.Visibility = StiRecentOptions.ShowDeleteFileInContextMenu.ToVisibility();
            this.menuItemDocumentsCopyPathToClipboard.Visibility = StiRecentOptions.ShowCopyPathToClipboardInContextMenu.ToVisibility();
            this.menuItemDocumentsOpenContainingFolder.Visibility = StiRecentOptions.ShowOpenContainingFolderInContextMenu.ToVisibility();

            // Header rows are created once and reused across rebuilds, so the Contains checks on
            // the list box find them by reference.
            this.groupPinned = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Pinned,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Pinned")
                }
            };
            this.groupLastWeek = new StiRecentFileGroup
            {
                Group = StiRecentGroup.LastWeek,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "LastWeek")
                }
            };
            this.groupOlder = new StiRecentFileGroup
            {
                Group = StiRecentGroup.Older,
                GroupItem = new Ribbon22RecentDocumentGroupListBoxItem
                {
                    Text = StiLocalization.Get("RecentFiles", "Older")
                }
            };

            // Filling waits for Loaded, so the list is rebuilt or refreshed whenever the control
            // is loaded into the visual tree.
            this.Loaded += This_Loaded;
        }

        public void Localize()
        {
            this.labelHeaderName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            this.labelHeaderDateModified.Text = StiLocalization.Get("RecentFiles", "DateModified");

            this.menuItemDocumentsOpen.Header = Base.Localization.Loc.Get("Buttons", "Open");
            this.menuItemDocumentsDeleteFile.Header = Base.Localization.Loc.Get("Cloud", "DeleteFile");
            this.menuItemDocumentsCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
            this.menuItemDocumentsPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
            this.menuItemDocumentsUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
            this.menuItemDocumentsRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
            this.menuItemDocumentsClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");
            this.menuItemDocumentsOpenContainingFolder.Header = StiLocalization.Get("Buttons", "OpenContainingFolder");

            // The guards matter on the constructor's call, which comes before the groups exist;
            // later calls also relabel the reused header rows.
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
            // Only marks the list as stale; the rows are rebuilt on the next Loaded event, not
            // here.
            this.NeedToUpdate = true;
        }

        internal async Task FillDocumentsAsync()
        {
            // Cleared first, so a Loaded event that arrives during the awaits below runs
            // UpdateFilesState instead of starting a second fill.
            this.NeedToUpdate = false;

            // The list box and both parallel lists of every group are emptied before the recent
            // files are read again.
            this.listBoxDocuments.Items.Clear();

            this.groupPinned.Files.Clear();
            this.groupPinned.Items.Clear();

            this.groupLastWeek.Files.Clear();
            this.groupLastWeek.Items.Clear();

            this.groupOlder.Files.Clear();
            this.groupOlder.Items.Clear();

            var files = StiRecent.Current.RecentFiles;
            int counter = 0;
            foreach (StiRecentFile file in files)
            {
                // The display callback decides whether the file is shown and supplies the path,
                // name and date the row displays. Only files it reports as Visible get a row.
                var args = StiRecentOptions.InvokeDisplayRecentFileInDesigner(this.rootControl.RibbonMenu.GetDesignerControl(), file);
                if (args.Visible)
                {
                    var item = CreateDocumentItem(file, args);
                    // Rows go into three contiguous sections in the order Pinned, Last week,
                    // Older, whatever order the files arrive in.
                    if (file.IsPinned)
                    {
                        this.groupPinned.Files.Add(file);
                        this.groupPinned.Items.Add(item);
                        if (!this.listBoxDocuments.Items.Contains(this.groupPinned.GroupItem))
                        {
                            this.listBoxDocuments.Items.Insert(0, this.groupPinned.GroupItem);
                        }
                        // The pinned header is at index 0, so the n-th pinned row goes to index n;
                        // for example, the second pinned file is inserted at 2, right after the
                        // first.
                        this.listBoxDocuments.Items.Insert(this.groupPinned.Items.Count, item);
                    }
                    else if (file.DateModified >= DateTime.Now.AddDays(-7))
                    {
                        // Unpinned files dated within seven days of now land here; anything older
                        // goes to the Older section.
                        this.groupLastWeek.Files.Add(file);
                        this.groupLastWeek.Items.Add(item);
                        // The offset skips the pinned section, counting its header only when it
                        // exists. With two pinned files the list starts [header, p1, p2], so the
                        // offset is 3, the Last week header goes to 3 and its first row to 4.
                        int offset = this.groupPinned.Items.Count;
                        if (offset > 0)
                        {
                            offset++;
                        }
                        if (!this.listBoxDocuments.Items.Contains(this.groupLastWeek.GroupItem))
                        {
                            this.listBoxDocuments.Items.Insert(offset, this.groupLastWeek.GroupItem);
                        }
                        this.listBoxDocuments.Items.Insert(offset + this.groupLastWeek.Items.Count, item);
                    }
                    else
                    {
                        // Older is the last section, so its header and rows are simply appended.
                        this.groupOlder.Files.Add(file);
                        this.groupOlder.Items.Add(item);
                        if (!this.listBoxDocuments.Items.Contains(this.groupOlder.GroupItem))
                        {
                            this.listBoxDocuments.Items.Add(this.groupOlder.GroupItem);
                        }
                        this.listBoxDocuments.Items.Add(item);
                    }

                    // On every tenth visible file the loop awaits a short delay, which hands
                    // control back to the dispatcher so the UI stays responsive while a long list
                    // fills.
                    counter++;
                    if (counter == 10)
                    {
                        counter = 0;
                        await Task.Delay(1);
                    }
                }
            }
        }

        private void UpdateDocumentFileItemPinState(StiRecentFile file, Ribbon22RecentDocumentListBoxItem item)
        {
            // Pinned rows show the pinned image at rest and the unpinned image when selected;
            // unpinned rows show no pin image until selected.
            if (file.IsPinned)
            {
                item.PinImageNormal = Images.StiControlsWpfImages.Ribbon22.Pinned().ToImage();
                item.PinImageSelected = Images.StiControlsWpfImages.Ribbon22.Unpinned().ToImage();
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = Images.StiControlsWpfImages.Ribbon22.Pinned().ToImage();
            }
        }

        private Ribbon22RecentDocumentListBoxItem CreateDocumentItem(StiRecentFile file, StiDisplayRecentFileEventArgs e)
        {
            // The shown path uses the simplified form with » separators, and for cloud and Google
            // Drive files everything up to and including the first "] " is cut off.
            string path = StiRecentFilesSpecialFolderHelper.GetSimplifiedPath(e.Path).Replace("\\", " » ");
            if (file.IsCloud || file.IsGoogleDrive)
            {
                var index = path.IndexOf("] ");
                if (index != -1)
                    path = path.Substring(index + 2);
            }

            // The tooltip keeps the full, unsimplified path with the same separator and prefix
            // handling. For example, "[X] Folder\File" becomes "[X] Folder » File" and then
            // "Folder » File".
            string tooltip = e.Path.Replace("\\", " » ");
            if (file.IsCloud || file.IsGoogleDrive)
            {
                var index = tooltip.IndexOf("] ");
                if (index != -1)
                    tooltip = tooltip.Substring(index + 2);
            }

            // Tag links the row back to its StiRecentFile, and every handler and group lookup
            // finds the file through it. The title drops the extension from the display name.
            var item = new Ribbon22RecentDocumentListBoxItem
            {
                Tag = file,
                Text = Path.GetFileNameWithoutExtension(e.DisplayName),
                Path = path,
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = tooltip,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2),
                    }
                },
            };

            // Date text is filled only when the callback asks for it; otherwise DateModified is
            // left unset.
            if (e.ShowDateModified)
                item.DateModified = e.DateModified.ToShortDateString() + " " + e.DateModified.ToShortTimeString();

            if (file.IsCloud)
            {
                // Cloud files pick a dashboard or report icon from their cloud key, and Google
                // Drive files use the report icon. Local files follow their content type, and a
                // type other than the three listed leaves Icon unset.
                item.Icon = StiDashboardRecentHelper.ContainsDbs(file.CloudKey) ?
                    Images.StiControlsWpfImages.Files.DashboardCloudFile().ToImage() :
                    Images.StiControlsWpfImages.Files.ReportCloudFile().ToImage();
            }
            else if (file.IsGoogleDrive)
            {
                item.Icon = Images.StiControlsWpfImages.Files.ReportFile().ToImage();
            }
            else
            {
                switch (file.ContentType)
                {
                    case StiReportContentType.Dashboard:
                        item.Icon = Images.StiControlsWpfImages.Files.DashboardFile().ToImage();
                        break;

                    case StiReportContentType.Report:
                        item.Icon = Images.StiControlsWpfImages.Files.ReportFile().ToImage();
                        break;

                    case StiReportContentType.Form:
                        item.Icon = Images.StiControlsWpfImages.Files.Forms().ToImage();
                        break;
                }
            }

            // Clicking the row's pin raises PinChanged, which toggles the pin through
            // RevertDocumentPinStateDocument, as the context menu does.
            item.PinChanged += ItemDocument_PinChanged;
            // These are the same images that UpdateDocumentFileItemPinState sets after a toggle.
            if (file.IsPinned)
            {
                item.PinImageNormal = Images.StiControlsWpfImages.Ribbon22.Pinned().ToImage();
                item.PinImageSelected = Images.StiControlsWpfImages.Ribbon22.Unpinned().ToImage();
            }
            else
            {
                item.PinImageNormal = null;
                item.PinImageSelected = Images.StiControlsWpfImages.Ribbon22.Pinned().ToImage();
            }

            return item;
        }

        private void TryDeleteFileDocument(StiRecentFile file)
        {
            try
            {
                // Disk errors are swallowed, so the entry still leaves the list and the recent
                // store even if the file could not be deleted.
                if (File.Exists(file.Path)) File.Delete(file.Path);
            }
            catch
            {
            }

            // The loop stops at the first group that holds the file.
            StiRecentFileGroup[] groups = new StiRecentFileGroup[] {
                        this.groupPinned,
                        this.groupLastWeek,
                        this.groupOlder
                    };

            foreach (var group in groups)
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);
                    var item = group.Items.FirstOrDefault(x => x.Tag == file);
                    group.Items.Remove(item);
                    this.listBoxDocuments.Items.Remove(item);

                    // An emptied section also loses its header row.
                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                    {
                        this.listBoxDocuments.Items.Remove(group.GroupItem);
                    }

                    break;
                }
            }

            // This passes true for the single file. ClearUnpinnedDocuments instead passes false
            // for each file and then saves and raises the change event itself.
            StiRecent.Current.RemoveFile(file, true);
        }
        /// <summary>
        /// Does the same list and group bookkeeping as TryDeleteFileDocument but leaves the file on
        /// disk alone.
        /// </summary>
        private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
        {
            // Rows without a StiRecentFile tag, such as headers, are ignored.
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            var file = (item.Tag as StiRecentFile);

            StiRecentFileGroup[] groups = new StiRecentFileGroup[] {
                        this.groupPinned,
                        this.groupLastWeek,
                        this.groupOlder
                    };

            foreach (var group in groups)
            {
                if (group.Files.Contains(file))
                {
                    group.Files.Remove(file);
                    var groupItem = group.Items.FirstOrDefault(x => x.Tag == file);
                    group.Items.Remove(groupItem);

                    this.listBoxDocuments.Items.Remove(groupItem);

                    if (group.Files.Count == 0 && this.listBoxDocuments.Items.Contains(group.GroupItem))
                    {
                        this.listBoxDocuments.Items.Remove(group.GroupItem);
                    }

                    break;
                }
            }

            StiRecent.Current.RemoveFile(file, true);
        }

        private void RevertDocumentPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
        {
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            var file = (item.Tag as StiRecentFile);
            // Toggling also stamps the file with the current time and saves at once, so a file
            // that is unpinned now counts as modified this week.
            file.IsPinned = !file.IsPinned;
            file.DateModified = DateTime.Now;
            StiRecent.Current.Save();

            // On a new pin, the row moves from whichever unpinned section holds it to the end of
            // the pinned section, reusing the same row object.
            if (file.IsPinned)
            {
                if (this.groupLastWeek.Files.Contains(file))
                {
                    this.groupLastWeek.Files.Remove(file);
                    var itemRemove = this.groupLastWeek.Items.FirstOrDefault(x => x.Tag == file);
                    if (itemRemove != null)
                    {
                        this.groupLastWeek.Items.Remove(itemRemove);
                        this.listBoxDocuments.Items.Remove(itemRemove);
                        // Removing the row can empty its old section, in which case that section's
                        // header goes too.
                        if (this.groupLastWeek.Items.Count == 0)
                        {
                            this.listBoxDocuments.Items.Remove(this.groupLastWeek.GroupItem);
                        }

                        this.groupPinned.Files.Add(file);
                        this.groupPinned.Items.Add(itemRemove);

                        if (!this.listBoxDocuments.Items.Contains(this.groupPinned.GroupItem))
                        {
                            this.listBoxDocuments.Items.Insert(0, this.groupPinned.GroupItem);
                        }
                        // The index equals the new pinned count because the header sits at 0; for
                        // example, the third pinned row lands at 3.
                        this.listBoxDocuments.Items.Insert(this.groupPinned.Items.Count, itemRemove);
                        // Swaps the pin images to match the new state.
                        UpdateDocumentFileItemPinState(file, itemRemove);
                    }
                }
                else if (this.groupOlder.Files.Contains(file))
                {
                    this.groupOlder.Files.Remove(file);
                    var itemRemove = this.groupOlder.Items.FirstOrDefault(x => x.Tag == file);
                    if (itemRemove != null)
                    {
                        this.groupOlder.Items.Remove(itemRemove);
                        this.listBoxDocuments.Items.Remove(itemRemove);
                        if (this.groupOlder.Items.Count == 0)
                        {
                            this.listBoxDocuments.Items.Remove(this.groupOlder.GroupItem);
                        }

                        this.groupPinned.Files.Add(file);
                        this.groupPinned.Items.Add(itemRemove);

                        if (!this.listBoxDocuments.Items.Contains(this.groupPinned.GroupItem))
                        {
                            this.listBoxDocuments.Items.Insert(0, this.groupPinned.GroupItem);
                        }
                        this.listBoxDocuments.Items.Insert(this.groupPinned.Items.Count, itemRemove);
                        UpdateDocumentFileItemPinState(file, itemRemove);
                    }
                }
            }
            else
            {
                // On an unpin, the row always goes to Last week, which its fresh timestamp
                // qualifies it for. It is placed directly under that section's header rather than
                // at its end.
                if (this.groupPinned.Files.Contains(file))
                {
                    this.groupPinned.Files.Remove(file);
                    var itemRemove = this.groupPinned.Items.FirstOrDefault(x => x.Tag == file);
                    if (itemRemove != null)
                    {
                        this.groupPinned.Items.Remove(itemRemove);
                        this.listBoxDocuments.Items.Remove(itemRemove);
                        if (this.groupPinned.Items.Count == 0)
                        {
                            this.listBoxDocuments.Items.Remove(this.groupPinned.GroupItem);
                        }

                        this.groupLastWeek.Files.Add(file);
                        this.groupLastWeek.Items.Add(itemRemove);

                        // Computed after the row has left the pinned group. If it was the only
                        // pinned row, the header is gone too and the offset is 0; otherwise the
                        // offset is the remaining pinned count plus one for the header.
                        int offset = this.groupPinned.Items.Count;
                        if (offset > 0)
                        {
                            offset++;
                        }

                        if (!this.listBoxDocuments.Items.Contains(this.groupLastWeek.GroupItem))
                        {
                            this.listBoxDocuments.Items.Insert(offset, this.groupLastWeek.GroupItem);
                        }
                        // offset + 1 is the slot just below the Last week header. For example,
                        // with one pinned row left the list is [P, p1, L, ...], the offset is 2
                        // and the row goes to 3.
                        this.listBoxDocuments.Items.Insert(offset + 1, itemRemove);
                        UpdateDocumentFileItemPinState(file, itemRemove);
                    }
                }
            }
        }

        private void ClearUnpinnedDocuments()
        {
            // Tracks whether anything was removed, so saving and notifying happen at most once.
            bool changed = false;

            StiRecentFileGroup[] groups = new StiRecentFileGroup[] {
                        this.groupLastWeek,
                        this.groupOlder
                    };

            foreach (var group in groups)
            {
                foreach (var file in group.Files)
                {
                    if (!file.IsPinned)
                    {
                        changed = true;
                        // Only the recent store changes here; no list box rows are touched. The
                        // single save and InvokeRecentFilesChanged follow the loop.
                        StiRecent.Current.RemoveFile(file, false);
                    }
                }
            }

            if (changed)
            {
                StiRecent.Current.Save();
                StiRecent.Current.InvokeRecentFilesChanged();
            }
        }

        public void UpdateFilesState()
        {
            // The index advances only when the current row stays, because removing a row shifts
            // the next one into slot i.
            for (int i = 0; i < this.listBoxDocuments.Items.Count;)
            {
                // Rows that are not document rows, such as group headers, are skipped.
                var item = this.listBoxDocuments.Items[i] as Ribbon22RecentDocumentListBoxItem;
                var file = item?.Tag as StiRecentFile;
                if (file == null)
                {
                    i++;
                    continue;
                }

                // Only local files are checked on disk, and only while the option to show existing
                // files alone is on.
                if (!file.IsCloud && !file.IsGoogleDrive && !File.Exists(file.Path) && StiRecentOptions.ShowOnlyExistingRecentFiles)
                {
                    this.listBoxDocuments.Items.Remove(item);
                    StiRecent.Current.RemoveFile(file, false);
                }
                else
                    i++;
            }
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // A pending rebuild comes first; otherwise the existing rows are kept and only rows
            // for vanished local files are dropped.
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;
                await this.FillDocumentsAsync();
            }
            else
            {
                this.UpdateFilesState();
            }
        }

        private void ItemDocument_PinChanged(object sender, EventArgs e)
        {
            // A pin click toggles the row that raised it, which may differ from the selected row.
            this.RevertDocumentPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
        }

        private async void ListBoxDocuments_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The click acts on the selected row, and only if the pointer is released inside that
            // row's bounds, measured in the row's own coordinates.
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item == null || !(item.Tag is StiRecentFile))
                return;

            Rect rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
            {
                var file = (StiRecentFile)item.Tag;
                // The file is moved to the top of the store and saved before the open starts,
                // whatever its outcome.
                StiRecent.Current.MoveToTop(file);
                StiRecent.Current.Save();

                // Cloud and Google Drive files skip the local existence check. Cloud opens take
                // the whole entry, while Google Drive opens take only its key.
                if (file.IsCloud)
                {
                    await this.rootControl.RibbonMenu.OpenCloudFileAsync(file);
                    return;
                }

                if (file.IsGoogleDrive)
                {
                    await this.rootControl.RibbonMenu.OpenGoogleDriveFileAsync(file.GoogleDriveKey);
                    return;
                }

                // A missing local file shows a not-found message with its path only while the
                // existing-files option is on; otherwise the open is attempted anyway.
                if (!File.Exists(file.Path) && StiRecentOptions.ShowOnlyExistingRecentFiles)
                {
                    this.rootControl.RibbonMenu.ShowMessage(string.Format(StiLocalization.Get("Errors", "FileNotFound"), file.Path));
                    return;
                }

                await this.rootControl.RibbonMenu.OpenFileAsync(file);
            }
        }

        private void ContextMenuDocuments_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // With no file row selected, every entry this method handles is disabled; the pin,
            // unpin and clear entries are left as they are.
            if (item == null || !(item.Tag is StiRecentFile))
            {
                this.menuItemDocumentsOpen.IsEnabled = false;
                this.menuItemDocumentsDeleteFile.IsEnabled = false;
                this.menuItemDocumentsCopyPathToClipboard.IsEnabled = false;
                this.menuItemDocumentsOpenContainingFolder.IsEnabled = false;
                this.menuItemDocumentsRemoveFromList.IsEnabled = false;
            }
            else
            {
                var file = (StiRecentFile)item.Tag;
                this.menuItemDocumentsOpen.IsEnabled = true;
                // Delete is unavailable for Google Drive files, and opening the containing folder
                // applies only to local files.
                this.menuItemDocumentsDeleteFile.IsEnabled = !file.IsGoogleDrive;
                this.menuItemDocumentsCopyPathToClipboard.IsEnabled = true;
                this.menuItemDocumentsOpenContainingFolder.IsEnabled = !file.IsCloud && !file.IsGoogleDrive;
                this.menuItemDocumentsRemoveFromList.IsEnabled = true;
            }
        }

        private async void MenuItemDocumentsOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                var file = (StiRecentFile)item.Tag;
                // Unlike a click on the row, this path stamps the current time instead of moving
                // the file to the top, and it does not check that a local file exists.
                file.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                if (file.IsCloud)
                {
                    await this.rootControl.RibbonMenu.OpenCloudFileAsync(file);
                    return;
                }

                if (file.IsGoogleDrive)
                {
                    await this.rootControl.RibbonMenu.OpenGoogleDriveFileAsync(file.GoogleDriveKey);
                    return;
                }

                await this.rootControl.RibbonMenu.OpenFileAsync(file);
            }
        }

        private void MenuItemDocumentsDeleteFile_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                var file = (StiRecentFile)item.Tag;
                TryDeleteFileDocument(file);
            }
        }

        private void MenuItemDocumentsOpenContainingFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                try
                {
                    var file = (StiRecentFile)item.Tag;
                    // Explorer's /select switch opens the folder with the file highlighted. The
                    // path is quoted so that spaces survive, and launch errors are ignored.
                    string argument = "/select, \"" + file.Path + "\"";
                    Process.Start("explorer.exe", argument);
                }
                catch
                {
                }
            }
        }

        private void MenuItemDocumentsCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            if (item != null && item.Tag is StiRecentFile)
            {
                try
                {
                    var file = (StiRecentFile)item.Tag;
                    // Clipboard access can throw when another process holds the clipboard; any
                    // exception is ignored.
                    Clipboard.SetText(file.Path);
                }
                catch
                {
                }
            }
        }

        private void MenuItemDocumentsPinUnpin_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // Does the same toggle as the row's pin button; a null selection or a header row is
            // ignored inside.
            this.RevertDocumentPinStateDocument(item);
        }

        private void MenuItemDocumentsRemoveFromList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            var item = this.listBoxDocuments.SelectedItem as Ribbon22RecentDocumentListBoxItem;
            // RemoveFromList ignores a null selection or a header row.
            this.RemoveFromList(item);
        }

        private void MenuItemDocumentsClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the recent store is cleared and notified here; no list rows are removed
            // directly.
            ClearUnpinnedDocuments();
        }
        #endregion
    }
}
