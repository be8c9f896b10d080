/*
 * Shows a modal dialog that asks for a new cloud folder name and creates that folder through the
 * shared recent-files connector. The constructor keeps only the current level of the cloud
 * structure and fills the localized texts, so the name box starts with the window title text. On
 * first load that text is focused and fully selected, so typing replaces it. OK rejects invalid or
 * duplicate names, then awaits folder creation with the progress indicator active. On success it
 * stores the returned key in ItemKey and closes with a true result; Escape and Cancel close
 * without one.
 */
using System.Linq;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiNewCloudFolderWindow.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiNewCloudFolderWindow : ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Level captured at construction; its Folders list feeds the duplicate-name check and its
        /// Key is passed as the parent key when the folder is created.
        /// </summary>
        private Stimulsoft.Base.RecentFiles.StiRecentCloudFileStructureLevel currentLevel;
        #endregion

        #region Properties
        /// <summary>
        /// Gets a new item key.
        /// </summary>
        public string ItemKey
        {
            // Assigned only when creation returns a string, so it stays null after Cancel, Escape,
            // or any non-string result.
            get;
            private set;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.labelName.Text = Base.Localization.Loc.GetCleaned("Report", "LabelName");
            // Seeds the name box with the same text as the title, giving a default name that
            // This_Loaded selects for overwriting.
            this.textBoxName.Text = Base.Localization.StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribes at once so focusing and selecting happen only on the first load.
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

        private async void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;

            // Disabled up front so a second click cannot start a second creation while the await
            // is pending; each failure branch below re-enables it.
            this.buttonOK.IsEnabled = false;
            this.errorControl.Visibility = System.Windows.Visibility.Collapsed;

            // Process is not active
            if (Base.RecentFiles.StiRecent.Connector == null)
                return;

            // Check on of input name
            if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                // An empty name, or one containing any character the file system forbids in file
                // names, such as a slash, shows the localized invalid-name message.
                this.errorControl.Text = Base.Localization.StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                this.errorControl.Visibility = System.Windows.Visibility.Visible;
                this.buttonOK.IsEnabled = true;
                return;
            }

            // Check on a folder with this name already exists
            if (this.currentLevel.Folders != null)
            {
                // Both sides are lower-cased with the invariant culture, so "Reports" is refused
                // when a sibling named "reports" exists; with no Folders list the check is
                // skipped.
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

            this.progress.IsActive = true;
            // The result is a plain object: an Exception means failure and its message is shown,
            // while a string is taken as the new folder's key.
            var res = await Base.RecentFiles.StiRecent.Connector.CreateNewFolderAsync(this.textBoxName.Text, this.currentLevel.Key);
            this.progress.IsActive = false;
            if (res is System.Exception)
            {
                this.errorControl.Text = ((System.Exception)res).Message;
                this.errorControl.Visibility = System.Windows.Visibility.Visible;
                this.buttonOK.IsEnabled = true;
                return;
            }

            if (res is string)
            {
                this.ItemKey = res as string;
            }

            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        public StiNewCloudFolderWindow(Base.RecentFiles.StiRecentCloudFileStructure cloudFileStructure)
            : base()
        {
            InitializeComponent();
            // Only the current level is kept; the rest of the structure is not referenced
            // afterwards.
            this.currentLevel = cloudFileStructure.CurrentLevel;
            this.Localize();
            this.Loaded += this.This_Loaded;
        }
    }
}
