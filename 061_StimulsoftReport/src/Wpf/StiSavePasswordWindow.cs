/*
 * Modal prompt that collects a non-empty password. OK with an empty box shows a localized error
 * and keeps the dialog open. Otherwise the text is stored in Password and DialogResult is set to
 * true, which closes the window. Cancel and Escape close it without setting DialogResult, and the
 * window follows the global UI theme while open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf
{
    public partial class StiSavePasswordWindow
    {
        #region Fields
        /// <summary>
        /// Stays null unless OK was accepted with a non-empty password.
        /// </summary>
        public string Password { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiSavePasswordForm");
            // Strips the colon from the localized label text; the "&" replacements below turn
            // access-key markers into WPF's underscore form.
            this.labelPassword.Text = StiLocalization.Get("Cloud", "labelPassword").Replace(":", "");
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// The theme event is static, so removing the handler here keeps it from holding the closed
        /// window alive.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemChanged;
        }

        private void StiUXTheme_ThemChanged(object sender, EventArgs e)
        {
            this.tbPassword.Style = StiWpfV3ThemeHelper.Resources.GetPasswordBoxStyle();
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (this.tbPassword.Password.Length == 0)
            {
                this.errorProvider.Text = StiLocalization.Get("Password", "PasswordNotEntered");
                this.tbPassword.Focus();
                this.errorProvider.Visibility = Visibility.Visible;
            }
            else
            {
                this.errorProvider.Visibility = Visibility.Collapsed;
                this.Password = this.tbPassword.Password;
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// DialogResult is left unset, so ShowDialog returns false.
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Methods override
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Constructors
        public StiSavePasswordWindow()
        {
            InitializeComponent();
            this.Icon = StiAppIconHelper.Get();

            Localize();
            this.tbPassword.Focus();

            StiUXTheme.ThemeChanged += StiUXTheme_ThemChanged;
            // Applies the current theme style at once, since the event fires only on later
            // changes.
            StiUXTheme_ThemChanged(null, null);
            this.Closed += This_Closed;
        }
        #endregion
    }
}
