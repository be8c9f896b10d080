/*
 * Modal dialog shown when a report being saved matches one or more existing cloud files. It lets
 * the user either replace one of them or save under a different name. The constructor keeps the
 * file name and the matching items; with more than one match it fills a list box with one row per
 * item and selects the first. Choosing replace shows the description box, widens the window and,
 * only when there are several matches, shows the file list; choosing a different name hides them
 * again. After OK the caller reads IsReplaceExistsFile, CurrentFile and DescriptionText.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiReplaceCloudFileWindow : StiWindow
    {
        private string fileName;
        private List<IStiRecentCloudFileStructureItem> list;

        #region Properties
        public bool IsReplaceExistsFile { get; private set; }

        public string DescriptionText
        {
            get
            {
                // Returns an empty string instead of null when nothing was typed.
                if (!string.IsNullOrEmpty(textBoxDescription.Text))
                {
                    return textBoxDescription.Text;
                }
                return string.Empty;
            }
        }

        public StiRecentCloudFileStructureItem CurrentFile
        {
            get
            {
                // With a single match the list box has no rows, so the only item is returned
                // directly; otherwise the selected row's Tag holds the item.
                if (list.Count == 1)
                {
                    return list[0] as StiRecentCloudFileStructureItem;
                }
                return (listBoxFiles.SelectedItem as Ribbon22FileStructureListBoxItem)?.Tag as StiRecentCloudFileStructureItem;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            labelFiles.Text = StiLocalization.Get("Permissions", "ItemFiles");
            labelDescription.Text = Loc.GetCleaned("Cloud", "TextDescriptionChanges");
            // The already-exists message is formatted with fileName, so the constructor assigns
            // fileName before calling this.
            labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), fileName);
            radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
            radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
        }

        private void BuildFiles()
        {
            foreach (var item in this.list)
            {
                var listItem = CreateFileItem(item as StiRecentCloudFileStructureItem);
                listBoxFiles.Items.Add(listItem);
            }
            // Selecting the first row means CurrentFile has a value even if the user never clicks
            // the list.
            listBoxFiles.SelectedIndex = 0;
        }

        private Ribbon22FileStructureListBoxItem CreateFileItem(StiRecentCloudFileStructureItem file)
        {
            // Each row shows the name without its extension and the modification date as short
            // date plus short time. The tooltip shows the full name, wrapped at 350 pixels.
            var item = new Ribbon22FileStructureListBoxItem
            {
                Tag = file,
                Text = Path.GetFileNameWithoutExtension(file.Name),
                Icon = StiControlsWpfImages.Files.ReportFile().ToImage(),
                DateModified = file.DateModified.ToShortDateString() + " " + file.DateModified.ToShortTimeString(),
                ToolTip = new StiToolTip
                {
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
                    Content = new TextBlock
                    {
                        FontSize = 11,
                        Text = file.Name,
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 350d,
                        Margin = new Thickness(2)
                    }
                }
            };

            return item;
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Enter closes without setting DialogResult, so ShowDialog returns false and,
                // unlike with OK, the choice is not recorded.
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // A null IsChecked counts as false, meaning save under a different name.
            IsReplaceExistsFile = radioButtonReplaceExistingFile.IsChecked.GetValueOrDefault();
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void RadioButtonReplaceExistingFile_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            listBoxFiles.Visibility = list.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            textBoxDescription.Visibility = Visibility.Visible;
            labelFiles.Visibility = Visibility.Visible;
            labelDescription.Visibility = Visibility.Visible;
            // The window is 540 wide when the list box is visible (two or more matches) and
            // otherwise 340, the same width the different-name option uses.
            Width = list.Count > 1 ? 540 : 340;
        }

        private void RadioButtonSaveChanges_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            listBoxFiles.Visibility = Visibility.Collapsed;
            textBoxDescription.Visibility = Visibility.Collapsed;
            labelFiles.Visibility = Visibility.Collapsed;
            labelDescription.Visibility = Visibility.Collapsed;
            Width = 340;
        }
        #endregion

        #region Ctor
        public StiReplaceCloudFileWindow(string fileName, List<IStiRecentCloudFileStructureItem> list)
        {
            InitializeComponent();

            this.fileName = fileName;
            this.list = list;
            if (list.Count > 1)
            {
                BuildFiles();
            }
            // RadioButtonReplaceExistingFile_Checked reads list.Count, so list is assigned above
            // before this selection is made.
            radioButtonReplaceExistingFile.IsChecked = true;
            Localize();
        }
        #endregion
    }
}
