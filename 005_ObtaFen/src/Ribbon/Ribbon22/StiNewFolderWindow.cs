/*
 * Dialog that asks for a new folder name inside the recent-files structure level passed to the
 * constructor. The constructor stores that level, localizes the texts and hooks Loaded so the
 * prefilled name gets focus and is selected. OK shows an error and keeps the dialog open when the
 * name is empty, holds invalid file-name characters or matches an existing folder in the level
 * ignoring case. Otherwise it sets DialogResult to true, and the caller reads ItemName. Escape and
 * Cancel close without a result.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiNewFolderWindow : StiWindow
    {
        #region Fields
        private StiRecentFileStructureLevel currentLevel = null;
        #endregion

        #region Properties
        public string ItemName => textBoxName.Text;
        #endregion

        #region Methods.Localization
        private void Localize()
        {
            Title = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            labelName.Text = Loc.GetCleaned("Report", "LabelName");

            // The name box starts with the same localized text as the title, so the SelectAll on
            // load lets typing replace it at once.
            textBoxName.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");

            // Ampersands mark access keys in these strings and are removed so they do not appear
            // in the button text.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so focus and selection happen only on the first
            // load.
            Loaded -= This_Loaded;

            textBoxName.Focus();
            textBoxName.SelectAll();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка имени
            if (string.IsNullOrEmpty(textBoxName.Text) || textBoxName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                errorControl.Text = StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                errorControl.Visibility = Visibility.Visible;
                return;
            }

            // When Folders is null the duplicate check is skipped and any valid name is accepted.
            if (currentLevel.Folders != null)
            {
                // Both sides are lowercased with the invariant culture, so "Reports" is rejected
                // when "reports" exists.
                string nameLower = textBoxName.Text.ToLowerInvariant();
                var fileStructureItem = currentLevel.Folders.FirstOrDefault(x => x.Name.ToLowerInvariant() == nameLower);

                if (fileStructureItem != null)
                {
                    errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                    errorControl.Visibility = Visibility.Visible;
                    return;
                }
            }

            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }
        #endregion

        public StiNewFolderWindow(StiRecentFileStructureLevel currentLevel)
        {
            InitializeComponent();
            this.currentLevel = currentLevel;
            Localize();
            Loaded += This_Loaded;
        }
    }
}
