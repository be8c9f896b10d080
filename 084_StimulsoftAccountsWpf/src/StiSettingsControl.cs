/*
 * Edits the proxy settings used by the account connection and, when the designer option allows it,
 * authorizes with a license key file instead of logging in. The constructor fills the fields from
 * the stored proxy settings and shows the license key section only if that option is on. Save
 * writes the fields back to storage and returns to the login panel. Picking a key file reads it
 * into licenseKey and enables Authorize only for a valid key; Authorize saves the key, clears the
 * field and closes the window with a true dialog result. ActivateControl shows or hides the
 * window's panelSettings and removes any message.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Threading;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Microsoft.Win32;
using System.IO;
using Stimulsoft.Base.Licenses;
using System.Windows.Input;
using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf
{
    [DesignTimeVisible(false)]
    public partial class StiSettingsControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Owning window, used for its panelSettings, for switching panels and for closing after
        /// license authorization.
        /// </summary>
        private StiAuthorizationWindow authorizationWindow;

        /// <summary>
        /// Full text of the chosen key file; it is null until a file loads and after authorization
        /// or a failed load.
        /// </summary>
        private string licenseKey;
        #endregion

        #region Methods
        public StiSettingsControl(StiAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;
            this.Localize();

            // Authorize stays disabled until a key file that passes validation has been loaded.
            this.buttonAuthorize.IsEnabled = false;

            this.textBoxAddress.Padding = this.textBoxPort.Padding = this.textBoxUserName.Padding = this.textBoxPassword.Padding = this.textBoxLicenseKey.Padding = new Thickness(3, 3, 0, 0);

            var proxySettings = StiProxy.LoadProxySettings();
            if (proxySettings != null)
            {
                this.textBoxAddress.Text = proxySettings.Address;
                // A stored port of 0 is shown as an empty box, so the placeholder label shows
                // instead of "0".
                this.textBoxPort.Text = proxySettings.Port == 0 ? "" : proxySettings.Port.ToString();
                this.textBoxUserName.Text = proxySettings.UserName;
                this.textBoxPassword.Text = proxySettings.Password;
            }

            // All six license-key elements follow the same designer option, so the whole section
            // appears or disappears together.
            this.labelAuthorizeWithLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            this.labelLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            this.textBoxLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            this.buttonOpenLicenseKeyFile.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            this.buttonAuthorize.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            this.rectangleLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region IStiLocalize
        public void Localize()
        {
            labelAddress.Text = Loc.GetCleaned("Report", "Address");
            labelPort.Text = Loc.GetCleaned("Cloud", "Port");
            labelUserName.Text = Loc.GetCleaned("Report", "LabelUserName");
            labelPassword.Text = Loc.GetCleaned("Cloud", "labelPassword");
            buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            buttonAuthorize.Content = StiLocalization.Get("Cloud", "Authorize");
            this.labelProxy.Text = Loc.GetCleaned("Cloud", "Proxy");
            this.labelLicenseKey.Text = Loc.GetCleaned("Cloud", "labelFileName");
            this.labelAuthorizeWithLicenseKey.Text = Loc.GetCleaned("Cloud", "AuthorizeWithLicenseKey");
            this.hyperlinkLogin.Content = StiLocalization.Get("Cloud", "Login");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Same pattern as the other panels: true shows and focuses the panel and moves focus to
        /// the address box after 200 ms; false collapses it.
        /// </summary>
        public void ActivateControl(bool value)
        {
            if (value)
            {
                this.authorizationWindow.panelSettings.Visibility = Visibility.Visible;
                this.authorizationWindow.panelSettings.Focus();

                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(200);
                timer.Tick += (sender1, e1) =>
                {
                    ((DispatcherTimer)sender1).Stop();
                    this.textBoxAddress.Focus();
                };
                timer.Start();

            }
            else
            {
                this.authorizationWindow.panelSettings.Visibility = Visibility.Collapsed;
            }

            this.buttonSave.IsDefault = value;
            this.IsHitTestVisible = value;

            #region Clear messages
            // Leaving with a message visible shrinks the panel by the message height in 0.01 s,
            // for example from 320 to 260 for a 60 high message.
            if (!value && this.textBoxMessage.Visibility == Visibility.Visible)
            {
                Measure(new Size(this.ActualWidth, double.PositiveInfinity));
                this.textBoxMessage.Measure(new Size(this.textBoxMessage.ActualWidth, double.PositiveInfinity));

                var sizeAnimation = new DoubleAnimation
                {
                    Duration = TimeSpan.FromSeconds(0.01),
                    From = this.authorizationWindow.panelSettings.ActualHeight,
                    To = this.DesiredSize.Height - this.textBoxMessage.DesiredSize.Height
                };

                this.authorizationWindow.panelSettings.BeginAnimation(FrameworkElement.HeightProperty, sizeAnimation);
            }

            // The message is collapsed on every call, whether activating or deactivating.
            this.textBoxMessage.Visibility = Visibility.Collapsed;
            #endregion
        }
        #endregion

        #region Handlers
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var proxySettings = StiProxy.LoadProxySettings();
                // No stored settings yet, so a fresh settings object is filled and saved.
                if (proxySettings == null)
                {
                    proxySettings = new StiProxy.Settings();
                }

                int port;
                // The parse result is ignored: empty or non-numeric text such as "abc" leaves port
                // at 0, which is saved and later shown as an empty box.
                int.TryParse(this.textBoxPort.Text, out port);

                proxySettings.Address = this.textBoxAddress.Text;
                proxySettings.Port = port;
                proxySettings.UserName = this.textBoxUserName.Text;
                proxySettings.Password = this.textBoxPassword.Text;

                StiProxy.SaveProxySettings(proxySettings);

                // Only reached when saving succeeded; any exception instead shows its message
                // beside the user name box and keeps this panel open.
                ErrorProviderHelper.CloseAllMessages();
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
            catch (Exception exception)
            {
                ErrorProviderHelper.ShowError(this.textBoxUserName, this, exception.Message);
            }
        }
        private void TextBoxPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelPort.Visibility = this.textBoxPort.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelPassword.Visibility = this.textBoxPassword.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelUserName.Visibility = this.textBoxUserName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelAddress.Visibility = this.textBoxAddress.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void ButtonOpenLicenseKey_Click(object sender, RoutedEventArgs e)
        {
            // Only a single .key file can be chosen.
            var openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = ".key";
            openFileDialog.Filter = "Stimulsoft License Keys (.key)|*.key";
            openFileDialog.Multiselect = false;

            if (openFileDialog.ShowDialog() == true)
            {
                try
                {
                    // The box shows just the file name, while the file content is kept in
                    // licenseKey for Authorize.
                    this.textBoxLicenseKey.Text = Path.GetFileName(openFileDialog.FileName);
                    this.licenseKey = File.ReadAllText(openFileDialog.FileName);

                    var licenseKeyObj = StiLicenseKey.Get(this.licenseKey);
                    // Authorize is enabled only if the parsed key passes validation; a read or
                    // parse exception resets the field, the box and the button and shows a message
                    // box.
                    this.buttonAuthorize.IsEnabled = StiLicense.IsValidLicenseKey(licenseKeyObj);
                }
                catch
                {
                    this.licenseKey = null;
                    this.textBoxLicenseKey.Text = "";
                    this.buttonAuthorize.IsEnabled = false;
                    System.Windows.Forms.MessageBox.Show("Invalid license key!", "Stimulsoft Designer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Saves the loaded key, clears this panel's state and switches to the login panel before
        /// setting CheckClose to false and closing the window with a true dialog result.
        /// </summary>
        private void ButtonAuthorize_Click(object sender, RoutedEventArgs e)
        {
            StiAccountHelper.SaveLicenseKeyToFile(licenseKey);
            this.licenseKey = null;
            this.textBoxLicenseKey.Text = "";
            this.buttonAuthorize.IsEnabled = false;

            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            this.authorizationWindow.CheckClose = false;
            this.authorizationWindow.DialogResult = true;
            this.authorizationWindow.Close();
        }

        private void TextBoxLicenseKey_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The label acts as a placeholder and is hidden once the box has text.
            this.labelLicenseKey.Visibility = this.textBoxLicenseKey.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void HyperlinkLogin_Click(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void This_ControlKeyDown(object sender, KeyEventArgs e)
        {
            // Escape is marked handled, open error messages are closed, and the window returns to
            // the login panel without saving.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                ErrorProviderHelper.CloseAllMessages();
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }
        #endregion
    }
}
