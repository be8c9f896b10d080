/*
 * Builds a save dialog for the designer's report that lets the user pick a file name, a save
 * format and a destination folder from the recent-folders list. Formats come from the report save
 * services plus option-driven extra entries, and folders are split into a pinned list and an other
 * list that mirror the folder list box order. Cloud folders are uploaded from this window, either
 * as a new template or as an update after the user picks which existing file to replace. Local
 * folders are only checked for an existing file here; the window then closes with a positive
 * result and exposes the chosen path through its properties. Pin and default changes are written
 * back to the shared recent-folders store right away.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using ObtaFen.Images;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiSaveThisFileWindow : StiWindowV2
    {
        #region Fields
        /// <summary>
        /// Pinned folders in list box order; when a default folder exists it is kept at index 0,
        /// ahead of the other pinned entries.
        /// </summary>
        private List<StiRecentFolder> foldersPinned = new List<StiRecentFolder>();

        /// <summary>
        /// Unpinned folders, shown in the list box directly after all pinned ones, so a folder's
        /// list box index is its position here plus the pinned count.
        /// </summary>
        private List<StiRecentFolder> foldersOther = new List<StiRecentFolder>();

        private StiDesignerControl designerControl;

        /// <summary>
        /// List box item of the current save-as default folder, or null when no default is set; the
        /// default handler reads it to undo the old default's styling.
        /// </summary>
        private Ribbon22SaveAsListBoxItem defaultListBoxItem;

        /// <summary>
        /// Set while pin or default handlers remove, insert and reselect items, so the
        /// selection-changed handler keeps the location popup open during those moves.
        /// </summary>
        private bool lockClosePopup;

        /// <summary>
        /// True when the recent list was empty and placeholder folders were shown; those items get
        /// no pin or default controls.
        /// </summary>
        private bool emptyFoldersMode;

        /// <summary>
        /// Position of the JSON save service in the save service list, or -1 if none is registered.
        /// </summary>
        private int jsonFilterIndex = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the more-options button, which also closes the dialog with a positive
        /// result, so a caller can tell that choice apart from a real save.
        /// </summary>
        public bool IsMoreOptionsMode
        {
            get; private set;
        }

        /// <summary>
        /// Extension of the selected format, such as ".mrt"; it follows the combo box because the
        /// selection handler copies the tag's filter into FilterName.
        /// </summary>
        public string Extension
        {
            get
            {
                return this.comboBoxFilters.FilterName;
            }
        }

        /// <summary>
        /// Compares the combo box index with the JSON service's position, so it relies on the first
        /// combo box entries following the service list order used in InitFilters.
        /// </summary>
        public bool IsJsonFilter
        {
            get
            {
                return this.comboBoxFilters.SelectedIndex == jsonFilterIndex;
            }
        }

        public string FilterText
        {
            get
            {
                // Display text of the selected format entry; null when the entry's content is not
                // a filter tag.
                return ((this.comboBoxFilters.SelectedItem as StiComboBoxItem).Content as StiFilterTag)?.Text;
            }
        }

        public string FileName
        {
            get
            {
                return this.textBoxFileName.Text;
            }
        }

        /// <summary>
        /// Plain concatenation, for example "Invoice" and ".mrt" give "Invoice.mrt"; the text box
        /// is not trimmed.
        /// </summary>
        public string FileNameWithExtension 
        {
            get
            {
                return this.textBoxFileName.Text + this.comboBoxFilters.FilterName;
            }
        }

        /// <summary>
        /// Joins the selected folder's path with the name and extension, e.g. "C:\Reports" and
        /// "Invoice.mrt" give "C:\Reports\Invoice.mrt"; without a folder in the tag only the bare
        /// file name is returned.
        /// </summary>
        public string FullFileName
        {
            get
            {
                var currentItem = this.listBoxFolders.SelectedItem as Ribbon22SaveAsListBoxItem;
                var currentFolder = currentItem.Tag as StiRecentFolder;
                if (currentFolder == null)
                    return this.FileNameWithExtension;

                return Path.Combine(currentFolder.Path, this.FileNameWithExtension);
            }
        }
        #endregion

        #region Class
        /// <summary>
        /// One format entry in the combo box: its display text, the extension it saves with, and
        /// whether it may be offered when a cloud folder is selected.
        /// </summary>
        private sealed class StiFilterTag
        {
            #region Properties
            public string Text { get; set; }

            public string Filter { get; set; }

            public bool AllowCloud { get; set; }
            #endregion

            #region Methods
            /// <summary>
            /// Returns the display text, so the entry shows as readable text wherever it is turned
            /// into a string.
            /// </summary>
            public override string ToString()
            {
                return this.Text;
            }
            #endregion

            #region Ctor
            public StiFilterTag(string text, string filter, bool allowCloud)
            {
                this.Text = text;
                this.Filter = filter;
                this.AllowCloud = allowCloud;
            }
            #endregion
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the window's captions from the localization tables; ampersands are removed from
        /// the Cancel text and colons from the file name label.
        /// </summary>
        private void Localize()
        {
            this.buttonMoreOptions.Text = StiLocalization.Get("Buttons", "MoreOptions") + "...";
            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelFileName.Text = StiLocalization.Get("Cloud", "labelFileName").Replace(":", "");

            this.labelChooseLocation.Text = StiLocalization.Get("RecentFiles", "ChooseALocation");
            this.moreLocationsButton.Text = StiLocalization.Get("RecentFiles", "MoreLocations");

            this.labelHeader.Text = StiLocalization.Get("RecentFiles", "SaveThisFile");
            this.Title = StiLocalization.Get("RecentFiles", "SaveThisFile");
        }

        /// <summary>
        /// Fills the format combo box, first from the save services' filter string and then with
        /// entries switched on by designer options, each of which ends up saving a report template,
        /// an assembly or source code.
        /// </summary>
        private void InitFilters()
        {
            // Find the JSON service's index in the same service order that GetReportFilters is
            // assumed to follow, so IsJsonFilter can match it against the combo box index.
            var sl = StiSLService.GetReportSLServices(StiSLActions.Save);
            var indexItem = 0;
            foreach (var s in sl)
            {
                if (s is StiJsonReportSLService)
                {
                    jsonFilterIndex = indexItem;
                    break;
                }
                indexItem++;
            }

            StiReport report = this.designerControl.Report;
            // Source-code extension of the report's script language, used by the last four option
            // entries below.
            var dsl = report.Language.GetProvider().FileExtension;
            // The filter string alternates text and pattern, so the entries are read in pairs: for
            // example "Report Template|*.mrt" gives the text "Report Template" and, after removing
            // "*", the extension ".mrt".
            var filters = StiSLService.GetReportFilters(StiSLActions.Save).Split('|');
            for (var index = 0; index < filters.Length; index += 2)
            {
                var extension = filters[index + 1].Replace("*", string.Empty);
                // Only pairs whose extension is exactly ".mrt" may be used for cloud folders;
                // every other format is hidden when a cloud folder is selected.
                var stiFilterTag = new StiFilterTag(filters[index], extension, extension == ".mrt");
                this.comboBoxFilters.Items.Add(new StiComboBoxItem
                {
                    Content = stiFilterTag
                });
            }

            // The embedded-data entry is offered only when signed in to an account, and it is
            // excluded from cloud saving even though its extension is ".mrt".
            if (StiOptions.Designer.AllowSaveReportTemplateWithEmbededData &&
                StiAccountSettings.CurrentAccount != null)
            {
                // The localized value is also a text|pattern pair; only the text before the first
                // "|" is used for display.
                var text = StiLocalization.Get("FileFilters", "ReportEmbededDataFiles").Split('|')[0];
                var stiFilterTag = new StiFilterTag(text, ".mrt", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }

            if (StiOptions.Designer.AllowSaveToAssembly)
            {
                var text = StiLocalization.Get("FileFilters", "DllFiles").Split('|')[0];
                var stiFilterTag = new StiFilterTag(text, ".dll", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }

            if (StiOptions.Designer.AllowSaveToSourceCode)
            {
                // The format string receives the language and the extension twice; only the part
                // before the first "|" is kept as display text.
                var text = string.Format(StiLocalization.Get("FileFilters", "LanguageFiles"), report.Language,
                    dsl, dsl).Split('|')[0];
                // The same extension is built for all four source-code variants, so only their
                // texts and combo box positions tell them apart.
                var stiFilterTag = new StiFilterTag(text, $".{dsl}", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }

            if (StiOptions.Designer.AllowSaveToSourceCodeForSilverlight)
            {
                var text = string.Format(StiLocalization.Get("FileFilters", "LanguageForSilverlightFiles"), report.Language,
                        dsl, dsl).Split('|')[0];
                var stiFilterTag = new StiFilterTag(text, $".{dsl}", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }

            if (StiOptions.Designer.AllowSaveSourceCodeForInheritedReports)
            {
                var text = string.Format(StiLocalization.Get("FileFilters", "InheritedLanguageFiles"), report.Language,
                        dsl, dsl).Split('|')[0];
                var stiFilterTag = new StiFilterTag(text, $".{dsl}", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }

            if (StiOptions.Designer.AllowSaveStandaloneReport)
            {
                var text = string.Format(StiLocalization.Get("FileFilters", "StandaloneReportFiles"), report.Language,
                        dsl, dsl).Split('|')[0];
                var stiFilterTag = new StiFilterTag(text, $".{dsl}", false);
                this.comboBoxFilters.Items.Add(new StiComboBoxItem()
                {
                    Content = stiFilterTag
                });
            }
        }

        /// <summary>
        /// Fills the folder list box once the window is loaded: the default folder first, then
        /// pinned folders, then the rest, each group ordered by DateModified from oldest to newest.
        /// </summary>
        private void BuildLevel()
        {
            StiRecentFolder defaultFolder = null;
            // Sorting happens before grouping, so the pinned and other lists each keep that date
            // order.
            var orderedFolders =
                    from element in StiRecent.Current.RecentFolders
                    orderby element.DateModified
                    select element;
            foreach (var folder in orderedFolders)
            {
                // The default folder goes to the front of the pinned list whatever its own
                // IsPinned flag says.
                if (folder.Guid == StiRecent.Current.SaveAsDefaultFolder)
                {
                    defaultFolder = folder;
                    foldersPinned.Insert(0, folder);
                }
                else
                {
                    if (folder.IsPinned)
                        foldersPinned.Add(folder);
                    else
                        foldersOther.Add(folder);
                }
            }

            // With no recent folders at all, placeholder locations are offered instead and
            // emptyFoldersMode turns off pin and default controls for them.
            if (StiRecent.Current.RecentFolders.Count == 0)
            {
                emptyFoldersMode = true;
                try
                {
                    // A cloud location is added only when an account is signed in; its path
                    // carries the user name in square brackets.
                    if (StiAccountSettings.CurrentAccount != null)
                        foldersPinned.Add(new StiRecentFolder { Name = "Stimulsoft Cloud", Path = $"[{StiAccountSettings.CurrentAccount.User.UserName}] Stimulsoft Cloud" });

                    DirectoryInfo di1 = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    foldersPinned.Add(new StiRecentFolder { Name = di1.Name, Path = di1.FullName });

                    DirectoryInfo di2 = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                    foldersPinned.Add(new StiRecentFolder { Name = di2.Name, Path = di2.FullName });

                    DriveInfo[] drives = DriveInfo.GetDrives();
                    // Drives that are not ready, such as an empty optical drive, are skipped.
                    foreach (DriveInfo drive in drives)
                    {
                        if (drive.IsReady)
                            foldersPinned.Add(new StiRecentFolder { Name = drive.Name.Replace("\\", ""), Path = drive.RootDirectory.FullName });
                    }
                }
                catch { }
            }

            // Pinned items are added first and then other items, matching the order the pin and
            // default handlers keep in step with the two lists.
            foreach (var folder in foldersPinned)
            {
                // Reference comparison; only the folder instance picked as default above matches.
                var isDefault = defaultFolder == folder;
                var folderItem = this.CreateFolderItem(folder, isDefault);
                this.listBoxFolders.Items.Add(folderItem);

                if (isDefault)
                {
                    this.listBoxFolders.SelectedItem = folderItem;
                    defaultListBoxItem = folderItem;
                }
            }

            foreach (var folder in foldersOther)
            {
                var isDefault = defaultFolder == folder;
                var folderItem = this.CreateFolderItem(folder, isDefault);
                this.listBoxFolders.Items.Add(folderItem);

                if (isDefault)
                {
                    this.listBoxFolders.SelectedItem = folderItem;
                    defaultListBoxItem = folderItem;
                }
            }

            // Without a default folder the first item is selected, so a location is always chosen
            // once the list is not empty.
            if (this.listBoxFolders.SelectedItem == null)
            {
                this.listBoxFolders.SelectedItem = this.listBoxFolders.Items[0];
            }
        }

        /// <summary>
        /// Builds one list box item for a folder: a display path, an icon for cloud or local, a
        /// tooltip with the full path and, outside empty mode, pin and default controls wired to
        /// this window's handlers.
        /// </summary>
        private Ribbon22SaveAsListBoxItem CreateFolderItem(StiRecentFolder folder, bool isDefault)
        {
            // The display path swaps backslashes for " » ", so "C:\Users\Docs" shows as "C: »
            // Users » Docs".
            var item = new Ribbon22SaveAsListBoxItem
            {
                Tag = folder,
                Path = folder.Path.Replace("\\", " » "),
                Icon = folder.IsCloud ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.BigCloud()) : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Folder()),
                TextDefault = StiLocalization.Get("PropertyMain", "Default"),
                ToolTip = new Stimulsoft.Controls.Wpf.ControlsV3.StiToolTip
                {
                    Placement = PlacementMode.Bottom,
                    Content = new TextBlock
                    {
                        FontSize = 11.0,
                        Text = folder.Path,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350.0,
                        Margin = new Thickness(2.0)
                    }
                }
            };

            // The default item cannot be pinned or made default again; only it shows the default
            // marker.
            if (!emptyFoldersMode)
            {
                item.AllowPin = !isDefault;
                item.AllowDefault = !isDefault;
                item.ShowDefault = isDefault ? Visibility.Visible : Visibility.Collapsed;
                item.IsPinned = folder.IsPinned;
                item.PinChanged += Item_PinChanged;
                item.DefaultChanged += Item_DefaultChanged;

                // For a pinned folder the selected image shows the unpin icon and the tooltip
                // offers unpinning; unpinned folders show the pin icon in both states.
                if (folder.IsPinned)
                {
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "UnpinFromList"), PlacementMode.Bottom);
                }
                else
                {
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "PinToList"), PlacementMode.Bottom);
                }
            }

            // Cloud items keep the whole path as their name; local ones use the last folder name,
            // and for a drive root such as "C:\" the backslash is stripped to leave "C:".
            if (folder.IsCloud)
            {
                item.Text = folder.Path;
            }
            else
            {
                DirectoryInfo di = new DirectoryInfo(folder.Path);
                item.Text = di.Name.Replace("\\", "");
            }

            return item;
        }

        /// <summary>
        /// Uploads the report as a new template into the given cloud folder and returns the
        /// connector's result; returns null when no cloud connector is available.
        /// </summary>
        private async Task<StiRecentCreateReportTemplateResult> SaveToCloudAsync(string fileName, StiRecentFolder folder, string changes)
        {
            if (StiRecent.Connector == null)
                return null;

            var report = this.designerControl.Report;

            var services = StiSLService.GetReportSLServices(StiSLActions.Save);
            // The JSON service is used when the JSON format is selected, otherwise the XML
            // service.
            var service = this.IsJsonFilter ?
                (StiReportSLService)services.FirstOrDefault(x => x is StiJsonReportSLService) : services.FirstOrDefault(x => x is StiXmlReportSLService);

            byte[] data = null;
            using (var stream = new MemoryStream())
            {
                // The report's own name is changed to the chosen file name before saving, so the
                // change remains on the designer's report afterwards.
                report.ReportName = fileName;
                report.Save(service, stream);

                data = stream.ToArray();
            }

            var result = await StiRecent.Connector.CreateReportTemplateAsync(report, folder.CloudKey, fileName, data, changes);

            return result;
        }

        /// <summary>
        /// Serializes the report the same way as SaveToCloudAsync but overwrites the data of an
        /// existing cloud item; returns the connector's error text, which is empty or null on
        /// success, and null when there is no connector.
        /// </summary>
        private async Task<string> UpdateInCloudAsync(string fileName, string itemKey, string changes)
        {
            if (StiRecent.Connector == null)
                return null;

            var report = this.designerControl.Report;

            var services = StiSLService.GetReportSLServices(StiSLActions.Save);
            var service = this.IsJsonFilter ?
                (StiReportSLService)services.FirstOrDefault(x => x is StiJsonReportSLService) : services.FirstOrDefault(x => x is StiXmlReportSLService);

            byte[] data = null;
            using (var stream = new MemoryStream())
            {
                report.ReportName = fileName;
                report.Save(service, stream);

                data = stream.ToArray();
            }

            var error = await StiRecent.Connector.UpdateReportTemplateDataAsync(itemKey, data, changes);

            return error;
        }

        /// <summary>
        /// Factory handed to the connector so it can create an item for each file it finds.
        /// </summary>
        private IStiRecentCloudFileStructureItem CreateFileStructureItem()
        {
            return new StiRecentCloudFileStructureItem();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes first so the folder list is built only on the first load.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            this.BuildLevel();
        }

        /// <summary>
        /// Escape first closes the location popup if it is open; only a second Escape closes the
        /// window.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                if (this.buttonChooseLocation.IsChecked == true)
                {
                    this.buttonChooseLocation.IsChecked = false;
                    return;
                }

                this.Close();
            }
        }

        /// <summary>
        /// Closes with a positive result in more-options mode without checking the name or folder.
        /// </summary>
        private void ButtonMoreOptions_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.IsMoreOptionsMode = true;

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close();
        }

        /// <summary>
        /// Saves to a cloud folder directly; for a local folder it only asks for confirmation
        /// before overwriting, then closes with a positive result and writes no file itself.
        /// </summary>
        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.error.Visibility = Visibility.Collapsed;

            var currentItem = this.listBoxFolders.SelectedItem as Ribbon22SaveAsListBoxItem;
            if (currentItem == null) return;

            var currentFolder = (StiRecentFolder)currentItem.Tag;

            try
            {
                // The window stays disabled while awaiting the cloud calls; the finally block
                // re-enables it on every exit, including the early returns.
                this.IsEnabled = false;

                if (currentFolder.IsCloud)
                {
                    // Without a connector the method returns, finally re-enables the window, and
                    // the dialog stays open.
                    if (StiRecent.Connector == null)
                        return;

                    this.progressSave.IsActive = true;

                    // Looks up existing templates with the same name in the target folder to
                    // decide between updating one and creating a new one.
                    var oldFiles = await StiRecent.Connector.GetReportTemplateListByNameAsync(currentFolder.CloudKey, this.FileName, this.CreateFileStructureItem);

                    if (oldFiles != null && oldFiles.Count > 0)
                    {
                        // When matches exist the user picks which file to replace and may add a
                        // change description; cancelling keeps this window open.
                        var changesWindow = new StiReplaceCloudFileWindow(this.FileName, oldFiles)
                        {
                            Owner = this,
                        };
                        
                        if (changesWindow.ShowDialog() == true)
                        {
                            var error = await this.UpdateInCloudAsync(this.FileName, changesWindow.CurrentFile.ItemKey, changesWindow.DescriptionText);
                            if (!string.IsNullOrEmpty(error))
                            {
                                this.error.Text = "We can't reach that folder right now. It's possible tou're not corrected to it or the folder no longer exists.";
                                this.error.Visibility = Visibility.Visible;
                                return;
                            }

                            var fullPath = await StiRecent.Connector.GetFullPathAsync(changesWindow.CurrentFile.ItemKey);
                            // The updated cloud file is recorded in the recent files under its
                            // full cloud path.
                            StiRecent.Current.AddCloudFile(this.FileName, changesWindow.CurrentFile.ItemKey, changesWindow.CurrentFile.FolderKey, fullPath, false, true);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // No file of that name exists, so a new template is created with no change
                        // description.
                        var state = await this.SaveToCloudAsync(this.FileName, currentFolder, null);
                        if (!string.IsNullOrEmpty(state.Error))
                        {
                            this.error.Text = state.Error;
                            this.error.Visibility = Visibility.Visible;
                            return;
                        }

                        var fullPath = await StiRecent.Connector.GetFullPathAsync(state.ItemKey);
                        StiRecent.Current.AddCloudFile(this.FileName, state.ItemKey, state.FolderKey, fullPath, false, true);
                    }
                }
                else
                {
                    // The existence check uses the same path that FullFileName returns.
                    var fileName = Path.Combine(currentFolder.Path, this.FileNameWithExtension);
                    if (File.Exists(fileName) == true)
                    {
                        var replaceWindow = new StiReplaceFileWindow(this.FileNameWithExtension)
                        {
                            Owner = this,
                        };

                        // Saving continues only if the replace window closes with a positive
                        // result and the replace choice is set; otherwise this window stays open.
                        replaceWindow.ShowDialog();
                        if (replaceWindow.DialogResult != true || !replaceWindow.IsReplaceExistsFile)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in the error text and the window stays open.
                this.error.Text = ex.Message;
                this.error.Visibility = Visibility.Visible;
                return;
            }
            finally
            {
                this.IsEnabled = true;
                this.progressSave.IsActive = false;
            }

            // Reached only after a successful cloud save or a local path that is free or confirmed
            // for overwrite.
            this.DialogResult = true;
        }

        /// <summary>
        /// Save is enabled only for a non-empty name without characters that file names cannot
        /// contain; a name like "a/b" disables it.
        /// </summary>
        private void TextBoxFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var invalidChars = Path.GetInvalidFileNameChars();
            this.buttonSave.IsEnabled = this.textBoxFileName.Text.Length > 0 && this.textBoxFileName.Text.IndexOfAny(invalidChars) == -1;
        }

        /// <summary>
        /// Copies the selected tag's extension into FilterName, which Extension and
        /// FileNameWithExtension read.
        /// </summary>
        private void ComboBoxFilters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.comboBoxFilters.SelectedItem as StiComboBoxItem;
            if (item != null)
            {   
                var tag = item.Content as StiFilterTag;
                this.comboBoxFilters.FilterName = tag.Filter;
            }
        }

        /// <summary>
        /// Updates the location button to the selected folder and, for cloud folders, hides the
        /// formats not allowed there.
        /// </summary>
        private void ListBoxFolders_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.listBoxFolders.SelectedItem as Ribbon22SaveAsListBoxItem;
            if (item == null) return;

            // Skipped while the pin or default handlers reorder items, so their remove, insert and
            // reselect steps do not close the popup.
            if (!this.lockClosePopup)
            {
                if (this.buttonChooseLocation.IsChecked == true)
                    this.buttonChooseLocation.IsChecked = false;
            }

            var folder = (StiRecentFolder)item.Tag;
            this.buttonChooseLocation.Icon = folder.IsCloud ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.BigCloud()) : StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Folder());
            this.buttonChooseLocation.TextName = item.Text;
            this.buttonChooseLocation.TextPath = item.Path;

            if (folder.IsCloud)
            {
                var updateComboBoxFilters = false;
                // Only ".mrt" service entries stay visible for cloud folders; if the selected
                // format gets hidden, the flag below triggers a reset.
                foreach (StiComboBoxItem cmbItem in this.comboBoxFilters.Items)
                {
                    var tag = cmbItem.Content as StiFilterTag;
                    if (tag.AllowCloud)
                    {
                        cmbItem.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        cmbItem.Visibility = Visibility.Collapsed;
                        if (this.comboBoxFilters.SelectedItem == cmbItem)
                            updateComboBoxFilters = true;
                    }
                }

                // The selection falls back to the first entry in the combo box.
                if (updateComboBoxFilters)
                    this.comboBoxFilters.SelectedIndex = 0;
            }
            else
            {
                // Local folders allow every format again.
                foreach (StiComboBoxItem cmbItem in this.comboBoxFilters.Items)
                {
                    cmbItem.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Toggles a folder's pin state, updates its icons and tooltip and saves the recent-folders
        /// store.
        /// </summary>
        private void Item_PinChanged(object sender, EventArgs e)
        {
            var item = (Ribbon22SaveAsListBoxItem)sender;
            var folder = (StiRecentFolder)item.Tag;

            // The default item is already first in the pinned list, so only its flag and look
            // change and it is not moved.
            if (item.ShowDefault == Visibility.Visible)
            {
                folder.IsPinned = !folder.IsPinned;
                folder.DateModified = DateTime.Now;

                if (folder.IsPinned)
                {
                    item.IsPinned = true;
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "UnpinFromList"), PlacementMode.Bottom);
                }
                else
                {
                    item.IsPinned = false;
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "PinToList"), PlacementMode.Bottom);
                }
            }
            else
            {
                // Keeps the popup open while the item is removed, reinserted and reselected below.
                this.lockClosePopup = true;

                if (folder.IsPinned)
                {
                    folder.IsPinned = false;
                    folder.DateModified = DateTime.Now;
                    foldersPinned.Remove(folder);
                    foldersOther.Add(folder);
                    this.listBoxFolders.Items.Remove(item);
                    // Pinned count plus other count minus one is the last list box position: with
                    // 3 pinned and 2 others after the move, the item is reinserted at index 4.
                    var index = foldersPinned.Count;
                    index += foldersOther.Count - 1;

                    item.IsPinned = false;
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "PinToList"), PlacementMode.Bottom);

                    this.listBoxFolders.Items.Insert(index, item);
                    this.listBoxFolders.SelectedItem = item;
                }
                else
                {
                    folder.IsPinned = true;
                    folder.DateModified = DateTime.Now;
                    foldersOther.Remove(folder);
                    foldersPinned.Add(folder);
                    this.listBoxFolders.Items.Remove(item);
                    // The folder was appended to the pinned list, so it goes in at the last pinned
                    // position: with 3 pinned after the move, at index 2.
                    var index = foldersPinned.Count - 1;

                    item.IsPinned = true;
                    item.PinImageNormal = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Pinned());
                    item.PinImageSelected = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Ribbon22.Unpinned());
                    item.PinToolTip = StiToolTipHelper.Get(StiLocalization.Get("RecentFiles", "UnpinFromList"), PlacementMode.Bottom);

                    this.listBoxFolders.Items.Insert(index, item);
                    this.listBoxFolders.SelectedItem = item;
                }

                this.lockClosePopup = false;
            }

            // Both branches save the store and raise the folders-changed notification.
            StiRecent.Current.Save();
            StiRecent.Current.InvokeRecentFoldersChanged();
        }

        /// <summary>
        /// Makes the clicked folder the save-as default, moving its item to the top and restoring
        /// the previous default to a normal item.
        /// </summary>
        private void Item_DefaultChanged(object sender, EventArgs e)
        {
            var item = (Ribbon22SaveAsListBoxItem)sender;
            var folder = (StiRecentFolder)item.Tag;

            this.lockClosePopup = true;

            // The old default gets its pin and default controls back; if it is not pinned, it
            // moves from the pinned list to the end of the other list and of the list box.
            if (this.defaultListBoxItem != null)
            {
                this.defaultListBoxItem.ShowDefault = Visibility.Collapsed;
                this.defaultListBoxItem.AllowDefault = true;
                this.defaultListBoxItem.AllowPin = true;
                var folder1 = (StiRecentFolder)defaultListBoxItem.Tag;

                if (!folder1.IsPinned)
                {
                    this.foldersPinned.Remove(folder1);
                    this.foldersOther.Add(folder1);
                    this.listBoxFolders.Items.Remove(this.defaultListBoxItem);
                    this.listBoxFolders.Items.Add(this.defaultListBoxItem);
                }

                StiRecent.Current.SaveAsDefaultFolder = null;
                this.defaultListBoxItem = null;
            }

            // The new default goes to index 0 of the pinned list, taken from whichever list held
            // it, while its own pin flag stays unchanged.
            if (folder.IsPinned)
            {
                this.foldersPinned.Remove(folder);
                this.foldersPinned.Insert(0, folder);
            }
            else
            {
                this.foldersOther.Remove(folder);
                this.foldersPinned.Insert(0, folder);
            }

            item.ShowDefault = Visibility.Visible;
            item.AllowDefault = false;
            item.AllowPin = false;

            this.listBoxFolders.Items.Remove(item);
            this.listBoxFolders.Items.Insert(0, item);
            this.listBoxFolders.SelectedItem = item;
            defaultListBoxItem = item;

            this.lockClosePopup = false;

            // Stores the new default's identifier, which BuildLevel matches against folder
            // identifiers the next time the window opens.
            StiRecent.Current.SaveAsDefaultFolder = folder.Guid;
            StiRecent.Current.Save();
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Needs the designer control before InitFilters runs, because the filters read the
        /// report's language; the folder list is built only later, on Loaded.
        /// </summary>
        public StiSaveThisFileWindow(StiDesignerControl designerControl)
        {
            this.InitializeComponent();
            this.designerControl = designerControl;

            // Starts from the report's name and falls back to the localized report caption when
            // the name is empty.
            this.textBoxFileName.Text = designerControl.Report.ReportName;
            if (string.IsNullOrEmpty(this.textBoxFileName.Text))
            {
                this.textBoxFileName.Text = StiLocalization.Get("Components", "StiReport");
            }

            this.windowBorder.OwnerWindow = this;
            this.WindowBorder = this.windowBorder;

            this.Localize();
            this.InitFilters();
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
