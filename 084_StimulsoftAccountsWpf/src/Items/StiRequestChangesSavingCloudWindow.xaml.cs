/*
 * Shows a dialog asking for a description of changes when saving to the cloud, and offers a
 * checkbox to keep asking. Texts are localized and window state is restored in the constructor,
 * then saved on close. Only OK writes the checkbox to settings and sets DialogResult to true;
 * callers then read DescriptionText.
 */
using Stimulsoft.Controls.Wpf.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Stimulsoft.Accounts.Wpf.Items
{
    /// <summary>
    /// Interaction logic for StiRequestChangesSavingCloudWindow.xaml
    /// </summary>
    public partial class StiRequestChangesSavingCloudWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow, IComponentConnector
    {
        #region Properties
        /// <summary>
        /// Never null: an empty or null text box gives string.Empty.
        /// </summary>
        public string DescriptionText =>
            !string.IsNullOrEmpty(this.textBoxDescription.Text) ? this.textBoxDescription.Text : string.Empty;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Base.Localization.StiLocalization.Get("PropertyMain", "Description");
            this.textBlockAskChanges.Text = Base.Localization.StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            this.textBlockDescription.Text = Base.Localization.Loc.GetCleaned("Cloud", "TextDescriptionChanges");
            // Removes the "&" access-key markers from the localized button captions.
            this.buttonOK.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Events
        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            // Settings are loaded, changed and saved in that order, so the flag is written onto
            // the current stored settings. Cancel and Escape leave the flag unsaved.
            Report.StiSettings.Load();
            Report.StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", this.checkBoxAskChanges.IsChecked.GetValueOrDefault());
            Report.StiSettings.Save();

            this.DialogResult = true;
        }

        /// <summary>
        /// Runs however the window closes, whether by OK, Cancel or Escape.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBoxDescription.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the dialog without setting DialogResult to true, and marking the key
            // handled stops further processing.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void TextBlockAskChanges_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label toggles the checkbox. A null (indeterminate) state stays null
            // because negating a nullable bool keeps null.
            this.checkBoxAskChanges.IsChecked = !this.checkBoxAskChanges.IsChecked;
        }
        #endregion

        public StiRequestChangesSavingCloudWindow()
        {
            this.InitializeComponent();
            // In the designer, localization and settings access are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();

            StiWindowHelper.LoadStateWindow(this);
            // Defaults to true when no stored value exists, so the dialog keeps asking until the
            // user turns it off.
            this.checkBoxAskChanges.IsChecked = Report.StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
        }
    }
}
