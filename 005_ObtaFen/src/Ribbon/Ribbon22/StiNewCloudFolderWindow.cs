/*
 * Shows a dialog that asks for a new cloud folder name and creates the folder under the current
 * level of the recent-cloud-file structure. The name must be non-empty, must contain no invalid
 * file-name characters, and must not match an existing folder at that level, ignoring case. A
 * valid name is sent to StiRecent.Connector asynchronously. A string result becomes ItemKey and
 * the dialog closes with DialogResult true. An exception result is shown inline and the dialog
 * stays open.
 */
#region Using

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.IO;
using Stimulsoft.Base.RecentFiles;
#endregion

namespace ObtaFen.Ribbon.Ribbon22
{
    /// <summary>
    /// Interaction logic for StiNewCloudFolderWindow.xaml
    /// </summary>
    public partial class StiNewCloudFolderWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Level captured at construction; its Folders list is used for the duplicate check and its
        /// Key as the parent of the new folder.
        /// </summary>
        private StiRecentCloudFileStructureLevel currentLevel;

        #endregion

        #region Properties

        /// <summary>
        /// Key returned by the connector for the created folder; it stays null unless the result
        /// was a string.
        /// </summary>
        public string ItemKey { get; private set; }

        #endregion

        #region Constructors

        public StiNewCloudFolderWindow(StiRecentCloudFileStructure cloudFileStructure)
        {
            InitializeComponent();
            this.currentLevel = cloudFileStructure.CurrentLevel;

            this.Localize();
            this.Loaded += This_Loaded;
        }
        
        #endregion

        #region Methods

        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.labelName.Text = Loc.GetCleaned("Report", "LabelName");

            // The name box is pre-filled with the localized title text, and the Loaded handler
            // selects it all so typing replaces it.
            this.textBoxName.Text = StiLocalization.Get("Cloud", "FolderWindowTitleNew");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        #endregion

        #region Handlers

        void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            // Focus and select-all wait for Loaded so that the text box exists in a shown window.
            this.textBoxName.Focus();
            this.textBoxName.SelectAll();
        }

        /// <summary>
        /// Escape closes the dialog without setting DialogResult.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Validation runs in order: connector present, name well-formed, name unique. The first
        /// failure stops the method. The error line is hidden first so an earlier message does not
        /// linger.
        /// </summary>
        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.errorControl.Visibility = System.Windows.Visibility.Collapsed;

            // With no connector the click returns silently; no error is shown and the dialog stays
            // open.
            if (StiRecent.Connector == null)
                return;

            if (string.IsNullOrEmpty(this.textBoxName.Text) || this.textBoxName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
            {
                this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageInvalidFolderName");
                this.errorControl.Visibility = Visibility.Visible;
                return;
            }

            if (this.currentLevel.Folders != null)
            {
                var nameLower = this.textBoxName.Text.ToLowerInvariant();
                // Names are compared in lower case. An existing "Reports" rejects "reports" or
                // "REPORTS".
                var equalName = this.currentLevel.Folders.FirstOrDefault(x => x.Name.ToLowerInvariant() == nameLower);
                if (equalName != null)
                {
                    this.errorControl.Text = StiLocalization.Get("RecentFiles", "MessageThatNameAlreadyExists");
                    this.errorControl.Visibility = Visibility.Visible;
                    return;
                }
            }

            this.progress.IsActive = true;

            // The progress indicator is active only while the connector call is awaited. The
            // result is an object that is checked for Exception or string below.
            var resultObject = await StiRecent.Connector.CreateNewFolderAsync(this.textBoxName.Text, this.currentLevel.Key);
            this.progress.IsActive = false;

            if (resultObject is Exception)
            {
                this.errorControl.Text = (resultObject as Exception).Message;
                this.errorControl.Visibility = Visibility.Visible;
                return;
            }

            if (resultObject is string)
            {
                ItemKey = resultObject as string;
            }

            // DialogResult is set to true for any result that is not an Exception. If the result
            // is not a string either, ItemKey stays null.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        #endregion
    }
}
