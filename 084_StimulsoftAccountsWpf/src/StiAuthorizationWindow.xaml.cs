/*
 * Hosts the sign-in dialog and its five panels: login, forgot password, settings, sign up and
 * enter password. The constructor creates the panels once, Loaded places them in their XAML
 * containers, and ShowPanel switches between them by telling each control whether it is the active
 * one. Each control receives this window so that it can call ShowPanel itself. While no user is
 * logged in, closing can be vetoed, which sends the user back to the login or sign-up panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiAuthorizationWindow : RibbonToolWindow, IStiAuthorizationWindow
    {
        #region Properties
        internal StiLoginControl LoginControl { get; set; }
        internal StiForgotPasswordControl ForgotPasswordControl { get; set; }
        internal StiSignUpControl SignUpControl { get; set; }
        internal StiEnterPasswordControl EnterPasswordControl { get; set; }
        internal StiSettingsControl SettingsControl { get; set; }

        public bool CheckClose { get; set; }
        #endregion

        #region Methods
        public StiAuthorizationWindow()
        {
            // Four zero bytes with a stride of 4 make a single fully transparent Bgra32 pixel,
            // which serves as the window icon.
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4);
            InitializeComponent();

            this.LoginControl = new StiLoginControl(this);
            this.ForgotPasswordControl = new StiForgotPasswordControl(this);
            this.SettingsControl = new StiSettingsControl(this);
            this.SignUpControl = new StiSignUpControl(this);
            this.EnterPasswordControl = new StiEnterPasswordControl(this);

            StiAccountScaleImageHelper.SetImage(ref imageLogo, "Authorization/LogIn/logo", 228, 24);
        }

        public bool? ShowDialog(IntPtr intPtr)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            // Setting the owner through WindowInteropHelper lets a native window handle own this
            // WPF dialog.
            helper.Owner = intPtr;

            return ShowDialog();
        }

        internal void ShowPanel(StiAuthorizationPanel panel, System.Collections.Generic.Dictionary<string, string> args = null)
        {
            // All five controls are called every time, so the previous panel is deactivated; args
            // reach only the enter-password control, which reads them only when it is activated.
            SignUpControl.ActivateControl(panel == StiAuthorizationPanel.SignUp);
            ForgotPasswordControl.ActivateControl(panel == StiAuthorizationPanel.ForgotPassword);
            LoginControl.ActivateControl(panel == StiAuthorizationPanel.Login);
            SettingsControl.ActivateControl(panel == StiAuthorizationPanel.Settings);
            EnterPasswordControl.ActivateControl(panel ==StiAuthorizationPanel.EnterPassword, args);
        }
        #endregion

        #region Handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            panelLogin.Content = this.LoginControl;
            panelRegisterAccount.Content = this.SignUpControl;
            panelForgotPassword.Content = this.ForgotPasswordControl;
            panelSettings.Content = this.SettingsControl;
            this.panelEnterPassword.Content = EnterPasswordControl;

            // Login is always the first panel shown after the window loads.
            this.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                Close();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The guard applies only when CheckClose is set and there is no current account or no
            // logged-in user; otherwise the window closes normally.
            if (CheckClose && (StiAccountSettings.CurrentAccount == null || StiAccountSettings.CurrentAccount.User == null))
            {
                var window = new StiLoginFirstStartSoftwareMessageWindow();
                window.Owner = this;

                var result = window.ShowDialog();
                if (result == true)
                {
                    // A true result from the message window always cancels the close; if neither
                    // ShowLogin nor ShowSignUp is set, the current panel simply stays open.
                    e.Cancel = true;
                    if (window.ShowLogin)
                        this.ShowPanel(StiAuthorizationPanel.Login);
                    else if (window.ShowSignUp)
                        this.ShowPanel(StiAuthorizationPanel.SignUp);
                }
            }
        }
        #endregion
    }
}
