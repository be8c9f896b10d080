/*
 * Provides the "save as" page for cloud storage: it browses a cloud folder tree held in
 * cloudFileStructure and saves the designer's current report into the folder being shown. On first
 * load it can jump to a recent folder (GotoFolderAsync) and then calls FillItemsAsync, which
 * fetches the current level through StiRecent.Connector and lists folders first, then files, in
 * the order chosen by the sort buttons. Clicking a folder moves into it and refills the list;
 * clicking or picking a file puts its name into the name box, and ProcessSaveAsync then creates a
 * new template or replaces the one with that name. After a save or delete, the control raises the
 * shared cloud-folder-changed notification and uses skipUpdateCurrentFolder so its own handler
 * skips the reload it is about to do itself. A search box filters the already loaded level into a
 * popup list without asking the server again.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.WpfDesign;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiSaveAsStimulsoftCloudUserControl : UserControl
    {
        #region Properties
        /// <summary>
        /// When true, the next Loaded event refreshes the list; This_Loaded clears it, so later
        /// Loaded events do nothing until it is set again.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;

        /// <summary>
        /// Recent folder to open on the next refreshing load; This_Loaded consumes it and sets it
        /// back to null after navigating.
        /// </summary>
        internal StiRecentFolder GotoRecentFolder { get; set; }

        /// <summary>
        /// Owning save-as menu control; the designer control and the window that owns dialogs are
        /// taken from it.
        /// </summary>
        private StiMenuItem2013SaveAsUserControl rootControl;

        /// <summary>
        /// Navigation state for the browser: the chain of Levels from the root to the current
        /// folder, the CurrentLevel and the active Sort.
        /// </summary>
        private StiRecentCloudFileStructure cloudFileStructure;

        private StiWpfDesignerControl designerControl;

        /// <summary>
        /// Set while a delete or pin request is waiting on the connector, so a second delete or pin
        /// command returns at once instead of starting another request.
        /// </summary>
        private bool lockCommands = false;

        /// <summary>
        /// Set around each InvokeCloudFolderChanged call made here, so Current_CloudFolderChanged
        /// ignores the notification this control caused and does not reload twice.
        /// </summary>
        private bool skipUpdateCurrentFolder = false;
        #endregion

        /// <summary>
        /// Builds the control for one save-as menu. Images and texts are set up before the default
        /// file name (the localized report component name) is filled in. The control also
        /// subscribes to folder-change notifications shared by every recent-files view, and the
        /// cloud listing is first loaded only when the control is loaded.
        /// </summary>
        public StiSaveAsStimulsoftCloudUserControl(StiMenuItem2013SaveAsUserControl rootControl)
        {
            InitializeComponent();

            this.rootControl = rootControl;
            this.designerControl = this.rootControl.DesignerControl;

            this.cloudFileStructure = new StiRecentCloudFileStructure();

            DoScaling();
            Localize();
            this.textBoxSearch.SetRootWindow(StiWindowHelper.FindWindow(this.rootControl.DesignerControl));

            this.textBoxFileName.Text = StiLocalization.Get("Components", "StiReport");

            StiRecent.Current.CloudFolderChanged += Current_CloudFolderChanged;

            this.Loaded += This_Loaded;
        }

        /// <summary>
        /// Fills every caption, header, watermark and tooltip with localized text. The folder
        /// button's label gets a fixed product caption here, and UpdateCurrentFullPath replaces it
        /// with the real path on each refill.
        /// </summary>
        public void Localize()
        {
            this.buttonChangeCurrentFolderLabel.Text = "Stimulsoft Cloud";
            this.buttonSortByNameLabel.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSortByDateModifiedLabel.Text = StiLocalization.Get("RecentFiles", "DateModified");
            this.buttonNewFolderLabel.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "Search");

            this.menuItemOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.menuItemSave.Header = StiLocalization.Get("Buttons", "Save");
            this.menuItemDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.menuItemPinToRecentList.Header = StiLocalization.Get("RecentFiles", "PinToRecentList");

            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");

            this.buttonUpLevel.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "SelectToNavigateUpOneLevel"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Assigns the button and search-box icons. Both sort buttons use the same sort image;
        /// UpdateSortType later shows only one of them and rotates it to show the direction.
        /// </summary>
        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Browse(),
                this.buttonChangeCurrentFolderImage, StiScaleImageMode.RatioHeight, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Folder(),
                this.buttonNewFolderImage, StiScaleImageMode.RatioHeight, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(),
                this.buttonSortByNameImage, StiScaleImageMode.RatioHeight, false);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Ribbon22.Sort(),
                this.buttonSortByDateModifiedImage, StiScaleImageMode.RatioHeight, false);

            this.textBoxSearch.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Search());
            this.textBoxSearch.CancelSearchIcon = StiControlsWpfImages.ToImage(StiControlsWpfImages.SystemParts.Remove());

            this.buttonUpLevel.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.LevelUp());
        }

        /// <summary>
        /// Rebuilds the folder button label as the whole path from the root level to the current
        /// one, joined by " » ", with every backslash removed from each level name. For example,
        /// levels "Root" and "Sales\" are shown as "Root » Sales".
        /// </summary>
        private void UpdateCurrentFullPath()
        {
            this.buttonChangeCurrentFolderLabel.Inlines.Clear();
            for (int index = 0; index < this.cloudFileStructure.Levels.Count; index++)
            {
                var level = this.cloudFileStructure.Levels[index];
                if (index > 0) this.buttonChangeCurrentFolderLabel.Inlines.AddRun(" » ");
                this.buttonChangeCurrentFolderLabel.Inlines.AddRun(level.Name.Replace($"\\", ""));
            }
        }

        /// <summary>
        /// Shows the sort image only on the button for the active sort field and hides the other
        /// one. Ascending order uses no transform, and descending order turns the image 180
        /// degrees.
        /// </summary>
        private void UpdateSortType()
        {
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = null;
                    }
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByNameImage.RenderTransform = new RotateTransform(180);
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = null;
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        this.buttonSortByNameImage.Visibility = System.Windows.Visibility.Collapsed;
                        this.buttonSortByDateModifiedImage.Visibility = System.Windows.Visibility.Visible;
                        this.buttonSortByDateModifiedImage.RenderTransform = new RotateTransform(180);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reloads the main list for the current level and, if itemKey matches a listed folder or
        /// file, selects that item and scrolls it into view. The list is cleared first, so without
        /// a connector it is simply left empty. While loading, the root grid is disabled and the
        /// progress ring is shown; both are restored at the end.
        /// </summary>
        private async Task FillItemsAsync(string itemKey = null)
        {
            this.listBoxFileStructure.Items.Clear();

            if (StiRecent.Connector == null)
                return;

            this.progress.IsActive = true;
            this.rootGrid.IsEnabled = false;

            // Cached children of the current level are cleared before asking the connector, so
            // items from an earlier fetch cannot stay in the list next to fresh ones.
            var currentLevel = this.cloudFileStructure.CurrentLevel;
            currentLevel.Folders?.Clear();
            currentLevel.Files?.Clear();

            // Up-level and new-folder buttons and the path and sort indicators are updated before
            // the await, so they already match the level being loaded.
            this.buttonUpLevel.IsEnabled = this.cloudFileStructure.AllowLevelUp;
            this.buttonNewFolder.IsEnabled = StiRecent.Connector != null;
            UpdateCurrentFullPath();
            UpdateSortType();

            await StiRecent.Connector.FillLevelAsync(currentLevel);
            StiRecentCloudFileStructureItem[] folders = null;
            StiRecentCloudFileStructureItem[] files = null;

            // Folders and files are sorted separately with the same key, and folders are always
            // added first. A null collection leaves its array null, so that group is skipped.
            switch (this.cloudFileStructure.Sort)
            {
                case StiRecentFileStructureSort.NameAsc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderBy(x => x.Name).ToArray();

                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderBy(x => x.Name).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.NameDesc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderByDescending(x => x.Name).ToArray();

                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderByDescending(x => x.Name).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedAsc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderBy(x => x.DateModified).ToArray();

                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderBy(x => x.DateModified).ToArray();
                    }
                    break;

                case StiRecentFileStructureSort.DateModifiedDesc:
                    {
                        if (currentLevel.Folders != null)
                            folders = currentLevel.Folders.OrderByDescending(x => x.DateModified).ToArray();

                        if (currentLevel.Files != null)
                            files = currentLevel.Files.OrderByDescending(x => x.DateModified).ToArray();
                    }
                    break;
            }

            // Every tenth item added pauses with Task.Delay(1), which gives the dispatcher time to
            // render and handle input. For 25 folders the loop pauses after the 10th and the 20th;
            // the counter starts again at 0 for files.
            if (folders != null)
            {
                int step = 0;
                foreach (var item in folders)
                {
                    var ribbon22ListBoxItem = CreateFolderItem(item, true, false);
                    this.listBoxFileStructure.Items.Add(ribbon22ListBoxItem);

                    // Item keys are compared, not names, so the item is found again even when
                    // names repeat; with the default null itemKey nothing is selected.
                    if (itemKey == item.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = ribbon22ListBoxItem;
                        ribbon22ListBoxItem.BringIntoView();
                    }

                    if (++step == 10)
                    {
                        step = 0;
                        await Task.Delay(1);
                    }
                }
            }

            if (files != null)
            {
                int step = 0;
                foreach (var item in files)
                {
                    var ribbon22ListBoxItem = CreateFileItem(item, true, false);
                    this.listBoxFileStructure.Items.Add(ribbon22ListBoxItem);

                    if (itemKey == item.ItemKey)
                    {
                        this.listBoxFileStructure.SelectedItem = ribbon22ListBoxItem;
                        ribbon22ListBoxItem.BringIntoView();
                    }

                    if (++step == 10)
                    {
                        step = 0;
                        await Task.Delay(1);
                    }
                }
            }

            this.rootGrid.IsEnabled = true;
            this.progress.IsActive = false;
        }

        /// <summary>
        /// Builds the list entry for a folder, with the source item kept in Tag for click handlers.
        /// In the main list the tooltip shows the folder's ItemKey. In the search popup it shows
        /// where the item lives, which FillItemsSearch needs because the popup has no path label of
        /// its own.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFolderItem(StiRecentCloudFileStructureItem dir, bool showDateModified, bool isSearchMode)
        {
            var ribbon22ListBoxItem = new Ribbon22FileStructureListBoxItem
            {
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Ribbon22.Folder(StiImageSize.Large)),
                Tag = dir
            };

            if (isSearchMode)
            {
                var tooltipTextBlock = new TextBlock() { FontSize = 11d, TextWrapping = TextWrapping.Wrap, MaxWidth = 350.0D, Margin = new Thickness(2) };
                // At the root (one level) the tooltip is only the folder name without a trailing
                // backslash. Deeper down, it joins the level names from index 1 onward, skipping
                // the root, with their backslashes removed, and then adds the folder name as it
                // stands. For example, levels Root, "Sales\", "Monthly\" and folder "Q1\" give
                // "Sales » Monthly » Q1\".
                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var text = dir.Name;
                    if (text.EndsWith("\\"))
                        text = text.Substring(0, text.Length - 1);
                    tooltipTextBlock.Inlines.AddRun(text);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1) tooltipTextBlock.Inlines.AddRun(" » ");
                        var level = this.cloudFileStructure.Levels[index];
                        tooltipTextBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    tooltipTextBlock.Inlines.AddRun(" » ");
                    tooltipTextBlock.Inlines.AddRun(dir.Name);
                }

                ribbon22ListBoxItem.ToolTip = new StiToolTip { Content = tooltipTextBlock, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }
            else
            {
                ribbon22ListBoxItem.ToolTip = new StiToolTip { Content = new TextBlock { FontSize = 11d, Text = dir.ItemKey, TextWrapping = TextWrapping.Wrap, MaxWidth = 350.0D, Margin = new Thickness(2) }, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }

            // Only main-list entries get a date column; search entries pass false and show none.
            if (showDateModified)
                ribbon22ListBoxItem.DateModified = $"{dir.DateModified.ToShortDateString()} {dir.DateModified.ToShortTimeString()}";

            // A trailing backslash on the folder name is dropped for display, so "Sales\" is shown
            // as "Sales".
            var folderName = dir.Name;
            if (folderName.EndsWith("\\"))
                folderName = folderName.Substring(0, folderName.Length - 1);

            ribbon22ListBoxItem.Text = folderName;

            return ribbon22ListBoxItem;
        }

        /// <summary>
        /// Builds the list entry for a file. The visible text is the name without its extension,
        /// while the tooltips use the full name. The search tooltip uses the same path layout as
        /// CreateFolderItem, and the main-list tooltip is just the file name.
        /// </summary>
        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file, bool showDateModified, bool isSearchMode)
        {
            string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(file.Name);
            var ribbon22ListBoxItem = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = fileNameWithoutExtension,
                Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Files.ReportCloudFile())
            };

            if (isSearchMode)
            {
                var tooltipTextBlock = new TextBlock() { FontSize = 11d, TextWrapping = TextWrapping.Wrap, MaxWidth = 350.0D, Margin = new Thickness(2) };
                if (this.cloudFileStructure.Levels.Count == 1)
                {
                    var text = file.Name;
                    if (text.EndsWith("\\"))
                        text = text.Substring(0, text.Length - 1);
                    tooltipTextBlock.Inlines.AddRun(text);
                }
                else
                {
                    for (int index = 1; index < this.cloudFileStructure.Levels.Count; index++)
                    {
                        if (index > 1) tooltipTextBlock.Inlines.AddRun(" » ");
                        var level = this.cloudFileStructure.Levels[index];
                        tooltipTextBlock.Inlines.AddRun(level.Name.Replace("\\", ""));
                    }

                    tooltipTextBlock.Inlines.AddRun(" » ");
                    tooltipTextBlock.Inlines.AddRun(file.Name);
                }

                ribbon22ListBoxItem.ToolTip = new StiToolTip { Content = tooltipTextBlock, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }
            else
            {
                ribbon22ListBoxItem.ToolTip = new StiToolTip { Content = new TextBlock { FontSize = 11d, Text = file.Name, TextWrapping = TextWrapping.Wrap, MaxWidth = 350.0D, Margin = new Thickness(2) }, Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint };
            }

            if (showDateModified)
                ribbon22ListBoxItem.DateModified = $"{file.DateModified.ToShortDateString()} {file.DateModified.ToShortTimeString()}";

            return ribbon22ListBoxItem;
        }

        /// <summary>
        /// Handles activation of a list item. For a folder it moves into it, clears and closes the
        /// search, and reloads the list. For a file it copies the file's name into the name box and
        /// starts a save. Because the name then matches an existing file, ProcessSaveAsync takes
        /// the replace path and asks for confirmation first.
        /// </summary>
        private async Task ProcessItemClickAsync(StiRecentCloudFileStructureItem item)
        {
            if (item.IsFolder)
            {
                this.cloudFileStructure.MoveTo(item);
                this.textBoxSearch.Text = string.Empty;
                this.textBoxSearch.ClosePopup();
                this.textBoxSearch.Level = null;
                await FillItemsAsync();
            }
            else
            {
                this.textBoxFileName.Text = item.Name;

                await ProcessSaveAsync();
            }
        }

        /// <summary>
        /// Fills the search popup from the filtered level that TextBoxSearch_TextChanged stored on
        /// the search box; if none is stored, the popup list is just left empty. At the root, the
        /// filtered folders and files keep the order they were found in. At any other level they
        /// are sorted with the same rule as the main list.
        /// </summary>
        private void FillItemsSearch()
        {
            this.listBoxFileStructureSearch.Items.Clear();

            var level = this.textBoxSearch.CloudLevel as StiRecentCloudFileStructureLevel;
            if (level == null)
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
                        }
                        break;

                    case StiRecentFileStructureSort.NameDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.Name).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.Name).ToArray();
                        }
                        break;

                    case StiRecentFileStructureSort.DateModifiedAsc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderBy(x => x.DateModified).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderBy(x => x.DateModified).ToArray();
                        }
                        break;

                    case StiRecentFileStructureSort.DateModifiedDesc:
                        {
                            if (level.Folders != null)
                                folders = level.Folders.OrderByDescending(x => x.DateModified).ToArray();

                            if (level.Files != null)
                                files = level.Files.OrderByDescending(x => x.DateModified).ToArray();
                        }
                        break;
                }
            }

            // Popup entries are not focusable and have no date column. Clicks on them are handled
            // by ListBoxFileStructureSearch_BeforeMouseUp through the event source rather than
            // through a selection.
            if (folders != null)
            {
                foreach (var item in folders)
                {
                    var ribbon22ListBoxItem = CreateFolderItem(item, false, true);
                    ribbon22ListBoxItem.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(ribbon22ListBoxItem);
                }
            }

            if (files != null)
            {
                foreach (var item in files)
                {
                    var ribbon22ListBoxItem = CreateFileItem(item, false, true);
                    ribbon22ListBoxItem.Focusable = false;
                    this.listBoxFileStructureSearch.Items.Add(ribbon22ListBoxItem);
                }
            }
        }

        /// <summary>
        /// Asks the connector to rebuild cloudFileStructure's levels down to the recent folder's
        /// cloud key. It does nothing if there is no connector or no target. The caller reloads the
        /// list afterwards.
        /// </summary>
        private async Task GotoFolderAsync()
        {
            if (StiRecent.Connector == null)
                return;

            if (GotoRecentFolder == null)
                return;

            await StiRecent.Connector.FillLevelsAsync(this.cloudFileStructure, GotoRecentFolder.CloudKey);
        }

        /// <summary>
        /// Asks for a description of the changes before a cloud template is replaced. When the
        /// "Cloud"/"RequestChangesWhenSavingToCloud" setting is off (it defaults to on), it returns
        /// true with an empty description. When the dialog is cancelled, it returns false, which
        /// stops the replace.
        /// </summary>
        private bool RequestChanges(out string changes)
        {
            changes = "";
            bool needRequestChangesSaving = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
            if (!needRequestChangesSaving)
                return true;

            var window = new StiRequestChangesSavingCloudWindow
            {
                Owner = StiWindowHelper.FindWindow(designerControl)
            };

            if (window.ShowDialog() == true)
            {
                changes = window.DescriptionText;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the designer's report into the current folder under the name in the name box. An
        /// existing file with exactly that name (an == comparison, so case counts) is replaced
        /// after confirmation; otherwise a new template is created. The save button is disabled for
        /// the whole operation, and the finally block turns it back on and stops the progress ring
        /// even after an early return or an exception.
        /// </summary>
        private async Task ProcessSaveAsync()
        {
            this.buttonSave.IsEnabled = false;
            var level = this.cloudFileStructure.CurrentLevel;

            var reportName = this.textBoxFileName.Text;
            var fileReplace = level.Files?.FirstOrDefault(x => x.Name == reportName);

            try
            {
                var report = this.designerControl.Report;
                var reportData = report.SaveToByteArray();
                // The serialized report must be strictly smaller than the connector's limit; a
                // report of exactly the limit size goes to the warning branch instead.
                var recentMaxFileSize = StiRecent.Connector.GetMaxFileSize();

                if (reportData.Length < recentMaxFileSize)
                {
                    if (fileReplace != null)
                    {
                        var result = StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl),
                            string.Format(StiLocalization.Get("Questions", "qnReplace"), reportName),
                            StiOptions.Designer.GetDesignerTitle(),
                            MessageBoxButton.YesNo);

                        // Answering No, or cancelling the change-description dialog, ends the
                        // method without saving; the finally block still restores the button.
                        if (result == MessageBoxResult.Yes &&
                            RequestChanges(out var changes))
                        {
                            this.progressSave.IsActive = true;
                            var error = await StiRecent.Connector.UpdateReportTemplateDataAsync(fileReplace.ItemKey, reportData, changes, null);
                            if (!string.IsNullOrEmpty(error))
                            {
                                StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl), error, "", MessageBoxButton.OK, MessageBoxImage.Error, null);
                                return;
                            }

                            // The shared folder-changed notification lets other recent-file views
                            // refresh this folder. The flag stops this control's handler from
                            // reloading, because FillItemsAsync below does that after the
                            // recent-files entry is added.
                            this.skipUpdateCurrentFolder = true;
                            StiRecent.Current.InvokeCloudFolderChanged(level.Key);
                            this.skipUpdateCurrentFolder = false;

                            // The replaced file is added to the recent list with its existing key
                            // and folder key, using the full path that the connector resolves.
                            var fullReportPath = await StiRecent.Connector.GetFullPathAsync(fileReplace.ItemKey);
                            StiRecent.Current.AddCloudFile(fileReplace.Name, fileReplace.ItemKey, fileReplace.FolderKey, fullReportPath, false, true, true);

                            await FillItemsAsync();
                        }
                    }
                    else
                    {
                        this.progressSave.IsActive = true;
                        // A new template is created in the current level's folder. The result
                        // carries either an Error text or the new ItemKey and FolderKey, which are
                        // used for the recent-files entry.
                        var result = await StiRecent.Connector.CreateReportTemplateAsync(report, level.Key, reportName, reportData, null, null);
                        if (!string.IsNullOrEmpty(result.Error))
                        {
                            StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl), result.Error, "", MessageBoxButton.OK, MessageBoxImage.Error, null);
                            return;
                        }

                        this.skipUpdateCurrentFolder = true;
                        StiRecent.Current.InvokeCloudFolderChanged(level.Key);
                        this.skipUpdateCurrentFolder = false;

                        var fullReportPath = await StiRecent.Connector.GetFullPathAsync(result.ItemKey);
                        StiRecent.Current.AddCloudFile(reportName, result.ItemKey, result.FolderKey, fullReportPath, false, true, true);

                        await FillItemsAsync();
                    }
                }
                else
                {
                    // Reports that are too large are not sent; a warning shows the connector's own
                    // quota text.
                    var reportSize = StiRecent.Connector.GetQuotaMaximumFileSizeExceededText();
                    StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl), reportSize, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl), ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Error, null);
            }
            finally
            {
                this.buttonSave.IsEnabled = true;
                this.progressSave.IsActive = false;
            }
        }
        #region Event Handlers

        /// <summary>
        /// Runs the first refresh when the control loads. A pending recent-folder jump is applied
        /// first, so FillItemsAsync lists that folder instead of the previous level.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.NeedToUpdate)
            {
                this.NeedToUpdate = false;

                if (this.GotoRecentFolder != null)
                {
                    await GotoFolderAsync();
                    this.GotoRecentFolder = null;
                }

                await FillItemsAsync();
            }
        }

        /// <summary>
        /// Acts on mouse-up over the selected main-list item, but only if the pointer is still
        /// inside that item's bounds, so a release elsewhere does not act on an old selection. A
        /// folder is opened at once, while a file only has its name copied into the name box.
        /// </summary>
        private async void ListBoxFileStructure_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
                return;

            var srtRect = new Rect(0d, 0d, ribbonListBoxItem.ActualWidth, ribbonListBoxItem.ActualHeight);
            if (srtRect.Contains(e.GetPosition(ribbonListBoxItem)))
            {
                var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;
                if (item.IsFolder)
                {
                    await ProcessItemClickAsync(item);
                }
                else
                {
                    this.textBoxFileName.Text = item.Name;
                }
            }
        }

        /// <summary>
        /// A double-click inside the selected item saves only when it is a file, which goes through
        /// ProcessSaveAsync and so through the replace confirmation. Folders are already opened by
        /// the single-click handler.
        /// </summary>
        private async void ListBoxFileStructure_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
                return;

            var srtRect = new Rect(0d, 0d, ribbonListBoxItem.ActualWidth, ribbonListBoxItem.ActualHeight);
            if (srtRect.Contains(e.GetPosition(ribbonListBoxItem)))
            {
                var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;
                if (!item.IsFolder)
                    await ProcessSaveAsync();
            }
        }

        /// <summary>
        /// Moves one level toward the root and reloads. FillItemsAsync disables this button when
        /// AllowLevelUp is false.
        /// </summary>
        private async void ButtonUpLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.cloudFileStructure.MoveBack();
            await FillItemsAsync();
        }

        /// <summary>
        /// Same folder and file behavior as the main-list mouse-up. Here the clicked entry is taken
        /// from the event source, and the pointer must still be inside that entry's bounds.
        /// </summary>
        private async void ListBoxFileStructureSearch_BeforeMouseUp(object sender, MouseButtonEventArgs e)
        {
            var source = e.Source as Ribbon22FileStructureListBoxItem;
            if (source == null)
                return;

            var rect = new Rect(0d, 0d, source.ActualWidth, source.ActualHeight);
            if (rect.Contains(e.GetPosition(source)))
            {
                var item = (StiRecentCloudFileStructureItem)source.Tag;
                if (item.IsFolder)
                {
                    await ProcessItemClickAsync(item);
                }
                else
                {
                    this.textBoxFileName.Text = item.Name;
                }
            }
        }

        /// <summary>
        /// Opens the new-folder dialog for the current structure. If it is accepted, the list is
        /// reloaded and the created folder is selected through the ItemKey the dialog returns.
        /// </summary>
        private async void ButtonNewFolder_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var controlsForm = new Stimulsoft.Controls.Wpf.Ribbon22.StiNewCloudFolderWindow(this.cloudFileStructure)
            {
                Owner = StiWindowHelper.FindWindow(this.rootControl.DesignerControl)
            };

            if (controlsForm.ShowDialog() == true)
            {
                await FillItemsAsync(controlsForm.ItemKey);
            }
        }

        /// <summary>
        /// Switches between name ascending and name descending, and reloads. From either date sort
        /// it starts at NameAsc. For example, NameAsc → NameDesc → NameAsc on repeated clicks.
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

            await FillItemsAsync();
        }

        /// <summary>
        /// Works like the name sort button, but for the date-modified field: a name sort switches
        /// to DateModifiedAsc, and further clicks alternate ascending and descending.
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

            await FillItemsAsync();
        }

        /// <summary>
        /// Save is enabled whenever the name box holds any character, including only spaces.
        /// </summary>
        private void TextBoxFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.buttonSave.IsEnabled = this.textBoxFileName.Text.Length > 0;
        }

        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            await ProcessSaveAsync();
        }

        /// <summary>
        /// Reacts to folder changes announced by any recent-files view. The skip flag is used up
        /// once and then cleared here. Otherwise the list reloads only when the changed folder key
        /// is the level being shown.
        /// </summary>
        private async void Current_CloudFolderChanged(object sender, StiRecentCloudFolderChangedEventArgs e)
        {
            if (this.skipUpdateCurrentFolder)
            {
                this.skipUpdateCurrentFolder = false;
                return;
            }

            var level = this.cloudFileStructure.CurrentLevel;
            if (level.Key == e.FolderKey)
                await FillItemsAsync();
        }

        /// <summary>
        /// Filters the current level's already loaded folders and files by a case-insensitive
        /// substring match on the name, without a server request. For example, "rep" matches both
        /// "Reports" and "MonthlyReport". Matches are wrapped in a copy of the level that keeps its
        /// name, keys and root flag, so FillItemsSearch can sort them and build path tooltips; when
        /// nothing matches, the popup is closed.
        /// </summary>
        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the text removes the stored filtered level and hides the popup.
            if (string.IsNullOrEmpty(this.textBoxSearch.Text))
            {
                this.textBoxSearch.CloudLevel = null;
                this.textBoxSearch.ClosePopup();
                return;
            }

            var folders = new List<StiRecentCloudFileStructureItem>();
            var files = new List<StiRecentCloudFileStructureItem>();
            var textLower = this.textBoxSearch.Text.ToLowerInvariant();

            var currentLevel = this.cloudFileStructure.CurrentLevel;

            if (currentLevel.Folders != null)
                folders.AddRange(currentLevel.Folders.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (currentLevel.Files != null)
                files.AddRange(currentLevel.Files.Where(x => x.Name.ToLowerInvariant().Contains(textLower)));

            if (folders.Count > 0 || files.Count > 0)
            {
                this.textBoxSearch.CloudLevel = new StiRecentCloudFileStructureLevel()
                {
                    Name = currentLevel.Name,
                    Key = currentLevel.Key,
                    FolderKey = currentLevel.FolderKey,
                    IsRoot = currentLevel.IsRoot,
                    Folders = folders,
                    Files = files
                };

                this.textBoxSearch.ShowPopup();
                FillItemsSearch();
            }
            else
            {
                this.textBoxSearch.Level = null;
                this.textBoxSearch.ClosePopup();
            }
        }

        /// <summary>
        /// Sets up the context menu for the selected main-list item: Open works only for folders
        /// and Save only for files, while Delete and Pin work for both. With no selection, Save,
        /// Delete and Pin are disabled.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
            {
                this.menuItemSave.IsEnabled = false;
                this.menuItemDelete.IsEnabled = false;
                this.menuItemPinToRecentList.IsEnabled = false;
                return;
            }
            var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;

            this.menuItemOpen.IsEnabled = item.IsFolder;
            this.menuItemSave.IsEnabled = !item.IsFolder;
            this.menuItemDelete.IsEnabled = true;
            this.menuItemPinToRecentList.IsEnabled = true;
        }

        /// <summary>
        /// Sends the selected item through ProcessItemClickAsync, so a file is saved under its own
        /// name and goes through the replace confirmation.
        /// </summary>
        private async void MenuItemSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
                return;

            var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;

            await ProcessItemClickAsync(item);
        }

        /// <summary>
        /// Deletes the selected folder or file on the server. lockCommands is held only while the
        /// request is awaited. An error text is shown and stops the method; on success other views
        /// are told about the change, with the self-skip flag set, and the list is reloaded.
        /// </summary>
        private async void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
                return;

            var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;

            this.lockCommands = true;
            var error = await StiRecent.Connector.DeleteItemAsync(item.ItemKey);
            this.lockCommands = false;

            if (!string.IsNullOrEmpty(error))
            {
                StiMessageBox.Show(StiWindowHelper.FindWindow(this.designerControl), error, "", MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            this.skipUpdateCurrentFolder = true;
            StiRecent.Current.InvokeCloudFolderChanged(cloudFileStructure.CurrentLevel.Key);
            this.skipUpdateCurrentFolder = false;

            await FillItemsAsync();
        }

        /// <summary>
        /// Pins the selected item to the recent list, using the full path from the connector; a
        /// null path ends the method silently. Folders are added with AddCloudFolder, and files are
        /// added with AddCloudFile together with their folder key.
        /// </summary>
        private async void MenuItemPinToRecentList_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.lockCommands)
                return;

            if (StiRecent.Connector == null)
                return;

            var ribbonListBoxItem = this.listBoxFileStructure.SelectedItem as Ribbon22FileStructureListBoxItem;
            if (ribbonListBoxItem == null)
                return;

            var item = (StiRecentCloudFileStructureItem)ribbonListBoxItem.Tag;

            this.lockCommands = true;
            var fullPath = await StiRecent.Connector.GetFullPathAsync(item.ItemKey);
            this.lockCommands = false;

            if (fullPath == null)
                return;

            if (item.IsFolder)
                StiRecent.Current.AddCloudFolder(item.Name, item.ItemKey, fullPath, true, true, true);
            else
                StiRecent.Current.AddCloudFile(item.Name, item.ItemKey, item.FolderKey, fullPath, true, true, true);
        }
        #endregion
    }
}
