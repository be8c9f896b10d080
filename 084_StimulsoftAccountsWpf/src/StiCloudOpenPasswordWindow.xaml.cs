/*
 * Modal password prompt shown before an encrypted cloud report is loaded. OK sets DialogResult to
 * true only for a non-empty password, while Cancel and Escape close without a true result. Callers
 * therefore read Password only after ShowDialog returns true.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiCloudOpenPasswordWindow : StiWindow
    {
        public StiCloudOpenPasswordWindow()
        {
            this.InitializeComponent();
            // In the designer the constructor stops after building the UI, without localized
            // texts.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.Localize();
        }

        public string Password => this.passwordBoxPassword.Password;

        public void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiLoadPasswordForm");
            this.textBlockPassword.Text = Loc.GetCleaned("Cloud", "labelPassword");
            // An ampersand in the localized caption becomes an underscore, which is WPF's
            // access-key marker.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        #region Event handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so that focus is set only on the first load.
            this.Loaded -= this.This_Loaded;
            this.passwordBoxPassword.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, RoutedEventArgs e)
        {
            if (this.passwordBoxPassword.Password.Length == 0)
            {
                this.passwordBoxPassword.Focus();
                return;
            }

            this.DialogResult = true;
        }

        private void This_CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }
}
