/*
 * Shows the recent-folders list of a save-as ribbon page, grouping folders from StiRecent.Current
 * into Pinned, LastWeek and Older sections, each led by a header item. FillFoldersAsync rebuilds
 * the whole list from the shared recent-folder store. It runs on Loaded or when the store raises
 * RecentFoldersChanged. The add, pin and remove methods patch the list in place, using index
 * arithmetic that depends on the section order. Every change to pin state or membership is saved
 * back to the store. Clicking an item or choosing Open either goes to a cloud folder or saves into
 * a local directory through the parent control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.IO;
using Stimulsoft.Controls.Wpf.Ribbon22;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Ribbon.Ribbon22
{
	public partial class StiSaveAsRecentFoldersUserControl : UserControl
	{
		#region Fields
		/// <summary>
		/// Parent save-as control; folder navigation is handed to it as either a cloud jump or a
		/// save into a local path.
		/// </summary>
		private StiRibbon22SaveAsUserControl rootControl;
        /// <summary>
        /// Each group holds a header item, its folders and their list items. The listbox keeps the
        /// order Pinned header and items, LastWeek header and items, Older header and items, and
        /// shows a header only while its group has items.
        /// </summary>
        private StiRecentFolderGroup groupPinned;
        private StiRecentFolderGroup groupLastWeek;
        private StiRecentFolderGroup groupOlder;
        /// <summary>
        /// True when the list is stale; the next Loaded event or fill clears it.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        /// <summary>
        /// Raised by every fill so that an earlier fill still yielding in its loop sees a newer
        /// number and stops adding items.
        /// </summary>
        private int fillVersion;
		#endregion

		#region Constructors
        public StiSaveAsRecentFoldersUserControl(StiRibbon22SaveAsUserControl rootControl)
        {
            InitializeComponent();
            this.rootControl = rootControl;
			// Localize runs before the groups exist, so its group-header lines must tolerate null
			// groups.
			Localize();

			StiRecent.Current.RecentFoldersChanged += new EventHandler(Current_RecentFoldersChanged);
			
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

			this.Loaded += new RoutedEventHandler(This_Loaded);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Applies localized texts to the context-menu items and, once they exist, to the three
        /// group headers, so it can be called again to refresh them.
        /// </summary>
        public void Localize()
		{
			this.menuItemFoldersOpen.Header = StiLocalization.Get("Buttons", "Open");
			this.menuItemFoldersCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");

			this.menuItemFoldersPinToList.Header = StiLocalization.Get("RecentFiles", "PinToList");
			this.menuItemFoldersUnpinFromList.Header = StiLocalization.Get("RecentFiles", "UnpinFromList");
			this.menuItemFoldersRemoveFromList.Header = StiLocalization.Get("RecentFiles", "RemoveFromList");
			this.menuItemFoldersClearUnpinnedItems.Header = StiLocalization.Get("RecentFiles", "ClearUnpinnedItems");

			if (groupPinned != null && groupPinned.GroupItem != null) groupPinned.GroupItem.Text = StiLocalization.Get("RecentFiles", "Pinned");
			if (groupLastWeek != null && groupLastWeek.GroupItem != null) groupLastWeek.GroupItem.Text = StiLocalization.Get("RecentFiles", "LastWeek");
			if (groupOlder != null && groupOlder.GroupItem != null) groupOlder.GroupItem.Text = StiLocalization.Get("RecentFiles", "Older");
		}

        /// <summary>
        /// Rebuilds the list from scratch. Folders are sorted into groups, each group is ordered
        /// newest first, and each non-empty group gets its header followed by its items.
        /// </summary>
        internal async Task FillFoldersAsync()
        {
			this.NeedToUpdate = false;
			// Capture this fill's number; any later fill makes it stale.
			int version = ++fillVersion;

			this.listBoxFolders.Items.Clear();
			groupPinned.Folders.Clear();
			groupPinned.Items.Clear();
			groupLastWeek.Folders.Clear();
			groupLastWeek.Items.Clear();
			groupOlder.Folders.Clear();
			groupOlder.Items.Clear();

			// Cutoff one week back: with now at 10 March 12:00, an unpinned folder modified 3
			// March 12:00 or later goes to LastWeek, and an earlier one goes to Older.
			DateTime dateNow = DateTime.Now.AddDays(-7);
            foreach (var recent in StiRecent.Current.RecentFolders)
            {
				// Pinned status wins over date, so a pinned folder never appears in LastWeek or
				// Older.
				if (recent.IsPinned)
                {
					groupPinned.Folders.Add(recent);
				}
                else
                {
					if (recent.DateModified >= dateNow)
					{
						groupLastWeek.Folders.Add(recent);
					}
					else
					{
						groupOlder.Folders.Add(recent);
					}
				}
			}

			// Each group list is replaced by a sorted copy, newest DateModified first.
			groupPinned.Folders = groupPinned.Folders.OrderByDescending(x => x.DateModified).ToList();
			groupLastWeek.Folders = groupLastWeek.Folders.OrderByDescending(x => x.DateModified).ToList();
			groupOlder.Folders = groupOlder.Folders.OrderByDescending(x => x.DateModified).ToList();


			// The counter runs across all three groups, so the yield happens after every tenth
			// item added in total, not per group.
			int i = 0;
			if (groupPinned.Folders.Count > 0)
			{
				this.listBoxFolders.Items.Add(groupPinned.GroupItem);

				foreach (var recent in groupPinned.Folders)
				{
					var item = CreateFolderItem(recent);

					groupPinned.Items.Add(item);
					this.listBoxFolders.Items.Add(item);

					if (++i == 10)
					{
						i = 0;
						// Yielding lets the UI stay responsive on long lists; after resuming, a
						// newer fill means this one abandons its partial result.
						await Task.Delay(1);
						if (version != fillVersion) return;
					}
				}
			}

			if (groupLastWeek.Folders.Count > 0)
			{
				this.listBoxFolders.Items.Add(groupLastWeek.GroupItem);

				foreach (var recent in groupLastWeek.Folders)
				{
					var item = CreateFolderItem(recent);

					groupLastWeek.Items.Add(item);
					this.listBoxFolders.Items.Add(item);

					if (++i == 10)
					{
						i = 0;
						await Task.Delay(1);
						if (version != fillVersion) return;
					}
				}
			}

			if (groupOlder.Folders.Count > 0)
			{
				this.listBoxFolders.Items.Add(groupOlder.GroupItem);

				foreach (var recent in groupOlder.Folders)
				{
					var item = CreateFolderItem(recent);

					groupOlder.Items.Add(item);
					this.listBoxFolders.Items.Add(item);

					if (++i == 10)
					{
						i = 0;
						await Task.Delay(1);
						if (version != fillVersion) return;
					}
				}
			}
		}

		/// <summary>
		/// Inserts one folder without a rebuild. Pinned folders go to the end of the Pinned
		/// section, and all others go to the top of LastWeek. A null folder is ignored.
		/// </summary>
		internal void AddRecentItem(StiRecentFolder folder)
		{
			if (folder == null)return;

			if (folder.IsPinned)
			{
				if (groupPinned.Folders.Count == 0)
				{
					this.listBoxFolders.Items.Insert(0, groupPinned.GroupItem);
				}

				groupPinned.Folders.Add(folder);
				var item = CreateFolderItem(folder);

				groupPinned.Items.Add(item);
				// Folders.Count now includes the new folder, and the header sits at 0: with two
				// pinned before, the count is 3 and the item lands at index 3, after the header
				// and the two existing items.
				this.listBoxFolders.Items.Insert(groupPinned.Folders.Count, item);
			}
			else
			{
				if (groupLastWeek.Folders.Count == 0)
				{
					// The LastWeek header follows the Pinned header and its items: with 3 pinned
					// it goes at index 4, with none at index 0.
					int groupIndex = groupPinned.Folders.Count > 0 ? groupPinned.Folders.Count + 1 : 0;
					this.listBoxFolders.Items.Insert(groupIndex, groupLastWeek.GroupItem);
				}

				groupLastWeek.Folders.Add(folder);
				var item = CreateFolderItem(folder);

				groupLastWeek.Items.Add(item);
				// Index just after the LastWeek header: 3 pinned gives 3+1+1 = 5, no pinned gives
				// 0+1 = 1.
				int index = groupPinned.Folders.Count;
				if (index > 0)
				{
					index++;
				}
				index++;
				this.listBoxFolders.Items.Insert(index, item);
			}
		}

		/// <summary>
		/// Builds the list item for a folder and keeps the folder in Tag, which the handlers use to
		/// find it again. The displayed path swaps backslashes for " » ", while the tooltip shows
		/// the raw path.
		/// </summary>
		private Ribbon22RecentDocumentListBoxItem CreateFolderItem(StiRecentFolder folder)
		{
			var item = new Ribbon22RecentDocumentListBoxItem
			{
				Tag = folder,
				Text = Path.GetFileNameWithoutExtension(folder.Name),
				Path = folder.Path.Replace(@"\", " » "),
				Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Folder()),
				DateModified = folder.DateModified.ToShortDateString() + " " + folder.DateModified.ToShortTimeString(),
				ToolTip = new StiToolTip
				{
					Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
					Content = new TextBlock
					{
						FontSize = 11d,
						Text = folder.Path,
						TextWrapping = TextWrapping.Wrap,
						MaxWidth = 350d,
						Margin = new Thickness(2d)
					}
				}
			};

			// The item's own pin button raises PinChanged, which toggles the pin state like the
			// context-menu command.
			item.PinChanged += ItemFolders_PinChanged;

			// Pinned items always show the pinned image and show the unpinned image when selected.
			// Unpinned items show no pin image until selected.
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

			return item;
		}

		/// <summary>
		/// Toggles the folder's pin state, saves it, and moves the existing list item between
		/// sections instead of rebuilding. A newly pinned item goes to the end of Pinned, and an
		/// unpinned one to the top of LastWeek.
		/// </summary>
		private void RevertFolderPinStateDocument(Ribbon22RecentDocumentListBoxItem item)
		{
			if (item == null || !(item.Tag is StiRecentFolder))return;

			var folder = (StiRecentFolder)item.Tag;
			folder.IsPinned = !folder.IsPinned;
			// Stamping now makes an unpinned folder belong in LastWeek, matching where it is
			// placed below, and puts it first in date order on the next fill.
			folder.DateModified = DateTime.Now;

			StiRecent.Current.Save();

			if (folder.IsPinned) //pined
			{
				if (groupLastWeek.Folders.Contains(folder))
				{
					groupLastWeek.Folders.Remove(folder);
					var itemCurrent = groupLastWeek.Items.FirstOrDefault(x => x.Tag == folder);
					groupLastWeek.Items.Remove(itemCurrent);
					this.listBoxFolders.Items.Remove(itemCurrent);

					// An emptied section loses its header, keeping the rule that headers appear
					// only over items.
					if (groupLastWeek.Items.Count == 0)
					{
						this.listBoxFolders.Items.Remove(groupLastWeek.GroupItem);
					}

					groupPinned.Folders.Add(folder);
					groupPinned.Items.Add(itemCurrent);

					if (!this.listBoxFolders.Items.Contains(groupPinned.GroupItem))
					{
						this.listBoxFolders.Items.Insert(0, groupPinned.GroupItem);
					}

					// The Pinned header is at 0, so after adding, Items.Count is the index just
					// past the last pinned item.
					this.listBoxFolders.Items.Insert(groupPinned.Items.Count, itemCurrent);

					UpdateFolderFileItemPinState(folder, itemCurrent);
				}
				else if (groupOlder.Folders.Contains(folder))
				{
					groupOlder.Folders.Remove(folder);
					var itemCurrent = groupOlder.Items.FirstOrDefault(x => x.Tag == folder);
					groupOlder.Items.Remove(itemCurrent);
					this.listBoxFolders.Items.Remove(itemCurrent);

					if (groupOlder.Items.Count == 0)
					{
						this.listBoxFolders.Items.Remove(groupOlder.GroupItem);
					}

					groupPinned.Folders.Add(folder);
					groupPinned.Items.Add(itemCurrent);

					if (!this.listBoxFolders.Items.Contains(groupPinned.GroupItem))
					{
						this.listBoxFolders.Items.Insert(0, groupPinned.GroupItem);
					}

					this.listBoxFolders.Items.Insert(groupPinned.Items.Count, itemCurrent);

					UpdateFolderFileItemPinState(folder, itemCurrent);
				}
			}
			else //unpined
			{
				if (groupPinned.Folders.Contains(folder))
				{
					groupPinned.Folders.Remove(folder);
					var itemCurrent = groupPinned.Items.FirstOrDefault(x => x.Tag == folder);
					groupPinned.Items.Remove(itemCurrent);
					this.listBoxFolders.Items.Remove(itemCurrent);

					if (groupPinned.Items.Count == 0)
					{
						this.listBoxFolders.Items.Remove(groupPinned.GroupItem);
					}

					groupLastWeek.Folders.Add(folder);
					groupLastWeek.Items.Add(itemCurrent);

                    // Position of the LastWeek header: the Pinned header plus its items, or 0 when
                    // Pinned is now empty.
                    var count = groupPinned.Items.Count;
                    if (count > 0)
					{
                        count++;
                    }

                    if (!this.listBoxFolders.Items.Contains(groupLastWeek.GroupItem))
					{
                        this.listBoxFolders.Items.Insert(count, groupLastWeek.GroupItem);
					}

					// Directly under the LastWeek header, so the just-unpinned folder shows first
					// in that section.
					this.listBoxFolders.Items.Insert(count + 1, itemCurrent);

					UpdateFolderFileItemPinState(folder, itemCurrent);
				}
			}
		}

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
		/// Removes a folder item from its group, the listbox and the shared store, then saves. The
		/// group header is dropped when it becomes empty.
		/// </summary>
		private void RemoveFromList(Ribbon22RecentDocumentListBoxItem item)
		{
			if (item == null || !(item.Tag is StiRecentFolder))return;

			var folder = (StiRecentFolder)item.Tag;

			var groups = new StiRecentFolderGroup[] { groupPinned, groupLastWeek, groupOlder };
            foreach (var group in groups)
            {
				if (group.Folders.Contains(folder))
				{
					group.Folders.Remove(folder);
					group.Items.Remove(item);
					if (group.Items.Count == 0)
						this.listBoxFolders.Items.Remove(group.GroupItem);
					// A folder sits in at most one group, so the search stops at the first match.
					break;
				}
			}
			this.listBoxFolders.Items.Remove(item);
			StiRecent.Current.RemoveFolder(folder);
			StiRecent.Current.Save();
		}
		
		/// <summary>
		/// Removes every unpinned folder of the LastWeek and Older groups from the shared store.
		/// The listbox is not edited here: raising RecentFoldersChanged triggers a rebuild through
		/// Current_RecentFoldersChanged.
		/// </summary>
		private void ClearUnpinnedFolders()
		{
			bool needToSave = false;

			var groups = new[] { groupLastWeek, groupOlder };
			foreach (var group in groups)
            {
				foreach (var folder in group.Folders)
                {
					if (!folder.IsPinned)
                    {
						needToSave = true;

						// Removal targets the store's list, not the group list being enumerated.
						StiRecent.Current.RecentFolders.Remove(folder);
					}
				}
			}

			
			if (needToSave)
            {
				StiRecent.Current.Save();
				// Save and notify only when something was removed.
				StiRecent.Current.InvokeRecentFoldersChanged();
			}
		}



		/// <summary>
		/// Cloud folders are opened through the parent. Local folders must exist on disk; otherwise
		/// an error box is shown and nothing is saved.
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
					CloudMessageBox.Show(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow(), "We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.",
					MessageBoxImage.Error);
					return;
				}

				this.rootControl.SaveToLocalFolder(folder.Path);
			}
		}
		#endregion

		#region Handlers
		/// <summary>
		/// The first load fills the list because NeedToUpdate starts true; later loads refill only
		/// after a change arrived while the control was not loaded.
		/// </summary>
		async void This_Loaded(object sender, RoutedEventArgs e)
		{
			if (NeedToUpdate)
			{
				NeedToUpdate = false;
				await FillFoldersAsync();
			}
		}

		void ItemFolders_PinChanged(object sender, EventArgs e)
		{
			RevertFolderPinStateDocument(sender as Ribbon22RecentDocumentListBoxItem);
		}

		/// <summary>
		/// Acts on the selected item only when the mouse is released inside its bounds. Group
		/// headers are never given a folder Tag, so they are ignored.
		/// </summary>
		private void ListBoxFolders_BeforeMouseUp(object sender, MouseButtonEventArgs e)
		{
			var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
			if (item == null || !(item.Tag is StiRecentFolder))return;

			if (new Rect(0, 0, item.ActualWidth, item.ActualHeight).Contains(e.GetPosition(item)))
			{
				var folder = (StiRecentFolder)item.Tag;
				GotoFolderInThisPC(folder);
			}
		}

        /// <summary>
        /// With no folder item selected, every command is disabled and both pin commands are
        /// hidden, including Clear unpinned items. Otherwise exactly one of Pin or Unpin is shown,
        /// matching the folder's state.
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
				var folder = (StiRecentFolder)item.Tag;
				this.menuItemFoldersOpen.IsEnabled = true;
				this.menuItemFoldersCopyPathToClipboard.IsEnabled = true;
				this.menuItemFoldersPinToList.Visibility = (!folder.IsPinned).ToVisibility();
				this.menuItemFoldersUnpinFromList.Visibility = (folder.IsPinned).ToVisibility();
				this.menuItemFoldersPinToList.IsEnabled = true;
				this.menuItemFoldersUnpinFromList.IsEnabled = true;
				this.menuItemFoldersRemoveFromList.IsEnabled = true;
				this.menuItemFoldersClearUnpinnedItems.IsEnabled = true;
			}
		}

		private void MenuItemFoldersOpen_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
			if (item != null && item.Tag is StiRecentFolder)
			{
				var folder = (StiRecentFolder)item.Tag;
				GotoFolderInThisPC(folder);
			}
		}

		private void MenuItemFoldersCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			var item = this.listBoxFolders.SelectedItem as Ribbon22RecentDocumentListBoxItem;
			if (item != null && item.Tag is StiRecentFolder)
			{
                // Any exception from the clipboard is swallowed, so a failed copy leaves the menu
                // click silent.
                try
                {
					var folder = (StiRecentFolder)item.Tag;
					Clipboard.SetText(folder.Path);
				}
                catch { }
			}
		}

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

		private void MenuItemFoldersClearUnpinnedItems_Click(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			ClearUnpinnedFolders();
		}

        /// <summary>
        /// Rebuilds at once while the control is on screen; otherwise it marks the list stale for
        /// the next Loaded event.
        /// </summary>
        private async void Current_RecentFoldersChanged(object sender, EventArgs e)
		{
			if (this.IsLoaded)
				await FillFoldersAsync();
			else
				NeedToUpdate = true;
		}
		#endregion
	}
}
