#if NETCOREAPP || NET6_0_OR_GREATER
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Editor.Wpf.Controls;
using Stimulsoft.Editor.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;

#pragma warning disable CS4014 // Потому что этот вызов не ожидается, выполнение текущего метода продолжается до тех пор, пока вызов не будет завершен

#region StiProjectTemplate
namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22 {
    /// <summary>
    /// Interaction logic for StiOpenStimulsoftCloudUserControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiOpenStimulsoftCloudUserControl : UserControl {
        #region Properties
        internal bool NeedToUpdate { get; set; } = true;
        #endregion

        #region Fields
        private readonly StiMenuItem2013OpenFilesUserControl rootControl;
        private StiRecentCloudFileStructure cloudFileStructure;
        private bool lockCommands;
        private bool skipUpdateCurrentFolder;
        #endregion

        #region Constructor
        public StiOpenStimulsoftCloudUserControl(StiMenuItem2013OpenFilesUserControl rootControl) {
            InitializeComponent();

            this.rootControl = rootControl;

            this.cloudFileStructure = new StiRecentCloudFileStructure();

            DoScaling();
            Localize();

            this.textBoxSearch.SetRootWindow(StiWindowHelper.FindWindow(rootControl.DesignerControl));

            StiRecent.Current.CloudFolderChanged += Current_CloudFolderChanged;
            this.Loaded += This_Loaded;
        }
        #endregion

        #region Methods
        internal StiRecentFolder GotoRecentFolder { get; set; }

        public void Localize() {
            buttonChangeCurrentFolderLabel.Text = "Stimulsoft Cloud";
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");
            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = StiLocalization.Get("RecentFiles", "PinToRecentList");
            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), PlacementMode.Bottom);
        }
        private void DoScaling() {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), this.buttonChangeCurrentFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(), this.buttonNewFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage);

            this.textBoxSearch.Icon = StiControlsWpfImages.Actions.Search().ToImage();
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.SystemParts.Remove().ToImage();
            this.buttonUpLevel.Content = StiControlsWpfImages.Ribbon22.LevelUp().ToImage();
        }
        private void UpdateCurrentFullPath() {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();

            for (var index = 0; index < this.cloudFileStructure.Levels.Count; index++) {
                var level = this.cloudFileStructure.Levels[index];
                if (index > 0)
                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");
                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace("\\", ""));
            }
        }
        private void UpdateSortType() {
            switch (cloudFileStructure.Sort) {
                case StiRecentFileStructureSort.Name:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    break;

                case StiRecentFileStructureSort.DateModified:
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    break;
            }
        }
        
        private async Task FillItemsAsync(string itemKey = null) {
            this.listBoxFileStructure.Items.Clear();

            if (StiRecent.Connector == null)
                return;

            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            var currentLevel = cloudFileStructure.CurrentLevel;
            if (currentLevel.Folders != null)
                currentLevel.Folders.Clear();
            if (currentLevel.Files != null)
                currentLevel.Files.Clear();

            this.buttonUpLevel.IsEnabled = cloudFileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = StiRecent.Connector != null;

            UpdateCurrentFullPath();
            UpdateSortType();

            await StiRecent.Connector.FillLevelAsync(currentLevel);

            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            switch (cloudFileStructure.Sort) {
                case StiRecentFileStructureSort.Name:
                    if (currentLevel.Folders != null)
                        folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();
                    if (currentLevel.Files != null)
                        files = currentLevel.Files.OrderBy(x => x.Name).ToArray();
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    if (currentLevel.Folders != null)
                        folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();
                    if (currentLevel.Files != null)
                        files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();
                    break;

                case StiRecentFileStructureSort.DateModified:
                    if (currentLevel.Folders != null)
                        folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();
                    if (currentLevel.Files != null)
                        files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    if (currentLevel.Folders != null)
                        folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();
                    if (currentLevel.Files != null)
                        files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();
                    break;
            }

            if (folders != null) {
                var count = 0;
                foreach (var folder in folders) {
                    var item = CreateFolderItem(folder, true, false);
                    this.listBoxFileStructure.Items.Add(item);

                    if (itemKey == folder.ItemKey) {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    count++;
                    if (count == 10) {
                        count = 0;
                        await Task.Delay(1);
                    }
                }
            }
            if (files != null) {
                var count = 0;
                foreach (var file in files) {
                    var item = CreateFileItem(file, true, false);
                    this.listBoxFileStructure.Items.Add(item);

                    if (itemKey == file.ItemKey) {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    count++;
                    if (count == 10) {
                        count = 0;
                        await Task.Delay(1);
                    }
                }
            }

            this.rootGrid.IsEnabled = true;
            this.progress.IsActive = false;
        }
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentCloudFileStructureItem dir, bool showDateModified, bool isSearchMode) {
            var option = new Ribbon22FileStructureListBoxItem {
                Icon = StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Medium).ToImage(),
                Tag = dir
            };

            if (isSearchMode) {
                var textBlock = new TextBlock {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };
                if (cloudFileStructure.Levels.Count == 1) {
                    var key = dir.Name;
                    if (key.EndsWith("\\"))
                        key = key.Substring(0, key.Length - 1);

                    textBlock.Inlines.AddRun(key);
                }
                else {
                    for (var index = 1; index < cloudFileStructure.Levels.Count; index++) {
                        if (index > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = cloudFileStructure.Levels[index];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }
                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(dir.Name);
                }

                option.ToolTip = new StiToolTip {
                    Content = textBlock,
                    Placement = PlacementMode.MousePoint
                };
            }
            else {
                option.ToolTip = new StiToolTip {
                    Content = new TextBlock {
                        FontSize = 11,
                        Text = dir.ItemKey,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = PlacementMode.MousePoint
                };
            }

            if (showDateModified)
                option.DateModified = dir.DateModified.ToShortDateString() + " " + dir.DateModified.ToShortTimeString();

            var name = dir.Name;
            if (name.EndsWith("\\"))
                name = name.Substring(0, name.Length - 1);

            option.Text = name;

            return option;
        }
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file, bool showDateModified, bool isSearchMode) {
            var fileName = System.IO.Path.GetFileNameWithoutExtension(file.Name);

            var option = new Ribbon22FileStructureListBoxItem {
                Tag = file,
                Text = fileName,
                Icon = StiControlsWpfImages.Files.ReportCloudFile().ToImage()
            };

            if (isSearchMode) {
                var textBlock = new TextBlock {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };
                if (cloudFileStructure.Levels.Count == 1) {
                    var key = file.Name;
                    if (key.EndsWith("\\"))
                        key = key.Substring(0, key.Length - 1);

                    textBlock.Inlines.AddRun(key);
                }
                else {
                    for (var index = 1; index < cloudFileStructure.Levels.Count; index++) {
                        if (index > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = cloudFileStructure.Levels[index];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }
                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(file.Name);
                }

                option.ToolTip = new StiToolTip {
                    Content = textBlock,
                    Placement = PlacementMode.MousePoint
                };
            }
            else {
                option.ToolTip = new StiToolTip {
                    Content = new TextBlock {
                        FontSize = 11,
                        Text = file.Name,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = PlacementMode.MousePoint
                };
            }
            if (showDateModified)
                option.DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString();

            return option;
        }

        private async Task ProcessItemClickAsync(StiRecentCloudFileStructureItem item) {
            if (item.IsFolder) {
                cloudFileStructure.MoveTo(item);
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;
                await FillItemsAsync();
            }
            else {
                item.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                if (await rootControl.OpenCloudFileAsync(item.ItemKey)) {
                    this.lockCommands = true;
                    var path = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
                    this.lockCommands = false;

                    if (path == null) return;

                    StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, path, false, true, true);
                }
            }
        }
        private void FillItemsSearch() {
            this.listBoxFileStructureSearch.Items.Clear();

            if (!(this.textBoxSearch.CloudLevel is StiRecentCloudFileStructureLevel level))
                return;

            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            if (level.IsRoot) {
                if (level.Folders != null)
                    folders = level.Folders.ToArray();
                if (level.Files != null)
                    files = level.Files.ToArray();
            }
            else {
                switch (cloudFileStructure.Sort) {
                    case StiRecentFileStructureSort.Name:
                        if (level.Folders != null)
                            folders = level.Folders.OrderBy(x => x.Name).ToArray();
                        if (level.Files != null)
                            files = level.Files.OrderBy(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        if (level.Folders != null)
                            folders = level.Folders.OrderByDescending(x => x.Name).ToArray();
                        if (level.Files != null)
                            files = level.Files.OrderByDescending(x => x.Name).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModified:
                        if (level.Folders != null)
                            folders = level.Folders.OrderBy(x => x.DateModified).ToArray();
                        if (level.Files != null)
                            files = level.Files.OrderBy(x => x.DateModified).ToArray();
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        if (level.Folders != null)
                            folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();
                        if (level.Files != null)
                            files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                        break;
                }
            }

            if (folders != null) {
                foreach (var folder in folders) {
                    var item = CreateFolderItem(folder, false, true);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
            if (files != null) {
                foreach (var file in files) {
                    var item = CreateFileItem(file, false, true);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }
        private async Task GotoFolderAsync() {
            if (StiRecent.Connector == null)
                return;

            if (this.GotoRecentFolder == null)
                return;

            await StiRecent.Connector.FillLevelsAsync(cloudFileStructure, this.GotoRecentFolder.CloudKey);
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e) {
            if (NeedToUpdate) {
                NeedToUpdate = false;
                if (this.GotoRecentFolder != null) {
                    await GotoFolderAsync();
                    this.GotoRecentFolder = null;
                }
                await FillItemsAsync();
            }
        }
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e) {
            var currentObject = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (currentObject == null) 
                return;

            var select = new Rect(
                0,
                0,
                currentObject.ActualWidth,
                currentObject.ActualHeight);

            if (select.Contains(e.GetPosition(currentObject))) 
                await ProcessItemClickAsync((StiRecentCloudFileStructureItem)currentObject.Tag);
        }
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            cloudFileStructure.MoveBack();
            await FillItemsAsync();
        }
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e) {
            var currentObject = e.Source as Ribbon22FileStructureListBoxItem;
            if (currentObject == null) return;

            var select = new Rect(
                0,
                0,
                currentObject.ActualWidth,
                currentObject.ActualHeight);

            if (select.Contains(e.GetPosition(currentObject))) 
                await ProcessItemClickAsync((StiRecentCloudFileStructureItem)currentObject.Tag);
        }
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            var form = new StiNewCloudFolderWindow(cloudFileStructure) {
                Owner = StiWindowHelper.FindWindow(rootControl.DesignerControl)
            };
            if (form.ShowDialog() == true)
                await FillItemsAsync(form.ItemKey);
        }
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            switch (cloudFileStructure.Sort) {
                case StiRecentFileStructureSort.DateModified:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.Name;
                    break;

                case StiRecentFileStructureSort.Name:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.Name;
                    break;

            }
            await FillItemsAsync();
        }
        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;

            switch (cloudFileStructure.Sort) {
                case StiRecentFileStructureSort.Name:
                case StiRecentFileStructureSort.NameDesc:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.DateModified;
                    break;

                case StiRecentFileStructureSort.DateModified:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    cloudFileStructure.Sort = StiRecentFileStructureSort.DateModified;
                    break;

            }
            await FillItemsAsync();
        }
        private async void Current_CloudFolderChanged(object sender, StiRecentCloudFolderChangedEventArgs e) {
            if (skipUpdateCurrentFolder) {
                skipUpdateCurrentFolder = false;
                return;
            }

            var level = cloudFileStructure.CurrentLevel;
            if (level.Key != e.FolderKey)
                return;

            await FillItemsAsync();
        }
        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e) {
            if (string.IsNullOrEmpty(this.textBoxSearch.Text)) {
                this.textBoxSearch.CloudLevel = null;
                this.textBoxSearch.ClosePopup();
                return;
            }

            var folders = new List<StiRecentCloudFileStructureItem>();
            var files = new List<StiRecentCloudFileStructureItem>();
            var textLower = this.textBoxSearch.Text.ToLowerInvariant();
            var level = cloudFileStructure.CurrentLevel;

            if (level.Folders != null)
                folders.AddRange(level.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));
            if (level.Files != null)
                files.AddRange(level.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (folders.Count > 0 || files.Count > 0) {
                this.textBoxSearch.CloudLevel = new StiRecentCloudFileStructureLevel {
                    Name = level.Name,
                    Key = level.Key,
                    FolderKey = level.FolderKey,
                    IsRoot = level.IsRoot,
                    Folders = folders,
                    Files = files
                };

                this.textBoxSearch.ShowPopup();
                FillItemsSearch();
            }
            else {
                this.textBoxSearch.Level = null;
                this.textBoxSearch.ClosePopup();
            }
        }
        private void ContextMenu_Opened(object sender, RoutedEventArgs e) {
            var currentObject = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (currentObject == null) {
                this.menuItemOpen.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;
            }
            else {
                this.menuItemOpen.IsEnabled = true;
                this.menuItemDelete.IsEnabled = true;
                this.menuItemPinToRecentList.IsEnabled = true;
            }
        }
        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            var currentObject = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (currentObject == null)
                return;

            await ProcessItemClickAsync((StiRecentCloudFileStructureItem)currentObject.Tag);
        }
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            var currentObject = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (currentObject == null)
                return;

            var item = (StiRecentCloudFileStructureItem)currentObject.Tag;

            this.lockCommands = true;
            var error = await StiRecent.Connector.DeleteItemAsync(item.ItemKey);
            this.lockCommands = false;

            if (!string.IsNullOrEmpty(error)) {
                StiMessageBox.Show(StiWindowHelper.FindWindow(rootControl.DesignerControl), error, "", MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            this.skipUpdateCurrentFolder = true;
            StiRecent.Current.InvokeCloudFolderChanged(cloudFileStructure.CurrentLevel.Key);
            this.skipUpdateCurrentFolder = false;

            await FillItemsAsync();
        }
        private async void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e) {
            e.Handled = true;
            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            var currentObject = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (currentObject == null)
                return;

            var item = (StiRecentCloudFileStructureItem)currentObject.Tag;

            this.lockCommands = true;
            var path = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
            this.lockCommands = false;

            if (path == null)
                return;

            if (item.IsFolder)
                StiRecent.Current.AddCloudFolder(item.Name, item.ItemKey, path, true, true, true);
            else
                StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, path, true, true, true);
        }
        #endregion
    }
}
#endregion
#endif
