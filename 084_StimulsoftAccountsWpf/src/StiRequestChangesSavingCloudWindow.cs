/*
 * A modal dialog that asks for a description of the changes before a cloud save, with a checkbox
 * that decides whether it is asked again. OK stores the checkbox in the shared
 * "RequestChangesWhenSavingToCloud" setting and sets DialogResult to true, and the caller then
 * reads DescriptionText. The window restores its saved state when built and stores it when closed.
 */
namespace Stimulsoft.Accounts.Wpf
{
    #region using

    using System;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using Stimulsoft.Accounts.Wpf.ControlsV2;

    #endregion

    public partial class StiRequestChangesSavingCloudWindow : StiWindow
    {
        #region Methods
        public StiRequestChangesSavingCloudWindow()
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();

            StiWindowHelper.LoadStateWindow(this);
            // The checkbox starts from the same setting, default true, that decides whether the
            // dialog is shown at all.
            this.checkBoxAskChanges.IsChecked = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
        }

        public string DescriptionText
        {
            get
            {
                // A null or empty text box gives an empty string, never null.
                if (!string.IsNullOrEmpty(this.textBoxDescription.Text))
                    return this.textBoxDescription.Text;

                return string.Empty;
            }
        }


        private void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Description");
            this.textBlockAskChanges.Text = StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            this.textBlockDescription.Text = Loc.GetCleaned("Cloud", "TextDescriptionChanges");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Handlers

        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            // Current settings are loaded first, so that only this key changes before they are
            // written back.
            StiSettings.Load();
            StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", this.checkBoxAskChanges.IsChecked.GetValueOrDefault());
            StiSettings.Save();

            // Setting DialogResult closes the modal dialog. Escape or Cancel leaves it false,
            // which the caller treats as cancelling the save.
            this.DialogResult = true;
        }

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
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void TextBlockAskChanges_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label toggles the checkbox. A null (indeterminate) state stays null,
            // because negating a nullable bool keeps null.
            this.checkBoxAskChanges.IsChecked = !this.checkBoxAskChanges.IsChecked;
        }
        #endregion
    }
}
