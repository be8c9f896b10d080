/*
 * Shows a modal dialog that asks for a new folder name for the local recent-files structure and
 * only validates it, creating nothing itself. The caller passes the current level, reads ItemName
 * after ShowDialog returns true, and does any creation itself. The name box starts with the
 * localized window title and is focused and selected on first load so typing replaces it. Escape
 * and Cancel close the window without a true result.
 */
using System.Linq;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiNewFolderWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiNewFolderWindow : ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Level whose Folders list is checked for a case-insensitive name clash.
        /// </summary>
        private Base.RecentFiles.StiRecentFileStructureLevel currentLevel;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a new item name.
        /// </summary>
        public string ItemName
        {
            get
            {
                // Reads the text box live rather than a stored copy, so it returns the default
                // title text if the user never edited it, even after Cancel.
                return this.textBoxName.Text;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.labelName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            this.textBoxName.Text = Base.Localization.StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Detached after the first run so the selection happens only once.
            this.Loaded -= this.This_Loaded;
            this.textBoxName.Focus();
            this.textBoxName.SelectAll();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            // Disabled while validating; every failing branch re-enables it so the user can
            // correct the name and retry.
            this.buttonOK.IsEnabled = false;

            // Check one of an input name
            if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                // Empty names and names containing characters invalid in file names are refused
                // with a localized message.
                this.errorControl.Text = Base.Localization.StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                this.errorControl.Visibility = System.Windows.Visibility.Visible;
                this.buttonOK.IsEnabled = true;
                return;
            }

            // Check on a folder with this name already exists
            if (this.currentLevel.Folders != null)
            {
                // Invariant lower-casing makes "Data" and "DATA" clash; when Folders is null no
                // duplicate check is done.
                var nameLower = this.textBoxName.Text.ToLowerInvariant();
                var item = this.currentLevel.Folders.FirstOrDefault(x => x.Name.ToLowerInvariant() == nameLower);
                if (item != null)
                {
                    this.errorControl.Text = Base.Localization.StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                    this.errorControl.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOK.IsEnabled = true;
                    return;
                }
            }

            // Closes the dialog with a true result, signalling the caller to read ItemName.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        public StiNewFolderWindow(Base.RecentFiles.StiRecentFileStructureLevel currentLevel)
            : base()
        {
            InitializeComponent();
            this.currentLevel = currentLevel;
            this.Localize();
            this.Loaded += this.This_Loaded;
        }
    }
}
