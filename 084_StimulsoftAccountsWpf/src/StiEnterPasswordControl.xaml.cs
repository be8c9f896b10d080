/*
 * Asks for the existing account password when a Google sign-in matches an email that is already
 * registered, and links the two accounts. The host's ShowPanel passes a token and an email, which
 * ActivateControl stores. The send button then adds the Google login to that account and signs in
 * through the host's login control with the same token. Escape and the login link return to the
 * login panel, and the forgot-password link opens that panel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System.Windows.Threading;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;

namespace Stimulsoft.Accounts.Wpf
{
    [DesignTimeVisible(false)]
    public partial class StiEnterPasswordControl : System.Windows.Controls.UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// The host whose ShowPanel, login control and panelEnterPassword container this control
        /// drives.
        /// </summary>
        private IStiAuthorizationPanelHost authorizationWindow;
        /// <summary>
        /// Set only when the control is activated, and reused later by ButtonSendPassword_Click.
        /// </summary>
        private string token;
        private string email;
        #endregion

        #region Methods
        public StiEnterPasswordControl(IStiAuthorizationPanelHost authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            var foregroundTheme = StiWpfSkinHelper.CurrentForeground;
            // In WinForms mode the image path always uses the Office2013Light folder instead of
            // the current skin's foreground.
            if (StiWpfSkinHelper.IsWinFormsMode)
                foregroundTheme = StiSkinForeground.Office2013Light;

            StiAccountScaleImageHelper.SetImage(ref imagePassword, $"Authorization/LogIn/{foregroundTheme}/password", 16, 16);

            this.textBoxPassword.Style = StiAccountV2ThemeHelper.Resources.GetCloudPasswordBoxStyle();

            this.Localize();
        }

        public void Localize()
        {
            this.labelPassword.Text = StiLocalization.Get("Password", "StiSavePasswordForm");
            this.hyperlinkLogin.Content = StiLocalization.Get("Cloud", "Login");
            this.buttonSendPassword.Content = StiLocalization.Get("A_WebViewer", "ButtonSend");
            this.hyperlinkForgotPassword.Content = StiLocalization.Get("Cloud", "HyperlinkForgotPassword");
            // The description comes from the IsRu check rather than from the localization tables.
            this.textBlosckDescription.Text = StiLocaleHelper.IsRu ?
                "Аккаунт с таким адресом электронной почты уже существует. Чтобы связать его с Google аккаунтом введите пароль учетной записи Stimulsoft." :
                "The account with this User Name (email) already exists. To associate it with your Google account, please use your Stimulsoft account password.";
        }

        public void ActivateControl(bool value, Dictionary<string, string> args)
        {
            if (value)
            {
                // When value is true, args must hold both "token" and "email" or this throws; when
                // value is false args are not read, so null is accepted.
                this.token = args["token"];
                this.email = args["email"];

                authorizationWindow.panelEnterPassword.Visibility = Visibility.Visible;
                authorizationWindow.panelEnterPassword.Focus();

                var timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(200);
                timer.Tick += (sender1, e1) =>
                {
                    (sender1 as DispatcherTimer).Stop();
                    this.textBoxPassword.Focus();
                };
                timer.Start();
            }
            else
            {
                authorizationWindow.panelEnterPassword.Visibility = Visibility.Collapsed;
            }

            // Only the active panel keeps the default button and accepts mouse input, so Enter
            // triggers Send only while this panel is shown.
            this.buttonSendPassword.IsDefault = value;
            this.IsHitTestVisible = value;
        }
        #endregion

        #region Handlers        
        private void HyperlinkForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.ForgotPassword);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key as handled stops it from bubbling on to ancestors' ordinary
                // KeyDown handlers, so here Escape only returns to the login panel.
                e.Handled = true;
                authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }

        private async void ButtonSendPassword_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.textBoxPassword.Password))
            {
                textBoxPassword.Focus();
                ErrorProviderHelper.ShowError(textBoxPassword, this, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            try
            {
                this.IsEnabled = false;
                this.progress.IsActive = true;

                // The email is passed as both the second and third arguments; the Google login is
                // added first and only then used to sign in.
                await StiUserInfo.Connection.Accounts.Users.AddLoginWithGoogleAsync(this.token, this.email, this.email, this.textBoxPassword.Password);
                await authorizationWindow.LoginControl.LoginWithGoogle(this.token);
            }
            catch (Exception ex)
            {
                // Errors from either call appear next to the password box, and the panel stays
                // open for another attempt.
                ErrorProviderHelper.ShowError(textBoxPassword, this, ex.Message);
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        private void TextBoxPasswordPasswordChanged(object sender, EventArgs e)
        {
            // The label works as a placeholder: it is hidden as soon as one character is typed and
            // shown again when the box is empty.
            this.labelPassword.Visibility = this.textBoxPassword.Password.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void HyperlinkLogin_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }
        #endregion
    }
}
