/*
 * Hosts the sign-in dialog for a report server, swapping among login, password-recovery, sign-up
 * and settings controls that each receive this window in their constructors. The controls are
 * created in the constructor but placed into their panels only on Loaded. After that, ShowPanel
 * activates one control and deactivates the rest. The window can be owned by a raw Win32 handle,
 * and when CheckClose is set it may refuse to close until an account with a user exists.
 */
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Stimulsoft.Accounts.Wpf.Authorization.RecentFiles
{
    public partial class StiServerAuthorizationWindow : RibbonToolWindow, IStiAuthorizationWindow
    {
        #region Fields
        /// <summary>
        /// Created once per window in the constructor and reused whenever its panel is shown again.
        /// </summary>
        private StiServerLoginControl loginControl;
        private StiServerForgotPasswordControl forgotPasswordControl;
        private StiServerSignUpControl signUpControl;
        private StiServerSettingsControl settingsControl;
        #endregion

        #region Properties
        /// <summary>
        /// When true, Window_Closing may cancel closing while no signed-in user exists; the default
        /// false lets the window close freely.
        /// </summary>
        public bool CheckClose { get; set; }

        /// <summary>
        /// Read straight from the text box on each access, so it reflects whatever the user has
        /// typed rather than a stored value.
        /// </summary>
        public string ServerUrl => textBoxServerURL.Text;

        public string Address { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
        #endregion

        public StiServerAuthorizationWindow()
        {
            // A 1x1 fully transparent Bgra32 pixel with a stride of 4 bytes replaces the default
            // icon, so the title bar shows no visible icon.
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[] { 0, 0, 0, 0 }, 4);
            InitializeComponent();
            this.loginControl = new StiServerLoginControl(this);
            this.forgotPasswordControl = new StiServerForgotPasswordControl(this);
            this.settingsControl = new StiServerSettingsControl(this);
            this.signUpControl = new StiServerSignUpControl(this);

            this.textBoxServerURL.Text = "http://localhost:40010/";
            StiControlsWpfImages.InitImage(StiAccountImages.Authorization.Url(), this.imageServerURL);
            StiControlsWpfImages.InitImage(StiAccountImages.Authorization.Logo(), this.imageLogo);
        }

        #region Methods

        /// <summary>
        /// Assigning Owner through WindowInteropHelper lets a host window known only by its handle
        /// own this modal dialog.
        /// </summary>
        public new bool? ShowDialog(IntPtr intPtr)
        {
            var hwnd = new WindowInteropHelper(this);
            hwnd.Owner = intPtr;
            return ShowDialog();
        }

        /// <summary>
        /// The explicit interface implementation calls base.ShowDialog directly, bypassing the
        /// handle overload that hides it with new.
        /// </summary>
        bool? IStiAuthorizationWindow.ShowDialog()
        {
            return base.ShowDialog();
        }

        /// <summary>
        /// Exactly the control whose panel matches is activated and the other three are
        /// deactivated; skipSetFocus is forwarded only to the login control.
        /// </summary>
        internal void ShowPanel(StiAuthorizationPanel panel, bool skipSetFocus = false, Dictionary<string, string> args = null)
        {
            this.signUpControl.ActivateControl(panel == StiAuthorizationPanel.SignUp);
            this.forgotPasswordControl.ActivateControl(panel == StiAuthorizationPanel.ForgotPassword);
            this.loginControl.ActivateControl(panel == StiAuthorizationPanel.Login, skipSetFocus);
            this.settingsControl.ActivateControl(panel == StiAuthorizationPanel.Settings);
        }
        #endregion

        #region Events
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.panelLogin.Content = loginControl;
            this.panelRegisterAccount.Content = signUpControl;
            this.panelForgotPassword.Content = forgotPasswordControl;
            this.panelSettings.Content = settingsControl;

            // Focus is skipped here because the timer below puts it in the server URL box instead.
            ShowPanel(StiAuthorizationPanel.Login, true);

            // Focusing is delayed by 200 ms, and the handler stops the timer on its first tick, so
            // it runs once after the window has finished loading.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += (sender1, e1) =>
            {
                var tm = (DispatcherTimer)sender1;
                tm.Stop();
                textBoxServerURL.Focus();
            };
            timer.Start();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Setting DialogResult on a modal window closes it, and that close still passes
                // through Window_Closing.
                this.DialogResult = false;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!this.CheckClose)
                return;

            // A current account with a user means sign-in succeeded, so closing proceeds.
            if ((StiAccountSettings.CurrentAccount != null) && (StiAccountSettings.CurrentAccount.User != null))
                return;

            var window = new StiLoginFirstStartSoftwareMessageWindow();
            window.Owner = this;
            // Only a true result cancels the close; a false or null result lets closing continue.
            // If neither flag is set, the close is cancelled but the visible panel stays as it
            // was.
            if (window.ShowDialog() == true)
            {
                e.Cancel = true;
                if (window.ShowLogin)
                {
                    this.ShowPanel(StiAuthorizationPanel.Login);
                }
                else if (window.ShowSignUp)
                {
                    this.ShowPanel(StiAuthorizationPanel.SignUp);
                }
            }
        }
        #endregion
    }
}
