using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Authorization.RecentFiles
{
    /// <summary>
    /// The sign-up page of the server sign-in window: registers the user on the server of the window's
    /// address, then signs in.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiServerSignUpControl : UserControl, IStiLocalize
    {
        #region Fields
        private StiServerAuthorizationWindow authorizationWindow;
        #endregion

        #region Methods
        public StiServerSignUpControl(StiServerAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            Localize();
        }

        public void Localize()
        {
            textBoxFirstName.Watermark = StiLocalization.Get("Cloud", "TextFirstName");
            textBoxLastName.Watermark = StiLocalization.Get("Cloud", "TextLastName");
            textBoxUserName.Watermark = StiLocalization.Get("Cloud", "TextUserName");
            textBoxPassword.Watermark = StiLocalization.Get("Cloud", "TextPassword");
            buttonSignUp.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkHavePassword.Content = StiLocalization.Get("Cloud", "HyperlinkHavePassword");
        }

        public void ActivateControl(bool value)
        {
            authorizationWindow.panelRegisterAccount.Visibility = value ? Visibility.Visible : Visibility.Collapsed;

            if (value)
                textBoxFirstName.Focus();

            buttonSignUp.IsDefault = value;
            this.IsHitTestVisible = value;
        }
        #endregion

        #region Handlers
        private async void ButtonSignUp_Click(object sender, RoutedEventArgs e)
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

                if (StiCheckUserDataHelper.IsValidEmail(textBoxUserName.Text) == false)
                {
                    errorMessage = StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress");
                    return;
                }

                StiServerUserInfo.Init(authorizationWindow.ServerUrl);
                var users = StiServerUserInfo.Current.Connection.Accounts.Users;
                await users.SignUpAsync(textBoxUserName.Text, textBoxPassword.Password, textBoxFirstName.Text, textBoxLastName.Text,
                    StiLocaleHelper.GetCurrentLocalization(), null);
                await users.LoginAsync(textBoxUserName.Text, textBoxPassword.Password);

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

        private void HyperlinkHavePassword_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }
        #endregion
    }
}
