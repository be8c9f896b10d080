using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Accounts.Wpf.Authorization.RecentFiles
{
    /// <summary>
    /// The settings page of the server sign-in window: the proxy (address, port, user name and password), kept with the
    /// proxy settings of the account (StiProxy) and handed to the window.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiServerSettingsControl : UserControl, IStiLocalize
    {
        #region Fields
        private StiServerAuthorizationWindow authorizationWindow;
        #endregion

        #region Methods
        public StiServerSettingsControl(StiServerAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            Localize();

            var proxySettings = StiProxy.LoadProxySettings();
            if (proxySettings != null)
            {
                textBoxAddress.Text = proxySettings.Address;
                textBoxPort.Text = proxySettings.Port == 0 ? "" : proxySettings.Port.ToString();
                textBoxUserName.Text = proxySettings.UserName;
                textBoxPassword.Password = proxySettings.Password;
                SetWindowProxy(proxySettings);
            }
        }

        public void Localize()
        {
            labelProxy.Text = Loc.GetCleaned("Cloud", "Proxy");
            textBoxAddress.Watermark = Loc.GetCleaned("Report", "Address");
            textBoxPort.Watermark = Loc.GetCleaned("Cloud", "Port");
            textBoxUserName.Watermark = Loc.GetCleaned("Report", "LabelUserName");
            textBoxPassword.Watermark = Loc.GetCleaned("Cloud", "labelPassword");
            buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            hyperlinkLogin.Content = StiLocalization.Get("Cloud", "HyperlinkHavePassword");
        }

        public void ActivateControl(bool value)
        {
            authorizationWindow.panelSettings.Visibility = value ? Visibility.Visible : Visibility.Collapsed;

            buttonSave.IsDefault = value;
            this.IsHitTestVisible = value;
        }

        private void SetWindowProxy(StiProxy.Settings proxySettings)
        {
            authorizationWindow.Address = proxySettings.Address;
            authorizationWindow.Port = proxySettings.Port;
            authorizationWindow.UserName = proxySettings.UserName;
            authorizationWindow.Password = proxySettings.Password;
        }
        #endregion

        #region Handlers
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var proxySettings = StiProxy.LoadProxySettings() ?? new StiProxy.Settings();

                int.TryParse(textBoxPort.Text, out var port);
                proxySettings.Address = textBoxAddress.Text;
                proxySettings.Port = port;
                proxySettings.UserName = textBoxUserName.Text;
                proxySettings.Password = textBoxPassword.Password;

                StiProxy.SaveProxySettings(proxySettings);
                SetWindowProxy(proxySettings);

                ErrorProviderHelper.CloseAllMessages();
                authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
            catch (Exception exception)
            {
                ErrorProviderHelper.ShowError2(textBoxUserName, exception.Message);
            }
        }

        private void HyperlinkLogin_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }
        #endregion
    }
}
