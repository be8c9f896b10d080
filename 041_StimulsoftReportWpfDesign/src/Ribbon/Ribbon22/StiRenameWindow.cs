/*
 * Modal dialog that asks for a new name for a recent file or folder and checks it before
 * accepting. The constructor stores the item and the level it sits in, then fills the text box
 * with the current name. On load the text box takes focus with its text selected. OK or Enter
 * checks the typed name: it must be non-empty, contain no invalid file-name characters, and match
 * no other sibling of the same kind when case is ignored. On success DialogResult becomes true and
 * the caller reads ItemName.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiRenameWindow : StiWindow
    {
        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("Buttons", "Rename");
            labelName.Text = Loc.GetCleaned("Report", "LabelName");
            // This fills the box with the existing name, so currentItem must be assigned before
            // Localize runs.
            textBoxName.Text = currentItem.Name;
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing limits the focus and select-all to the first load.
            this.Loaded -= This_Loaded;

            textBoxName.Focus();
            textBoxName.SelectAll();
        }

        /// <summary>
        /// Enter confirms the dialog the same way as the OK button, including validation.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                ButtonOK_Click(sender, e);
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (string.IsNullOrEmpty(textBoxName.Text) || textBoxName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                errorControl.Text = StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                errorControl.Visibility = Visibility.Visible;
                return;
            }

            // Every comparison below lower-cases both sides with the invariant culture, so
            // "Report" and "REPORT" count as the same name.
            var nameLower = textBoxName.Text.ToLowerInvariant();

            // A name equal to the current one, ignoring case, closes without setting DialogResult,
            // so ShowDialog returns false; renaming "Sales" to "sales", for example, is treated as
            // no change.
            if (nameLower == currentItem.Name.ToLowerInvariant())
            {
                Close();
                return;
            }

            if (currentItem.IsFolder)
            {
                var folders = currentLevel.Folders;
                if (folders != null)
                {
                    // The item itself is excluded by reference, so only other folders in the same
                    // level count as clashes. For example, renaming "A" to "b" fails when a
                    // sibling is named "B".
                    var existsFolder = folders.FirstOrDefault(x => x != currentItem && x.Name.ToLowerInvariant() == nameLower);
                    if (existsFolder != null)
                    {
                        errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                        errorControl.Visibility = Visibility.Visible;
                        return;
                    }
                }
            }
            else
            {
                var files = currentLevel.Files;
                if (files != null)
                {
                    var exsitsFile = files.FirstOrDefault(x => x != currentItem && x.Name.ToLowerInvariant() == nameLower);
                    if (exsitsFile != null)
                    {
                        errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                        errorControl.Visibility = Visibility.Visible;
                        return;
                    }
                }
            }

            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }
        #endregion

        public string ItemName => textBoxName.Text;

        private StiRecentFileStructureLevel currentLevel;
        private StiRecentFileStructureItem currentItem;

        #region Ctor
        public StiRenameWindow(StiRecentFileStructureLevel currentLevel, StiRecentFileStructureItem currentItem)
        {
            InitializeComponent();

            this.currentLevel = currentLevel;
            this.currentItem = currentItem;

            Localize();
            Loaded += This_Loaded;
        }
        #endregion
    }
}
