using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiOpenStimulsoftCloudUserControl : UserControl
    {
        #region Properties
        internal bool NeedToUpdate { get; set; } = true;

        private StiRibbonOpenUserControl rootControl;

        internal StiRecentFolder GotoRecentFolder { get; set; }

        private StiRecentCloudFileStructure cloudFileStructure;

        private bool lockCommands;

        private bool skipUpdateCurrentFolder;
        #endregion

        #region Methods
        public StiOpenStimulsoftCloudUserControl(StiRibbonOpenUserControl rootControl)
        {
            this.InitializeComponent();
            this.rootControl = rootControl;

            this.cloudFileStructure = new StiRecentCloudFileStructure();

            this.DoScaling();
            this.Localize();

            this.textBoxSearch.SetRootWindow(rootControl.RibbonMenu.GetOwnerWindow());

            StiRecent.Current.CloudFolderChanged += Current_CloudFolderChanged;

            this.gridHeader.SizeChanged += GridHeader_SizeChanged;
            this.Loaded += this.This_Loaded;
        }

        public void Localize()
        {
            this.buttonChangeCurrentFolderLabel.Text = "Stimulsoft Cloud";
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");

            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = StiLocalization.Get("RecentFiles", "PinToRecentList");

            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        public void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(), this.buttonChangeCurrentFolderImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByNameImage);
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(), this.buttonSortByDateModifiedImage);

            this.textBoxSearch.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Search());
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.ToImage(StiControlsWpfImages.SystemParts.Remove());

            this.buttonUpLevel.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.LevelUp(StiImageSize.Medium));

            this.NeedToUpdate = true;
        }

        private void UpdateCurrentFullPath()
        {
            // Update current folder path
            this.panelOtherFolders.Children.Clear();

            for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
            {
                var level = this.cloudFileStructure.Levels[index];

                var splitButton = new Ribbon22ButtonWithoutBorder
                {
                    IsHitTestVisible = false,
                    Content = " » ",
                    Padding = new Thickness(6, 0, 6, 0),
                    Height = 28,
                    VerticalAlignment = VerticalAlignment.Center,
                };
                this.panelOtherFolders.Children.Add(splitButton);

                var button = new Ribbon22ButtonWithoutBorder
                {
                    Tag = level,
                    Content = level.Name.Replace("\\", ""),
                    Padding = new Thickness(6, 0, 6, 0),
                    Height = 28,
                    VerticalAlignment = VerticalAlignment.Center,
                };
                button.Click += OtherFolderButton_Click;
                this.panelOtherFolders.Children.Add(button);
            }
        }

        private void UpdateSortType()
        {
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = null;
                        break;
                    }
                case StiRecentFileStructureSort.NameDesc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = null;
                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        this.buttonSortByNameImage.Visibility = Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                        break;
                    }
            }
        }

        private async Task FillItemsAsync(string itemKey = null)
        {
            // Update files and folders list
            this.listBoxFileStructure.Items.Clear();

            if (StiRecent.Connector == null)
                return;

            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            var level = this.cloudFileStructure.CurrentLevel;
            level.Folders?.Clear();
            level.Files?.Clear();

            this.buttonUpLevel.IsEnabled = this.cloudFileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = StiRecent.Connector != null;

            this.UpdateCurrentFullPath();
            this.UpdateSortType();

            await StiRecent.Connector.FillLevelAsync(level);


            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            var sort = this.cloudFileStructure.Sort;
            switch (sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        if (level.Folders != null)
                            folders = level.Folders.OrderBy(x => x.Name).ToArray();

                        if (level.Files != null)
                            files = level.Files.OrderBy(x => x.Name).ToArray();

                        break;
                    }
                case StiRecentFileStructureSort.NameDesc:
                    {
                        if (level.Folders != null)
                            folders = level.Folders.OrderByDescending(x => x.Name).ToArray();

                        if (level.Files != null)
                            files = level.Files.OrderByDescending(x => x.Name).ToArray();

                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        if (level.Folders != null)
                            folders = level.Folders.OrderBy(x => x.DateModified).ToArray();

                        if (level.Files != null)
                            files = level.Files.OrderBy(x => x.DateModified).ToArray();

                        break;
                    }
                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        if (level.Folders != null)
                            folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();

                        if (level.Files != null)
                            files = level.Files.OrderByDescending(x => x.DateModified).ToArray();

                        break;
                    }
            }

            if (folders != null)
            {
                int sleepCount = 0;

                foreach (var itemFolder in folders)
                {
                    var item = CreateFolderItem(itemFolder, showDateModified: true, isSearchMode: false);
                    this.listBoxFileStructure.Items.Add(item);

                    if (itemKey == itemFolder.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    if (++sleepCount == 10)
                    {
                        sleepCount = 0;
                        await Task.Delay(1);
                    }
                }
            }

            if (files != null)
            {
                int sleepCount = 0;

                foreach (var itemFile in files)
                {
                    var item = this.CreateFileItem(itemFile, showDateModified: true, isSearchMode: false);
                    this.listBoxFileStructure.Items.Add(item);

                    if (itemKey == itemFile.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    if (++sleepCount == 10)
                    {
                        sleepCount = 0;
                        await Task.Delay(1);
                    }
                }
            }

            this.rootGrid.IsEnabled = true;
            this.progress.IsActive = false;
        }

        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentCloudFileStructureItem dir, bool showDateModified, bool isSearchMode)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(imageSize: StiImageSize.Large)),
                Tag = dir
            };

            if (isSearchMode)
            {
                var text = new TextBlock
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    string name = dir.Name;
                    if (name.EndsWith("\\"))
                        name = name.Substring(0, name.Length - 1);

                    text.Inlines.AddRun(name);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            text.Inlines.AddRun(" » ");

                        var fs = this.cloudFileStructure.Levels[index];

                        text.Inlines.AddRun(fs.Name.Replace("\\", ""));
                    }

                    text.Inlines.AddRun(" » ");
                    text.Inlines.AddRun(dir.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = text,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = dir.Name,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            if (showDateModified)
                item.DateModified = dir.DateModified.ToShortDateString() + " " + dir.DateModified.ToShortTimeString();

            string text2 = dir.Name;
            if (text2.EndsWith("\\"))
                text2 = text2.Substring(0, text2.Length - 1);

            item.Text = text2;

            return item;
        }

        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file, bool showDateModified, bool isSearchMode)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = file.Name
            };

            if (file.ContentType == StiRecentItemContentType.Dashboard)
                item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.DashboardCloudFile());
            else
                item.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportCloudFile());

            if (isSearchMode)
            {
                var text = new TextBlock
                {
                    FontSize = 11,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 350,
                    Margin = new Thickness(2)
                };

                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    string name = file.Name;
                    if (name.EndsWith("\\"))
                        name = name.Substring(0, name.Length - 1);

                    text.Inlines.AddRun(name);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1)
                            text.Inlines.AddRun(" » ");

                        var fs = this.cloudFileStructure.Levels[index];

                        text.Inlines.AddRun(fs.Name.Replace("\\", ""));
                    }

                    text.Inlines.AddRun(" » ");
                    text.Inlines.AddRun(file.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = text,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = file.Name,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350,
                        Margin = new Thickness(2)
                    },
                    Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint
                };
            }

            if (showDateModified)
                item.DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString();

            return item;
        }

        private async Task ProcessItemClickAsync(StiRecentCloudFileStructureItem item)
        {
            if (item.IsFolder)
            {
                this.cloudFileStructure.MoveTo(item);
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;

                await this.FillItemsAsync();
            }
            else
            {
                item.DateModified = DateTime.Now;
                StiRecent.Current.Save();

                if (await this.rootControl.RibbonMenu.OpenCloudFileAsync(item.ItemKey))
                {
                    this.lockCommands = true;
                    string fullPath = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
                    this.lockCommands = false;
                    if (fullPath == null)
                        return;

                    StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, fullPath, false, true, true);
                }
            }
        }

        private void FillItemsSearch()
        {
            // Update files and folders list
            this.listBoxFileStructureSearch.Items.Clear();

            if (this.textBoxSearch.CloudLevel is not StiRecentCloudFileStructureLevel level)
                return;

            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            if (level.IsRoot)
            {
                if (level.Folders != null)
                    folders = level.Folders.ToArray();

                if (level.Files != null)
                    files = level.Files.ToArray();
            }
            else
            {
                switch (this.cloudFileStructure.Sort)
                {
                    case StiRecentFileStructureSort.NameAsc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderBy(x => x.Name).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderBy(x => x.Name).ToArray();
                            break;
                        }
                    case StiRecentFileStructureSort.NameDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.Name).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.Name).ToArray();
                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedAsc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderBy(x => x.DateModified).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderBy(x => x.DateModified).ToArray();
                            break;
                        }
                    case StiRecentFileStructureSort.DateModifiedDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                            break;
                        }
                }
            }

            if (folders != null)
            {
                foreach (var itemFolder in folders)
                {
                    var item = CreateFolderItem(itemFolder, showDateModified: false, isSearchMode: true);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }

            if (files != null)
            {
                foreach (var itemFile in files)
                {
                    var item = this.CreateFileItem(itemFile, showDateModified: false, isSearchMode: true);
                    item.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }

        private async Task GotoFolderAsync()
        {
            if (StiRecent.Connector == null)
                return;

            if (this.GotoRecentFolder == null)
                return;

            await StiRecent.Connector.FillLevelsAsync(this.cloudFileStructure, this.GotoRecentFolder.CloudKey);
        }
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;

                // It is necessary to go to the folder from the recent
                if (this.GotoRecentFolder != null)
                {
                    await this.GotoFolderAsync();
                    this.GotoRecentFolder = null;
                }

                await FillItemsAsync();
            }

            this.textBoxSearch.SelectAll();
            this.textBoxSearch.Focus();
        }

        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Width >= 810)
            {
                this.rootGrid.Width = 780;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else if (e.NewSize.Width > (497 + this.buttonNewFolder.ActualWidth))
            {
                this.rootGrid.Width = double.NaN;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
            else
            {
                this.rootGrid.Width = 462 + this.buttonNewFolder.ActualWidth;
                this.rootGrid.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }

        private void GridHeader_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if ((e.NewSize.Width - 190) < 450)
            {
                this.textBoxSearch.HorizontalAlignment = HorizontalAlignment.Stretch;
                this.textBoxSearch.Width = double.NaN;
            }
            else
            {
                this.textBoxSearch.HorizontalAlignment = HorizontalAlignment.Left;
                this.textBoxSearch.Width = 450;
            }
        }

        private async void OtherFolderButton_Click(object sender, RoutedEventArgs e)
        {
            var level = (StiRecentCloudFileStructureLevel)((Ribbon22ButtonWithoutBorder)sender).Tag;
            this.cloudFileStructure.MoveTo(level);

            await this.FillItemsAsync();
        }

        private async void ButtonChangeCurrentFolder_Click(object sender, RoutedEventArgs e)
        {
            this.cloudFileStructure.MoveToRoot();

            await this.FillItemsAsync();
        }

        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.listBoxFileStructure.SelectedItem is not Ribbon22FileStructureListBoxItem item)
                return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
            {
                var folder = (StiRecentCloudFileStructureItem)item.Tag;
                await ProcessItemClickAsync(folder);
            }
        }

        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.cloudFileStructure.MoveBack();

            await this.FillItemsAsync();
        }

        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is not Ribbon22FileStructureListBoxItem item)
                return;

            var rect = new Rect(0, 0, item.ActualWidth, item.ActualHeight);
            if (rect.Contains(e.GetPosition(item)))
            {
                var folder = (StiRecentCloudFileStructureItem)item.Tag;
                await ProcessItemClickAsync(folder);
            }
        }

        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var wind = new StiNewCloudFolderWindow(this.cloudFileStructure);
            object ownerWind = this.rootControl.RibbonMenu.GetOwnerWindow();
            if (ownerWind != null && ownerWind is Window window)
            {
                wind.Owner = window;
            }
            else
            {
                IntPtr handle = this.rootControl.RibbonMenu.GetOwnerWindowHandle();
                if (handle != IntPtr.Zero)
                    new WindowInteropHelper(wind).Owner = handle;

                wind.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            if (wind.ShowDialog().GetValueOrDefault() == true)
            {
                await this.FillItemsAsync(wind.ItemKey);
            }
        }

        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;
            }

            await this.FillItemsAsync();
        }

        private async void Current_CloudFolderChanged(object sender, StiRecentCloudFolderChangedEventArgs e)
        {
            if (this.skipUpdateCurrentFolder)
            {
                this.skipUpdateCurrentFolder = false;
                return;
            }

            var level = this.cloudFileStructure.CurrentLevel;
            if (level.Key != e.FolderKey)
                return;

            await this.FillItemsAsync();
        }

        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.CloudLevel = null;
                this.textBoxSearch.ClosePopup();
                return;
            }

            var foldersTemp = new List<StiRecentCloudFileStructureItem>();
            var filesTemp = new List<StiRecentCloudFileStructureItem>();

            string textLower = this.textBoxSearch.Text.ToLowerInvariant();
            var level = this.cloudFileStructure.CurrentLevel;
            if (level.Folders != null)
            {
                foldersTemp.AddRange(level.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));
            }
            if (level.Files != null)
            {
                filesTemp.AddRange(level.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));
            }

            if (foldersTemp.Count > 0 || filesTemp.Count > 0)
            {
                var levelTemp = new StiRecentCloudFileStructureLevel
                {
                    Name = level.Name,
                    Key = level.Key,
                    FolderKey = level.FolderKey,
                    IsRoot = level.IsRoot,
                    Folders = foldersTemp,
                    Files = filesTemp
                };

                this.textBoxSearch.CloudLevel = levelTemp;
                this.textBoxSearch.ShowPopup();

                FillItemsSearch();
                return;
            }

            this.textBoxSearch.Level = null;
            this.textBoxSearch.ClosePopup();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var item = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (item == null)
            {
                this.menuItemOpen.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;
            }
            else
            {
                this.menuItemOpen.IsEnabled = true;
                this.menuItemDelete.IsEnabled = true;
                this.menuItemPinToRecentList.IsEnabled = true;
            }
        }

        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.listBoxFileStructure.SelectedItem is not Ribbon22FileStructureListBoxItem item)
                return;

            await ProcessItemClickAsync((StiRecentCloudFileStructureItem)item.Tag);
        }

        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            if (this.listBoxFileStructure.SelectedItem is not Ribbon22FileStructureListBoxItem item)
                return;

            var currFile = (StiRecentCloudFileStructureItem)item.Tag;

            this.lockCommands = true;
            string error = await StiRecent.Connector.DeleteItemAsync(currFile.ItemKey);
            this.lockCommands = false;

            if (!string.IsNullOrEmpty(error))
            {
                this.rootControl.RibbonMenu.ShowMessage(error);
                return;
            }

            // Fast update files and folders
            this.skipUpdateCurrentFolder = true;
            StiRecent.Current.InvokeCloudFolderChanged(this.cloudFileStructure.CurrentLevel.Key);
            this.skipUpdateCurrentFolder = false;

            await this.FillItemsAsync();
        }

        private async void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            if (this.listBoxFileStructure.SelectedItem is not Ribbon22FileStructureListBoxItem item)
                return;

            var folder = (StiRecentCloudFileStructureItem)item.Tag;

            this.lockCommands = true;
            string fullPath = await StiRecent.Connector.GetFullPathAsync(folder.ItemKey);
            this.lockCommands = false;
            if (fullPath == null)
                return;

            // Folder
            if (folder.IsFolder)
            {
                StiRecent.Current.AddCloudFolder(folder.Name, folder.ItemKey, fullPath, addFirst: true, save: true, sortByDate: true);
                return;
            }

            StiRecent.Current.AddCloudFile(folder.Name, folder.ItemKey, folder.FolderKey, fullPath, true, true, true);
        }
        #endregion
    }
}
