/*
 * Lists the places on this computer where a report can be saved: the desktop, the documents
 * folder, a recent-files folder and every drive that is ready. The user saves to a folder by
 * clicking it or by choosing a context-menu command. The constructor localizes the menu headers
 * and subscribes to Loaded, and the list is filled on the first load only. Each list item keeps
 * its folder description in Tag. The click and menu handlers read that back and pass the path
 * either to the owning save-as control's ribbon menu or to the clipboard.
 */
#region Usings

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
#endregion

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiSaveAsThisPCUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]    
	public partial class StiSaveAsThisPCUserControl : UserControl
	{
        #region Fields
		/// <summary>
		/// The owning save-as control, set by the constructor. Its RibbonMenu performs the actual
		/// save to a chosen folder.
		/// </summary>
		private StiRibbonSaveAsUserControl rootControl;
        #endregion

        #region Methods
        public void Localize()
        {            
            menuItemSave.Header = StiLocalization.Get("Buttons", "Save");
            menuItemCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
        }

        /// <summary>
        /// Reassigns the small folder icon to every item, for example after a scale change. The
        /// loop casts each entry to Ribbon22FileStructureListBoxItem, which holds because FillItems
        /// adds only that type.
        /// </summary>
        public void DoScaling()
        {
            foreach (Ribbon22FileStructureListBoxItem item in listBoxFolders.Items)
            {
                item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Small));
            }
        }

        /// <summary>
        /// Clears the list first so a repeated call does not duplicate entries. The special folders
        /// come first, in the order desktop, documents, recent files, and each is added only if its
        /// directory exists. Drives follow in the order DriveInfo.GetDrives returns them.
        /// </summary>
        private void FillItems()
        {
            listBoxFolders.Items.Clear();

            var documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            // This folder may not exist, so it is checked before use like the other two.
            var recentFilesDirPath = StiRecentFileStructure.GetPath("{374DE290-123F-4565-9164-39C4925E467B}");

            var list = new List<StiRecentFileStructureItem>();

            #region Desktop

            if (Directory.Exists(desktopPath))
            {
                var sti = new DirectoryInfo(desktopPath);
                list.Add(new StiRecentFileStructureItem() { Name = sti.Name, Path = sti.FullName, IsFolder = true });
            }

            #endregion

            #region Documents

            if (Directory.Exists(documentsPath))
            {
                var doc = new DirectoryInfo(documentsPath);
                list.Add(new StiRecentFileStructureItem() { Name = doc.Name, Path = doc.FullName, IsFolder = true });
            }

            #endregion

            #region Recent Files

            if (Directory.Exists(recentFilesDirPath))
            {
                var rec = new DirectoryInfo(recentFilesDirPath);
                list.Add(new StiRecentFileStructureItem() { Name = rec.Name, Path = rec.FullName, IsFolder = true });
            }

            #endregion

            foreach (var dir in list)
            {
                var item = CreateFolderItem(dir);
                listBoxFolders.Items.Add(item);
            }

            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                // Only ready drives are listed, because reading VolumeLabel or RootDirectory on a
                // drive that is not ready throws.
                if (drive.IsReady)
                {
                    var dir = new StiRecentFileStructureItem()
                    {
                        Name = drive.Name,
                        Path = drive.RootDirectory.FullName,
                        VolumeLabel = drive.VolumeLabel,
                        DriveType = drive.DriveType,
                        IsFolder = true
                    };

                    var item = CreateFolderItem(dir);
                    listBoxFolders.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Builds the caption from the name, volume label and drive type. For example, drive name
        /// "C:\" is trimmed to "C:". With the label "System" the text becomes "System (C:)". With
        /// no label, a fixed drive uses the localized LocalDisk format with "C:", and any other
        /// drive shows just "C:". Special folders have no label and keep the default drive type, so
        /// they show their plain folder name.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentFileStructureItem dir)
        {
            var item = new Ribbon22FileStructureListBoxItem()
            {
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Small)),
                Tag = dir,
                ToolTip = new StiToolTip()
                {
                    Content = new TextBlock() { FontSize = 11, Text = dir.Path, TextWrapping = TextWrapping.Wrap, MaxWidth = 350, Margin = new Thickness(2) },
                    Placement = PlacementMode.MousePoint
                }
            };

            var name = dir.Name;
            // Drive names end with a backslash, which would look odd inside the parentheses.
            if (name.EndsWith("\\")) name = name.Substring(0, name.Length - 1);

            if (!string.IsNullOrEmpty(dir.VolumeLabel))
                item.Text = dir.VolumeLabel + " (" + name + ")";

            else item.Text = dir.DriveType == DriveType.Fixed ? string.Format(StiLocalization.Get("RecentFiles", "LocalDisk"), name) : name;

            return item;
        }
        #endregion

        #region Handlers

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribes first, so the list is built only once even if the control is loaded
            // again.
            this.Loaded -= this.This_Loaded;
            this.FillItems();
        }

        /// <summary>
        /// Saves only when the button is released inside the bounds of the selected item, so
        /// releasing elsewhere does nothing. Afterwards the selection is cleared.
        /// </summary>
        private void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
            {
                var dir = (StiRecentFileStructureItem)item.Tag;
                rootControl.RibbonMenu.SaveToLocalFolder(dir.Path);

                listBoxFolders.SelectedItem = null;
            }
        }

        private void MenuItemSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Marks the routed event handled so it does not bubble further.
            e.Handled = true;

            var item = listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var dir = (StiRecentFileStructureItem)item.Tag;
            rootControl.RibbonMenu.SaveToLocalFolder(dir.Path);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            var item = listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null) return;

            var dir = (StiRecentFileStructureItem)item.Tag;

            try
            {
                // SetText can throw, for example while another process holds the clipboard. Any
                // exception is ignored so the menu command simply has no effect.
                Clipboard.SetText(dir.Path);
            }
            catch { }
        }

        /// <summary>
        /// Enables both commands only when an item is selected, which matches the null checks in
        /// their click handlers.
        /// </summary>
        private void ContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
            {
                menuItemSave.IsEnabled = false;
                menuItemCopyPathToClipboard.IsEnabled = false;
            }
            else
            {
                menuItemSave.IsEnabled = true;
                menuItemCopyPathToClipboard.IsEnabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Filling the folder list is deferred until Loaded, while the menu headers are localized
        /// at once.
        /// </summary>
        public StiSaveAsThisPCUserControl(StiRibbonSaveAsUserControl rootControl)
		{
			this.InitializeComponent();

            this.rootControl = rootControl;
            this.Localize();
            this.Loaded += this.This_Loaded;
        }
    }
}
