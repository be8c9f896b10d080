/*
 * Lists the places a report can be saved to on a Save As page: the desktop and documents folders,
 * a third folder looked up through StiRecentFileStructure, and then each logical drive that is
 * ready. Each entry is a list item whose Tag holds its StiRecentFileStructureItem. The list is
 * filled on the first Loaded event, not in the constructor. Releasing the mouse over the selected
 * item, or choosing Save from its context menu, passes that item's Path to the owning control's
 * SaveToLocalFolder. The other menu entry copies the path to the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiSaveAsThisPCUserControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSaveAsThisPCUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owning control that performs the actual save; every save action in this control ends in
        /// its SaveToLocalFolder.
        /// </summary>
        private StiMenuItem2013SaveAsUserControl rootControl;
        #endregion


        public StiSaveAsThisPCUserControl(StiMenuItem2013SaveAsUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            // Runs after InitializeComponent because it writes headers of menu items declared in
            // XAML, which only exist once the component is initialized.
            this.Localize();
            this.Loaded += this.This_Loaded;
        }

        /// <summary>
        /// Public, so the menu headers can be set again after construction.
        /// </summary>
        public void Localize()
        {
            this.menuItemSave.Header = Base.Localization.StiLocalization.Get("Buttons", "Save");
            this.menuItemCopyPathToClipboard.Header = Base.Localization.StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
        }

        private void FillItems()
        {
            // Clearing first keeps a repeated call from adding duplicate entries.
            this.listBoxFolders.Items.Clear();

            var desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // Resolved from a fixed key rather than a special folder; like the two folders above,
            // it is listed only if the directory exists.
            var myProjectsPath = Base.RecentFiles.StiRecentFileStructure.GetPath("{374DE290-123F-4565-9164-39C4925E467B}");

            //First step - fill fixed local directories
            var dirs = new System.Collections.Generic.List<Base.RecentFiles.StiRecentFileStructureItem>();
            // A folder whose path does not exist on this machine is left out of the list.
            if (System.IO.Directory.Exists(desktopPath))
            {
                var dirDesktop = new System.IO.DirectoryInfo(desktopPath);
                dirs.Add(new Base.RecentFiles.StiRecentFileStructureItem()
                {
                    Name = dirDesktop.Name,
                    Path = dirDesktop.FullName,
                    IsFolder = true
                });
            }
            if (System.IO.Directory.Exists(myDocumentsPath))
            {
                var dirMyDocuments = new System.IO.DirectoryInfo(myDocumentsPath);
                dirs.Add(new Base.RecentFiles.StiRecentFileStructureItem()
                {
                    Name = dirMyDocuments.Name,
                    Path = dirMyDocuments.FullName,
                    IsFolder = true
                });
            }
            if (System.IO.Directory.Exists(myProjectsPath))
            {
                var dirMyProjects = new System.IO.DirectoryInfo(myProjectsPath);
                dirs.Add(new Base.RecentFiles.StiRecentFileStructureItem()
                {
                    Name = dirMyProjects.Name,
                    Path = dirMyProjects.FullName,
                    IsFolder = true
                });
            }
            foreach (var dir in dirs)
            {
                var listBoxItem = this.CreateFolderItem(dir);
                this.listBoxFolders.Items.Add(listBoxItem);
            }

            //Second step - fill logical disks
            var drives = System.IO.DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                // Drives that are not ready are skipped, since reading VolumeLabel on such a drive
                // throws.
                if (drive.IsReady)
                {
                    // Drive entries also carry VolumeLabel and DriveType, which CreateFolderItem
                    // uses to build the display text; the folder entries above do not set them.
                    var dir = new Base.RecentFiles.StiRecentFileStructureItem()
                    {
                        Name = drive.Name,
                        Path = drive.RootDirectory.FullName,
                        VolumeLabel = drive.VolumeLabel,
                        DriveType = drive.DriveType,
                        IsFolder = true
                    };

                    var listBoxItem = this.CreateFolderItem(dir);
                    this.listBoxFolders.Items.Add(listBoxItem);
                }
            }
        }

        /// <summary>
        /// Builds a list item with a folder icon and a tooltip showing the full path at the mouse
        /// position. The source entry goes into Tag, where the mouse and menu handlers cast it
        /// back.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(Base.RecentFiles.StiRecentFileStructureItem dir)
        {
            var item = new Ribbon22FileStructureListBoxItem()
            {
                Icon = StiControlsWpfImages.Ribbon22.Folder(Base.StiImageSize.Large).ToImage(),
                Tag = dir,
                ToolTip = new StiToolTip()
                {
                    Content = new System.Windows.Controls.TextBlock()
                    {
                        FontSize = 11,
                        Text = dir.Path,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                }
            };

            var name = dir.Name;

            // Drive names end in a backslash, so "C:\" becomes "C:"; folder names pass through
            // unchanged.
            if (name.EndsWith("\\"))
                name = name.Substring(0, name.Length - 1);

            // A labelled drive shows as "Data (D:)". Without a label, a fixed drive's name is
            // inserted into the localized LocalDisk format, and any other entry shows its name
            // alone.
            if (!string.IsNullOrEmpty(dir.VolumeLabel))
                item.Text = dir.VolumeLabel + " (" + name + ")";
            else
                item.Text = dir.DriveType == System.IO.DriveType.Fixed
                    ? string.Format(Base.Localization.StiLocalization.Get("RecentFiles", "LocalDisk"), name)
                    : name;

            return item;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the list is built only once even if Loaded fires again when
            // the control is re-added to the visual tree.
            this.Loaded -= this.This_Loaded;
            this.FillItems();
        }

        private void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var listBoxItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (listBoxItem == null) return;

            var itemRect = new Rect(0, 0, listBoxItem.ActualWidth, listBoxItem.ActualHeight);
            // Saves only when the button is released inside the selected item's own bounds, so a
            // release elsewhere in the list does not start a save.
            if (itemRect.Contains(e.GetPosition(listBoxItem)))
            {
                var item = (Base.RecentFiles.StiRecentFileStructureItem)listBoxItem.Tag;
                this.rootControl.SaveToLocalFolder(item.Path);
            }
        }

        private void MenuItemSave_Click(object sender, RoutedEventArgs e)
        {
            // Marked handled before the selection check, so the click counts as handled even when
            // nothing is selected.
            e.Handled = true;

            var listBoxItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (listBoxItem == null) return;

            var item = (Base.RecentFiles.StiRecentFileStructureItem)listBoxItem.Tag;
            this.rootControl.SaveToLocalFolder(item.Path);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var listBoxItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (listBoxItem == null) return;

            var item = (Base.RecentFiles.StiRecentFileStructureItem)listBoxItem.Tag;

            try
            {
                // A clipboard failure ends the copy without any message to the user.
                Clipboard.SetText(item.Path);
            }
            catch //COM Exception
            {
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Runs each time the menu opens, so the enabled state of both entries follows the
            // current selection.
            var listBoxItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (listBoxItem == null)
            {
                //Disable context menu. No things to do!
                this.menuItemSave.IsEnabled = false;
                this.menuItemCopyPathToClipboard.IsEnabled = false;
                return;
            }
            this.menuItemSave.IsEnabled = true;
            this.menuItemCopyPathToClipboard.IsEnabled = true;
        }
    }
}
