/*
 * Hosts the proxy-settings form and the optional license-key login inside an authorization window.
 * The constructor fills the proxy fields from the stored settings and shows the license-key
 * controls only when the designer option allows it. ActivateControl shows or hides the window's
 * settings panel. Saving writes the proxy settings and returns to the login panel. Loading a key
 * file enables Authorize only for a valid key, and authorizing stores that key and closes the
 * window with a true dialog result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [DesignTimeVisible(false)]
    public partial class StiSettingsControl : IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Owning window, whose settings panel this control shows, hides and resizes, and whose
        /// ShowPanel switches back to login.
        /// </summary>
        private StiAuthorizationWindow authorizationWindow;
        /// <summary>
        /// Raw text of the chosen key file. It is set only after a successful read and cleared on
        /// failure or after authorizing.
        /// </summary>
        private string licenseKey;
        #endregion

        #region Methods
        public StiSettingsControl(StiAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;
            Localize();

            // Stays disabled until a loaded key file passes validation in
            // ButtonOpenLicenseKey_Click.
            this.buttonAuthorize.IsEnabled = false;

            Base.StiProxy.Settings proxySettings = Base.StiProxy.LoadProxySettings();
            if (proxySettings != null)
            {
                textBoxAddress.Text = proxySettings.Address;
                // A stored port of 0 appears as an empty box. Saving an empty box writes 0 back,
                // so the two round-trip.
                textBoxPort.Text = proxySettings.Port == 0 ? "" : proxySettings.Port.ToString();
                textBoxUserName.Text = proxySettings.UserName;
                textBoxPassword.Text = proxySettings.Password;
            }

            // All five license-key elements follow the same option, so the whole section appears
            // or disappears together.
            labelAuthorizeWithLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            textBoxLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            buttonOpenLicenseKeyFile.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            buttonAuthorize.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
            rectangleLicenseKey.Visibility = StiOptions.Designer.AllowAuthorizeWithLicenseKey ? Visibility.Visible : Visibility.Collapsed;
        }

        public void Localize()
        {
            textBoxAddress.Watermark = Loc.GetCleaned("Report", "Address");
            textBoxPort.Watermark = Loc.GetCleaned("Cloud", "Port");
            textBoxUserName.Watermark = Loc.GetCleaned("Report", "LabelUserName");
            textBoxPassword.Watermark = Loc.GetCleaned("Cloud", "labelPassword");
            textBoxLicenseKey.Watermark = Loc.GetCleaned("Cloud", "labelFileName");

            buttonSave.Content = StiLocalization.Get("Buttons", "Save");
            buttonAuthorize.Content = StiLocalization.Get("Cloud", "Authorize");
            labelProxy.Text = Loc.GetCleaned("Cloud", "Proxy");
            labelAuthorizeWithLicenseKey.Text = Loc.GetCleaned("Cloud", "AuthorizeWithLicenseKey");
            hyperlinkLogin.Content = StiLocalization.Get("Cloud", "Login");
        }

        public void ActivateControl(bool value)
        {
            if (value)
            {
                authorizationWindow.panelSettings.Visibility = Visibility.Visible;
                authorizationWindow.panelSettings.Focus();
                // Focus moves to the address box on the timer's first tick, 200 ms after the panel
                // takes focus. The tick stops the timer, so it fires only once.
                var resetPasswordActivateTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
                resetPasswordActivateTimer.Tick += (sender1, e1) =>
                {
                    var t = (DispatcherTimer)sender1;
                    t.Stop();
                    textBoxAddress.Focus();
                };
                resetPasswordActivateTimer.Start();
            }
            else
            {
                authorizationWindow.panelSettings.Visibility = Visibility.Collapsed;
            }

            buttonSave.IsDefault = value;
            // An inactive control ignores mouse clicks and no longer owns the Enter key through
            // the default Save button.
            IsHitTestVisible = value;

            // When hiding with a message shown, the panel shrinks to the control's height without
            // the message. Both Measure calls refresh DesiredSize first; for example, desired 300
            // with a 40-high message animates to 260.
            if (!value && textBoxMessage.Visibility == Visibility.Visible)
            {
                Measure(new Size(ActualWidth, double.PositiveInfinity));
                textBoxMessage.Measure(new Size(textBoxMessage.ActualWidth, double.PositiveInfinity));

                var da = new System.Windows.Media.Animation.DoubleAnimation
                {
                    Duration = TimeSpan.FromSeconds(0.01),
                    From = authorizationWindow.panelSettings.ActualHeight,
                    To = DesiredSize.Height - textBoxMessage.DesiredSize.Height
                };
                authorizationWindow.panelSettings.BeginAnimation(HeightProperty, da);
            }
            // The message is collapsed on every call, whether showing or hiding.
            textBoxMessage.Visibility = Visibility.Collapsed;
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts from the stored settings, if any, so fields of Settings not edited here
                // keep their values.
                var settings = Stimulsoft.Base.StiProxy.LoadProxySettings() ?? new Stimulsoft.Base.StiProxy.Settings();
                // A failed parse leaves port at 0; for example, "abc" or an empty box saves port
                // 0.
                int.TryParse(textBoxPort.Text, out int port);

                settings.Address = textBoxAddress.Text;
                settings.Port = port;
                settings.UserName = textBoxUserName.Text;
                settings.Password = textBoxPassword.Text;

                Stimulsoft.Base.StiProxy.SaveProxySettings(settings);
                Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.CloseAllMessages();

                authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
            catch (Exception ex)
            {
                // On any error, the message appears beside the user-name box and the panel stays
                // open.
                Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.ShowError2(textBoxUserName, ex.Message);
            }
        }

        private void ButtonOpenLicenseKey_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = ".key",
                Filter = "Stimulsoft License Keys (.key)|*.key",
                Multiselect = false
            };

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    // The box shows only the file name, while the full file text is kept in
                    // licenseKey.
                    textBoxLicenseKey.Text = System.IO.Path.GetFileName(dialog.FileName);

                    licenseKey = System.IO.File.ReadAllText(dialog.FileName);
                    var key = StiLicenseKey.Get(licenseKey);
                    // A read or parse exception skips this line and goes to the catch block below.
                    this.buttonAuthorize.IsEnabled = StiLicense.IsValidLicenseKey(key);
                }
                catch
                {
                    // Resets every piece of key state so a bad file leaves nothing to authorize
                    // with.
                    licenseKey = null;
                    textBoxLicenseKey.Text = "";
                    this.buttonAuthorize.IsEnabled = false;
                    StiMessageBox.Show("Invalid license key!", "Stimulsoft Designer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        private void ButtonAuthorize_Click(object sender, RoutedEventArgs e)
        {
            // The button is enabled only after a valid key was loaded, so licenseKey is set here.
            // The key state is then cleared, as on failure.
            StiAccountHelper.SaveLicenseKeyToFile(licenseKey);
            licenseKey = null;
            textBoxLicenseKey.Text = "";
            this.buttonAuthorize.IsEnabled = false;

            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            // CheckClose is cleared before Close, and DialogResult is set to true for the window's
            // caller.
            authorizationWindow.CheckClose = false;
            authorizationWindow.DialogResult = true;
            authorizationWindow.Close();
        }

        private void HyperlinkLogin_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled so Escape does not reach other handlers; open error messages
                // close before switching to login.
                e.Handled = true;

                Stimulsoft.Controls.Wpf.ControlsV3.ErrorProviderHelper.CloseAllMessages();
                authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }
        #endregion
    }
}
