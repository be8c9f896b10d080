/*
 * Shows the user's desktop, documents and downloads folders and every ready drive as a list, and
 * hands the path of the chosen entry to the owning save-as control's SaveToLocalFolder. The
 * constructor stores that owner, sets the menu captions and hooks Loaded, and the list is filled
 * on the first Loaded only. Each list entry keeps its StiRecentFileStructureItem in Tag, and every
 * handler reads the path back from the selected entry. A context menu offers the same save action
 * and copying the path to the clipboard.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.RecentFiles;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;


namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiSaveAsThisPCUserControl.xaml
    /// </summary>
    public partial class StiSaveAsThisPCUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owner that receives save requests; set once in the constructor and used by the mouse-up
        /// and Save menu handlers.
        /// </summary>
        private StiRibbon22SaveAsUserControl rootControl;
        #endregion
        
        #region Methods
        public void Localize()
        {
            this.menuItemSave.Header = StiLocalization.Get("Buttons", "Save");
            this.menuItemCopyPathToClipboard.Header = StiLocalization.Get("RecentFiles", "CopyPathToClipboard");
        }

        private void FillItems()
        {
            // Clearing first keeps a repeated fill from doubling the entries.
            this.listBoxFolders.Items.Clear();
            
            var desktopDir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
            var documentsDir = new DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
            // The folder comes from StiRecentFileStructure.GetPath with a fixed identifier string
            // rather than from Environment.SpecialFolder.
            var downloadsDir = new DirectoryInfo(StiRecentFileStructure.GetPath("{374DE290-123F-4565-9164-39C4925E467B}"));

            var dirs = new[]
            {
                new StiRecentFileStructureItem { Name = desktopDir.Name, Path = desktopDir.FullName, IsFolder = true },
                new StiRecentFileStructureItem { Name = documentsDir.Name, Path = documentsDir.FullName, IsFolder = true },
                new StiRecentFileStructureItem { Name = downloadsDir.Name, Path = downloadsDir.FullName, IsFolder = true }
            };

            foreach (var dir in dirs)
            {
                var item = CreateFolderItem(dir);
                this.listBoxFolders.Items.Add(item);
            }

            // Drives are added after the three folders, so the folders always head the list.
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                // Drives that are not ready are skipped, which also keeps VolumeLabel from being
                // read on them, since DriveInfo throws there.
                if (drive.IsReady)
                {
                    var dir = new StiRecentFileStructureItem
                    {
                        Name = drive.Name,
                        Path = drive.RootDirectory.FullName,
                        VolumeLabel = drive.VolumeLabel,
                        DriveType = drive.DriveType,
                        IsFolder = true
                    };
                    var item = CreateFolderItem(dir);
                    this.listBoxFolders.Items.Add(item);
                }
            }
        }

        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentFileStructureItem dir)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Folder()),
                Tag = dir,
                ToolTip = new StiToolTip
                {
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = dir.Path,
                        TextWrapping = System.Windows.TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Right
                }
            };

            var dirName = dir.Name;
            // Drive names carry a trailing backslash, so "C:\" becomes "C:" before it is shown.
            if (dirName.EndsWith("\\")) dirName = dirName.Substring(0, dirName.Length - 1);

            // With label "System" and name "C:\" the text is "System (C:)". The three folders have
            // no label and the default DriveType of Unknown, so they show just their name.
            if (!string.IsNullOrEmpty(dir.VolumeLabel))
            {
                item.Text = dir.VolumeLabel + " (" + dirName + ")";
            }
            else
            {
                // An unlabeled fixed drive is shown through the localized LocalDisk format with
                // the trimmed name, while other unlabeled drive types show only the name.
                item.Text = dir.DriveType == DriveType.Fixed ? string.Format(StiLocalization.Get("RecentFiles", "LocalDisk"), dirName) : dirName;
            }

            return item;
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree; unhooking here
            // keeps the list from being rebuilt each time.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            this.FillItems();
        }

        private void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var fileItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (fileItem == null) return;

            // The mouse position is taken relative to the selected entry, so a release outside its
            // bounds, such as on empty list space, does not save.
            var mousePt = e.GetPosition(fileItem);
            var itemRect = new Rect(0, 0, fileItem.ActualWidth, fileItem.ActualHeight);

            if (itemRect.Contains(mousePt))
            {
                var item = fileItem.Tag as StiRecentFileStructureItem;
                this.rootControl.SaveToLocalFolder(item.Path);
            }
        }
        
        private void MenuItemSave_Click(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops the click from bubbling to parent handlers.
            e.Handled = true;

            var fileItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (fileItem == null) return;

            var item = fileItem.Tag as StiRecentFileStructureItem;
            this.rootControl.SaveToLocalFolder(item.Path);
        }

        private void MenuItemCopyPathToClipboard_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var fileItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (fileItem == null) return;

            var item = fileItem.Tag as StiRecentFileStructureItem;
            try
            {
                // Clipboard errors are swallowed, so a failed copy leaves the clipboard unchanged
                // without an error.
                Clipboard.SetText(item.Path);
            }
            catch
            {
            }
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var fileItem = this.listBoxFolders.SelectedItem as Ribbon22FileStructureListBoxItem;
            // With nothing selected both commands are disabled, since their handlers would have no
            // path to use.
            if (fileItem == null)
            {
                this.menuItemSave.IsEnabled = false;
                this.menuItemCopyPathToClipboard.IsEnabled = false;
                return;
            }

            this.menuItemSave.IsEnabled = true;
            this.menuItemCopyPathToClipboard.IsEnabled = true;
        }
        #endregion

        public StiSaveAsThisPCUserControl(StiRibbon22SaveAsUserControl rootControl)
        {
            this.InitializeComponent();

            this.rootControl = rootControl;

            // Localize runs after InitializeComponent because the menu items it sets only exist
            // once the XAML is loaded.
            this.Localize();

            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
    }
}
