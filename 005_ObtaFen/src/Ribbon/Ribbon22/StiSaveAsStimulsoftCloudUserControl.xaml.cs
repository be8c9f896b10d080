/*
 * Lets the user browse cloud folders through StiRecent.Connector and save the designer's current
 * report into the chosen folder. Navigation state (the chain of levels, the current level and the
 * sort order) lives in cloudFileStructure, and FillItemsAsync rebuilds the main list from it after
 * every navigation, sort change, save, delete or new folder. Saving serializes the report, checks
 * its size against the connector's limit, and then either replaces a same-named file after
 * confirmation or creates a new one. It then raises the shared cloud-folder-changed event and
 * records the file in the recent list. The control also listens to that event to refresh when its
 * shown folder changes elsewhere, using skipUpdateCurrentFolder to ignore the notifications it
 * raises itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using RotateTransform = System.Windows.Media.RotateTransform;
using UserControl = System.Windows.Controls.UserControl;
using StiToolTip = Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiSaveAsStimulsoftCloudUserControl.xaml
    /// </summary>
    public partial class StiSaveAsStimulsoftCloudUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Parent save-as control; supplies the designer control through NativateRibbonMenu and,
        /// through it, the root window used as owner for dialogs.
        /// </summary>
        private readonly StiRibbon22SaveAsUserControl rootControl;

        /// <summary>
        /// Navigation state used by every method: Levels runs from the top level to the current
        /// one, CurrentLevel holds the Folders and Files being shown, and Sort drives both the main
        /// list and the search results.
        /// </summary>
        private readonly StiRecentCloudFileStructure cloudFileStructure;

        private readonly StiDesignerControl designerControl;

        /// <summary>
        /// Set while a delete or pin request awaits the connector; both handlers return at once
        /// while it is true, so a second click cannot start an overlapping request.
        /// </summary>
        private bool lockCommands;

        /// <summary>
        /// Set just before this control raises CloudFolderChanged itself, so
        /// Current_CloudFolderChanged consumes that one notification instead of reloading; the list
        /// is then refreshed once by the caller. The raiser clears it again afterwards in case no
        /// handler ran.
        /// </summary>
        private bool skipUpdateCurrentFolder;
        #endregion

        #region Properties
        /// <summary>
        /// True until the first Loaded event is handled; This_Loaded clears it so the folder
        /// listing is fetched once, and setting it back to true makes the next Loaded event reload.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// InitializeComponent must run first so the named XAML elements exist before images,
        /// localized texts and the default file name are assigned to them.
        /// </summary>
        public StiSaveAsStimulsoftCloudUserControl(StiRibbon22SaveAsUserControl rootControl)
        {
            this.InitializeComponent();

            this.rootControl = rootControl;
            this.designerControl = this.rootControl.NativateRibbonMenu.DesignerControl;

            this.cloudFileStructure = new StiRecentCloudFileStructure();

            this.DoScaling();
            this.Localize();

            // Hands the designer's root window to the search box before any search popup can be
            // shown.
            this.textBoxSearch.SetRootWindow(this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow());

            // The default file name is the localized name of the report component.
            this.textBoxFileName.Text = StiLocalization.Get("Components", "StiReport");

            // Subscribes to the application-wide recent-files event; the handler reloads only when
            // the changed folder is the one currently shown.
            StiRecent.Current.CloudFolderChanged += this.Current_CloudFolderChanged;

            // Listing is deferred to Loaded, so the connector is queried only once the control is
            // shown and after GotoRecentFolder may have been assigned.
            this.Loaded += this.This_Loaded;
        }

        /// <summary>
        /// Optional target folder; when set before loading, This_Loaded navigates to its CloudKey
        /// and then clears it, so it applies only once.
        /// </summary>
        internal StiRecentFolder GotoRecentFolder { get; set; }

        public void Localize()
        {
            // Fixed service name shown until UpdateCurrentFullPath replaces the label's inlines
            // with the breadcrumb of the current location.
            this.buttonChangeCurrentFolderLabel.Text = "Stimulsoft Cloud";
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");

            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemSave.Header = StiLocalization.Get("Buttons", "Save");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = StiLocalization.Get("RecentFiles", "PinToRecentList");

            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");

            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");

            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), PlacementMode.Bottom);
        }

        /// <summary>
        /// Both sort buttons use the same Sort image; UpdateSortType later shows only the active
        /// one and rotates it for descending order.
        /// </summary>
        private void DoScaling()
        {
            StiDesignerWpfImages.InitImage(this.buttonChangeCurrentFolderImage, StiDesignerWpfImages.Ribbon22.BrowseSmall(), false);
            StiDesignerWpfImages.InitImage(this.buttonNewFolderImage, StiDesignerWpfImages.Ribbon22.FolderSmall(), false);

            StiDesignerWpfImages.InitImage(this.buttonSortByNameImage, StiDesignerWpfImages.Ribbon22.Sort(), false);
            StiDesignerWpfImages.InitImage(this.buttonSortByDateModifiedImage, StiDesignerWpfImages.Ribbon22.Sort(), false);

            this.textBoxSearch.CancelSearchIcon = StiDesignerWpfImages.Actions.CancelSearch().ToDesignerImage();
            this.textBoxSearch.Icon = StiDesignerWpfImages.Ribbon22.Search().ToDesignerImage();

            this.buttonUpLevel.Content = StiDesignerWpfImages.Ribbon22.LevelUp().ToDesignerImage();
        }

        /// <summary>
        /// Rebuilds the folder button label as a breadcrumb of all level names joined with " » ",
        /// with backslashes removed; for example, levels "Cloud" and "Reports\" become "Cloud »
        /// Reports".
        /// </summary>
        private void UpdateCurrentFullPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();

            for (var i = 0; i < this.cloudFileStructure.Levels.Count; i++)
            {
                var level = this.cloudFileStructure.Levels[i];

                if (i > 0)
                    this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");

                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace("\\", ""));
            }
        }

        /// <summary>
        /// Shows the arrow only on the button of the active sort field; ascending leaves the image
        /// unrotated, and descending turns it 180 degrees.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = null;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.buttonSortByNameImage.Visibility = Visibility.Visible;
                    this.buttonSortByDateModifiedImage.Visibility = Visibility.Collapsed;
                    this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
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

        /// <summary>
        /// Clears the list and, when a connector exists, reloads the current level from the cloud.
        /// It sorts folders and files separately by the active sort and adds the folders before the
        /// files. When itemKey is given, the matching entry is selected and scrolled into view, for
        /// example a folder that was just created. The grid is disabled and the progress indicator
        /// runs while this happens.
        /// </summary>
        private async Task FillItemsAsync(string itemKey = null)
        {
            // Cleared before the connector check, so with no connector the list simply stays
            // empty.
            this.listBoxFileStructure.Items.Clear();

            if (StiRecent.Connector == null)
                return;

            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            var level = this.cloudFileStructure.CurrentLevel;
            // Emptying the cached lists first means the entries shown come only from the fetch
            // below; the search handler reads these same lists, so a search during loading sees an
            // empty level.
            if (level.Folders != null) level.Folders.Clear();
            if (level.Files != null) level.Files.Clear();

            // The up button follows AllowLevelUp, and the breadcrumb and sort arrows are updated
            // before the await so they already show the new location while it loads.
            this.buttonUpLevel.IsEnabled = this.cloudFileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = StiRecent.Connector != null;

            this.UpdateCurrentFullPath();
            this.UpdateSortType();

            await StiRecent.Connector.FillLevelAsync(level);

            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            // Each collection is sorted on its own, so folders stay grouped above files in any
            // order; a null collection leaves its array null and contributes no entries.
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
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

                case StiRecentFileStructureSort.DateModifiedAsc:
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

            if (folders != null)
            {
                var count = 0;
                foreach (var folder in folders)
                {
                    var item = this.CreateFolderItem(folder, true, false);

                    this.listBoxFileStructure.Items.Add(item);

                    // An entry whose ItemKey equals itemKey is selected and scrolled into view; if
                    // several matched, the last one added stays selected.
                    if (itemKey == folder.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    // After every tenth entry the loop yields for 1 ms so the UI thread can
                    // render; for example, 25 folders pause after the 10th and the 20th.
                    count++;
                    if (count == 10)
                    {
                        count = 0;
                        await Task.Delay(1);
                    }
                }
            }

            if (files != null)
            {
                var count = 0;
                foreach (var file in files)
                {
                    var item = this.CreateFileItem(file, true, false);

                    this.listBoxFileStructure.Items.Add(item);

                    if (itemKey == file.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = item;
                        item.BringIntoView();
                    }

                    count++;
                    if (count == 10)
                    {
                        count = 0;
                        await Task.Delay(1);
                    }
                }
            }

            this.rootGrid.IsEnabled = true;
            this.progress.IsActive = false;
        }

        /// <summary>
        /// Builds a list entry with a folder icon, storing the cloud item in Tag for the click
        /// handlers to cast back. In search mode the tooltip shows a path: at the top level just
        /// the name without a trailing backslash. Deeper down, it shows the level names from index
        /// 1 onward, skipping the first level, joined by " » " and followed by the folder name. For
        /// example, levels "Cloud", "A\" and "B\" with folder "C" give "A » B » C". Outside search
        /// mode the tooltip shows the folder's ItemKey.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentCloudFileStructureItem dir, bool showDateModified, bool isSearchMode)
        {
            var item = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiDesignerWpfImages.Ribbon22.Folder().ToDesignerImage()
                , Tag = dir
            };

            if (isSearchMode)
            {
                var textBlock = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11
                    , TextWrapping = TextWrapping.Wrap
                    , MaxWidth = 350
                    , Margin = new Thickness(2)
                };

                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var name = dir.Name;
                    if (name.EndsWith("\\"))
                        name = name.Substring(0, name.Length - 1);

                    textBlock.Inlines.AddRun(name);
                }
                else
                {
                    for (var i = 1; i < this.cloudFileStructure.Levels.Count; i++)
                    {
                        if (i > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = this.cloudFileStructure.Levels[i];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(dir.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = textBlock
                    , Placement = PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11
                        , Text = dir.ItemKey
                        , TextWrapping = TextWrapping.Wrap
                        , MaxWidth = 350
                        , Margin = new Thickness(2)
                    }
                    , Placement = PlacementMode.MousePoint
                };
            }

            // Date shown as the culture's short date followed by its short time; search entries
            // pass false and show no date.
            if (showDateModified)
                item.DateModified = $"{dir.DateModified.ToShortDateString()} {dir.DateModified.ToShortTimeString()}";

            // The trailing backslash is stripped from the display name, so "Reports\" appears as
            // "Reports".
            var text = dir.Name;
            if (text.EndsWith("\\"))
                text = text.Substring(0, text.Length - 1);

            item.Text = text;

            return item;
        }

        /// <summary>
        /// Builds a file entry like CreateFolderItem, but its text drops the extension ("Sales.mrt"
        /// shows as "Sales"). Outside search mode the tooltip shows the full file name rather than
        /// the key.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file, bool showDateModified, bool isSearchMode)
        {
            var text = System.IO.Path.GetFileNameWithoutExtension(file.Name);

            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file
                , Text = text
                , Icon = StiDesignerWpfImages.Files.ReportCloudFile().ToDesignerImage()
            };

            if (isSearchMode)
            {
                var textBlock = new System.Windows.Controls.TextBlock
                {
                    FontSize = 11
                    , TextWrapping = TextWrapping.Wrap
                    , MaxWidth = 350
                    , Margin = new Thickness(2)
                };

                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var name = file.Name;
                    if (name.EndsWith("\\"))
                        name = name.Substring(0, name.Length - 1);

                    textBlock.Inlines.AddRun(name);
                }
                else
                {
                    for (var i = 1; i < this.cloudFileStructure.Levels.Count; i++)
                    {
                        if (i > 1)
                            textBlock.Inlines.AddRun(" » ");

                        var level = this.cloudFileStructure.Levels[i];
                        textBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    textBlock.Inlines.AddRun(" » ");
                    textBlock.Inlines.AddRun(file.Name);
                }

                item.ToolTip = new StiToolTip
                {
                    Content = textBlock
                    , Placement = PlacementMode.MousePoint
                };
            }
            else
            {
                item.ToolTip = new StiToolTip
                {
                    Content = new System.Windows.Controls.TextBlock
                    {
                        FontSize = 11
                        , Text = file.Name
                        , TextWrapping = TextWrapping.Wrap
                        , MaxWidth = 350
                        , Margin = new Thickness(2)
                    }
                    , Placement = PlacementMode.MousePoint
                };
            }

            if (showDateModified)
                item.DateModified = $"{file.DateModified.ToShortDateString()} {file.DateModified.ToShortTimeString()}";

            return item;
        }

        /// <summary>
        /// For a folder, moves into it, clears the search text and popup, and reloads the list. For
        /// a file, copies its full name into the name box and saves at once, which leads to the
        /// replace confirmation because the name matches an existing file.
        /// </summary>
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
                this.textBoxFileName.Text = item.Name;
                await this.ProcessSaveAsync();
            }
        }

        /// <summary>
        /// Fills the search popup from the filtered level that TextBoxSearch_TextChanged stores on
        /// the search box, returning with an empty list when there is none. Top-level results keep
        /// the connector's order, while other levels follow the same sort as the main list. The
        /// entries cannot take keyboard focus.
        /// </summary>
        private void FillItemsSearch()
        {
            this.listBoxFileStructureSearch.Items.Clear();

            if (!(this.textBoxSearch.CloudLevel is StiRecentCloudFileStructureLevel level))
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

                    case StiRecentFileStructureSort.DateModifiedAsc:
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

            if (folders != null)
            {
                foreach (var folder in folders)
                {
                    var item = this.CreateFolderItem(folder, false, true);
                    item.Focusable = false;

                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }

            if (files != null)
            {
                foreach (var file in files)
                {
                    var item = this.CreateFileItem(file, false, true);
                    item.Focusable = false;

                    this.listBoxFileStructureSearch.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Asks the connector to rebuild the level chain of cloudFileStructure down to the stored
        /// folder's CloudKey; it does nothing without a connector or target, and the caller reloads
        /// the items afterwards.
        /// </summary>
        private async Task GotoFolderAsync()
        {
            if (StiRecent.Connector == null)
                return;

            if (this.GotoRecentFolder == null)
                return;

            await StiRecent.Connector.FillLevelsAsync(this.cloudFileStructure, this.GotoRecentFolder.CloudKey);
        }

        /// <summary>
        /// Returns true to continue saving, with changes holding the description the user entered.
        /// When the "RequestChangesWhenSavingToCloud" setting is false, no dialog is shown and
        /// changes stays empty; the setting defaults to true. Cancelling the dialog returns false.
        /// </summary>
        private bool RequestChanges(out string changes)
        {
            changes = "";

            var skip = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
            if (!skip) return true;

            var windowChanges = new StiRequestChangesSavingCloudWindow
            {
                Owner = this.designerControl.Parameters.GetRootWindow()
            };

            var result = windowChanges.ShowDialog();
            if (result == true)
            {
                changes = windowChanges.DescriptionText;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the designer's report into the current folder under the name in the name box. The
        /// finally block re-enables the Save button and stops the progress indicator on every exit,
        /// including early error returns and exceptions.
        /// </summary>
        private async Task ProcessSaveAsync()
        {
            this.buttonSave.IsEnabled = false;

            var level = this.cloudFileStructure.CurrentLevel;
            var reportName = this.textBoxFileName.Text;

            // An existing file is detected by an exact, case-sensitive name match against the
            // cached list of the current level; a null Files list means the report is created as
            // new.
            var fileReplace = level.Files?.FirstOrDefault(x => x.Name == reportName);

            try
            {
                // Serialization sits inside the try block, so any failure there or in the
                // connector calls ends in the error box below.
                var bytes = this.designerControl.Report.SaveToByteArray();
                var maxSize = StiRecent.Connector.GetMaxFileSize();

                // The limit is strict: a report of exactly maxSize bytes is rejected with the
                // quota warning.
                if (bytes.Length < maxSize)
                {
                    if (fileReplace != null)
                    {
                        var result = CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), string.Format(StiLocalization.Get("Questions", "qnReplace"), reportName), StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.YesNo);

                        // Both the replace question and the changes dialog must be accepted;
                        // declining either leaves the file untouched without any message.
                        if (result == MessageBoxResult.Yes && this.RequestChanges(out var changes))
                        {
                            this.progressSave.IsActive = true;

                            var error = await StiRecent.Connector.UpdateReportTemplateDataAsync(fileReplace.ItemKey, bytes, changes);
                            if (!string.IsNullOrEmpty(error))
                            {
                                CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), error, "", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            // The flag brackets the raise so this control's handler skips its
                            // reload; FillItemsAsync below then reloads once.
                            this.skipUpdateCurrentFolder = true;
                            StiRecent.Current.InvokeCloudFolderChanged(level.Key);
                            this.skipUpdateCurrentFolder = false;

                            // Fetches the full folder path so the replaced file can be recorded in
                            // the recent list.
                            var folderPath = await StiRecent.Connector.GetFullPathAsync(fileReplace.ItemKey);
                            StiRecent.Current.AddCloudFile(fileReplace.Name, fileReplace.ItemKey, fileReplace.FolderKey, folderPath, false, true);

                            await this.FillItemsAsync();
                        }
                    }
                    else
                    {
                        this.progressSave.IsActive = true;
                        // Creates the template in the current folder's key; the result carries
                        // either error text or the new ItemKey and FolderKey.
                        var result = await StiRecent.Connector.CreateReportTemplateAsync(this.designerControl.Report, level.Key, reportName, bytes);

                        if (!string.IsNullOrEmpty(result.Error))
                        {
                            CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), result.Error, "", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        this.skipUpdateCurrentFolder = true;
                        StiRecent.Current.InvokeCloudFolderChanged(level.Key);
                        this.skipUpdateCurrentFolder = false;

                        var folderPath = await StiRecent.Connector.GetFullPathAsync(result.ItemKey);
                        StiRecent.Current.AddCloudFile(reportName, result.ItemKey, result.FolderKey, folderPath, false, true);

                        await this.FillItemsAsync();
                    }
                }
                else
                {
                    // Nothing is uploaded; the warning text comes from the connector.
                    var quotaMaximumFileSizeExceededText = StiRecent.Connector.GetQuotaMaximumFileSizeExceededText();
                    CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), quotaMaximumFileSizeExceededText, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into an error box so they do not escape the async void
                // handlers that call this method.
                CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                this.buttonSave.IsEnabled = true;
                this.progressSave.IsActive = false;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every Loaded event but does work only while NeedToUpdate is true; the flag is
        /// cleared before any await, so a repeated Loaded during the fetch cannot start a second
        /// one.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;

                if (this.GotoRecentFolder != null)
                {
                    await this.GotoFolderAsync();
                    this.GotoRecentFolder = null;
                }

                await this.FillItemsAsync();
            }
        }

        /// <summary>
        /// Acts only when the release point lies inside the selected entry's bounds in its own
        /// coordinates. A single click opens a folder, while a file only has its name copied into
        /// the box without saving.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
                return;

            var bounds = new Rect(0, 0, item.ActualWidth, item.ActualHeight);

            if (bounds.Contains(e.GetPosition(item)))
            {
                var currentItem = (StiRecentCloudFileStructureItem) item.Tag;

                if (currentItem.IsFolder)
                    await this.ProcessItemClickAsync(currentItem);
                else
                    this.textBoxFileName.Text = currentItem.Name;
            }
        }

        /// <summary>
        /// Double-click saves only for files; folders are already handled by the mouse-up handler.
        /// </summary>
        private async void ListBoxFileStructure_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
                return;

            var bounds = new Rect(0, 0, item.ActualWidth, item.ActualHeight);

            if (bounds.Contains(e.GetPosition(item)))
            {
                var currentItem = (StiRecentCloudFileStructureItem)item.Tag;
                if (!currentItem.IsFolder)
                    await this.ProcessSaveAsync();
            }
        }

        /// <summary>
        /// Moves one level up and reloads; the button is enabled only when FillItemsAsync found
        /// AllowLevelUp true.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.cloudFileStructure.MoveBack();

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Takes the clicked entry from e.Source rather than from a selection, then behaves like
        /// the main list: folders open, files fill the name box.
        /// </summary>
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(e.Source is Ribbon22FileStructureListBoxItem item))
                return;

            var bounds = new Rect(0, 0, item.ActualWidth, item.ActualHeight);

            if (bounds.Contains(e.GetPosition(item)))
            {
                var currentItem = (StiRecentCloudFileStructureItem)item.Tag;

                if (currentItem.IsFolder)
                    await this.ProcessItemClickAsync(currentItem);
                else
                    this.textBoxFileName.Text = currentItem.Name;
            }
        }

        /// <summary>
        /// The dialog receives the navigation state; on OK the list reloads with the new folder's
        /// ItemKey so it is selected and scrolled into view.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new StiNewCloudFolderWindow(this.cloudFileStructure)
            {
                Owner = this.rootControl.NativateRibbonMenu.DesignerControl.Parameters.GetRootWindow()
            };

            var result = window.ShowDialog();
            if (result == true)
                await this.FillItemsAsync(window.ItemKey);
        }

        /// <summary>
        /// Coming from a date sort starts at name ascending, and further clicks alternate; for
        /// example, DateModifiedDesc goes to NameAsc, then NameDesc, then NameAsc.
        /// </summary>
        private async void ButtonSortByName_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.DateModifiedAsc:
                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;

                case StiRecentFileStructureSort.NameAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameDesc;
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.NameAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Mirrors the name sort: coming from a name sort starts at date ascending, and further
        /// clicks alternate ascending and descending.
        /// </summary>
        private async void ButtonSortByDateModified_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                case StiRecentFileStructureSort.NameDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedDesc;
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    this.cloudFileStructure.Sort = StiRecentFileStructureSort.DateModifiedAsc;
                    break;
            }

            await this.FillItemsAsync();
        }

        private void TextBoxFileName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Any non-empty text enables Save, including a name made only of spaces.
            this.buttonSave.IsEnabled = (this.textBoxFileName.Text.Length > 0);
        }

        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            await this.ProcessSaveAsync();
        }

        /// <summary>
        /// Consumes the skip flag once; otherwise it reloads only when the changed folder key
        /// equals the key of the level being shown.
        /// </summary>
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

        /// <summary>
        /// Case-insensitive substring search over the names already loaded for the current level,
        /// with no cloud request; for example, "rep" matches "Report1.mrt" and "Reports\". Empty
        /// text or no match closes the popup.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.CloudLevel = null;
                this.textBoxSearch.ClosePopup();
            }
            else
            {
                var folders = new List<StiRecentCloudFileStructureItem>();
                var files = new List<StiRecentCloudFileStructureItem>();
                
                var textLower = this.textBoxSearch.Text.ToLowerInvariant();
                var level = this.cloudFileStructure.CurrentLevel;

                if (level.Folders != null)
                    folders.AddRange(level.Folders.Where((x) => x.Name.ToLowerInvariant().Contains(textLower)));

                if (level.Files!= null)
                    files.AddRange(level.Files.Where((x) => x.Name.ToLowerInvariant().Contains(textLower)));

                if (folders.Count > 0 || files.Count > 0)
                {
                    // The copy keeps the level's keys and IsRoot, so FillItemsSearch keeps the
                    // connector's order at the top level and applies the sort elsewhere.
                    this.textBoxSearch.CloudLevel = new StiRecentCloudFileStructureLevel
                    {
                        Name = level.Name
                        , Key = level.Key
                        , FolderKey = level.FolderKey
                        , IsRoot = level.IsRoot
                        , Folders = folders
                        , Files = files
                    };
                    this.textBoxSearch.ShowPopup();

                    this.FillItemsSearch();
                }
                else
                {
                    this.textBoxSearch.Level = null;
                    this.textBoxSearch.ClosePopup();
                }
            }
        }

        /// <summary>
        /// With no selection, Save, Delete and Pin are disabled. With a selection, Open applies
        /// only to folders and Save only to files, while Delete and Pin apply to both.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
            {
                this.menuItemSave.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;

                return;
            }

            var cloudItem = (StiRecentCloudFileStructureItem)item.Tag;

            this.menuItemOpen.IsEnabled = cloudItem.IsFolder;
            this.menuItemSave.IsEnabled = !cloudItem.IsFolder;
            this.menuItemDelete.IsEnabled = true;
            this.menuItemPinToRecentList.IsEnabled = true;
        }

        /// <summary>
        /// Reuses the click path: a file has its name copied and is saved, and a folder is opened.
        /// </summary>
        private async void MenuItemSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
                return;

            await this.ProcessItemClickAsync((StiRecentCloudFileStructureItem)item.Tag);
        }

        /// <summary>
        /// Deletes the selected item by ItemKey without a confirmation prompt. On error the message
        /// is shown and the list is kept; on success other listeners are notified and the list
        /// reloads.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
                return;

            var cloudItem = (StiRecentCloudFileStructureItem)item.Tag;

            this.lockCommands = true;
            var error = await StiRecent.Connector.DeleteItemAsync(cloudItem.ItemKey);
            this.lockCommands = false;

            if (!string.IsNullOrEmpty(error))
            {
                CloudMessageBox.Show(this.designerControl.Parameters.GetRootWindow(), error, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            this.skipUpdateCurrentFolder = true;
            StiRecent.Current.InvokeCloudFolderChanged(this.cloudFileStructure.CurrentLevel.Key);
            this.skipUpdateCurrentFolder = false;

            await this.FillItemsAsync();
        }

        /// <summary>
        /// Resolves the item's full path, returning silently when it is null. It then pins folders
        /// through AddCloudFolder and files through AddCloudFile together with their folder key.
        /// </summary>
        private async void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            if (!(this.listBoxFileStructure.SelectedItem is Ribbon22FileStructureListBoxItem item))
                return;

            var cloudItem = (StiRecentCloudFileStructureItem)item.Tag;

            this.lockCommands = true;
            var path = await StiRecent.Connector.GetFullPathAsync(cloudItem.ItemKey);
            this.lockCommands = false;

            if (path == null)
                return;

            if (cloudItem.IsFolder)
                StiRecent.Current.AddCloudFolder(cloudItem.Name, cloudItem.ItemKey, path, true, true);
            else
                StiRecent.Current.AddCloudFile(cloudItem.Name, cloudItem.ItemKey, cloudItem.FolderKey, path, true, true);
        }
        #endregion        
    }
}
