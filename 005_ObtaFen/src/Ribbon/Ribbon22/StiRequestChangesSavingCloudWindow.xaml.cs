/*
 * Dialog that asks for a description of changes before saving to the cloud, and lets the user
 * choose whether to be asked again. The constructor reads the stored choice into the checkbox. OK
 * or Enter writes the choice back to settings and sets DialogResult to true. Cancel or Escape
 * closes the dialog without saving the choice, and the caller can read the typed text through
 * DescriptionText.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Ribbon.Ribbon22
{
    public partial class StiRequestChangesSavingCloudWindow : StiWindow
    {
        /// <summary>
        /// Returns an empty string, never null, when the box has no text.
        /// </summary>
        public string DescriptionText => string.IsNullOrEmpty(textBoxDescription.Text) ? string.Empty : textBoxDescription.Text;

        public StiRequestChangesSavingCloudWindow()
        {
            InitializeComponent();
            // In the designer, the icon, localization and settings reads are skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = null;
            Localize();

            // Defaults to checked when no value has been stored yet.
            checkBoxAskChanges.IsChecked = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
        }

        private void Localize()
        {
            Title = StiLocalization.Get("PropertyMain", "Description");

            labelAskChanges.Text = StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            labelDescription.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("Cloud", "TextDescriptionChanges");

            // Strips every ampersand from the localized button captions.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // An indeterminate (null) checkbox is saved as false.
            StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", checkBoxAskChanges.IsChecked.GetValueOrDefault());
            StiSettings.Save();

            // Setting DialogResult on a modal window closes it and makes ShowDialog return true.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // DialogResult stays unset here, so ShowDialog returns false.
            Close();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            textBoxDescription.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        { 
            // Enter acts like OK, so the setting is written and DialogResult is set; Escape ends
            // the dialog like Cancel and leaves the setting unchanged.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                ButtonOk_Click(sender, e);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void TextBlockAskChanges_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label toggles the checkbox; a null state stays null under negation.
            checkBoxAskChanges.IsChecked = !checkBoxAskChanges.IsChecked;
        }
    }
}
