using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Authorization.RecentFiles
{
    /// <summary>
    /// The login page of the server sign-in window: signs in to the server of the window's address.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiServerLoginControl : UserControl, IStiLocalize
    {
        #region Fields
        private StiServerAuthorizationWindow authorizationWindow;
        #endregion

        #region Methods
        public StiServerLoginControl(StiServerAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            Localize();
        }

        public void Localize()
        {
            textBoxUserName.Watermark = StiLocalization.Get("Cloud", "TextUserName");
            textBoxPassword.Watermark = StiLocalization.Get("Cloud", "TextPassword");
            buttonLogin.Content = StiLocalization.Get("Cloud", "Login");
            hyperlinkForgotPassword.Content = StiLocalization.Get("Cloud", "HyperlinkForgotPassword");
            hyperlinkRegisterAccount.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkSettings.Content = StiLocalization.Get("Export", "Settings");
        }

        public void ActivateControl(bool value, bool skipSetFocus = false)
        {
            authorizationWindow.panelLogin.Visibility = value ? Visibility.Visible : Visibility.Collapsed;

            if (value && !skipSetFocus)
            {
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
                timer.Tick += (sender1, e1) =>
                {
                    ((DispatcherTimer)sender1).Stop();
                    textBoxUserName.Focus();
                };
                timer.Start();
            }

            buttonLogin.IsDefault = value;
            this.IsHitTestVisible = value;
        }
        #endregion

        #region Handlers
        private async void ButtonLogin_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = null;

            this.IsEnabled = false;
            progress.IsActive = true;

            try
            {
                if (string.IsNullOrEmpty(authorizationWindow.ServerUrl))
                {
                    errorMessage = "The server url is not set.";
                    return;
                }

                if (string.IsNullOrWhiteSpace(textBoxUserName.Text) || string.IsNullOrEmpty(textBoxPassword.Password))
                {
                    errorMessage = StiLocalization.Get("Messages", "ThisFieldIsNotSpecified");
                    return;
                }

                StiServerUserInfo.Init(authorizationWindow.ServerUrl);
                await StiServerUserInfo.Current.Connection.Accounts.Users.LoginAsync(textBoxUserName.Text, textBoxPassword.Password);

                authorizationWindow.DialogResult = true;
                authorizationWindow.Close();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            finally
            {
                if (errorMessage != null)
                    ErrorProviderHelper.ShowError2(textBoxUserName, errorMessage);

                progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        private void HyperlinkForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.ForgotPassword);
        }

        private void HyperlinkRegisterAccount_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.SignUp);
        }

        private void HyperlinkSettings_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Settings);
        }
        #endregion
    }
}
