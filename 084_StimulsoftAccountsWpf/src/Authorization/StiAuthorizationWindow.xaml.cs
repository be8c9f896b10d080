/*
 * Runs the account authorization dialog, which holds six panel controls and shows one at a time.
 * The constructor builds each control with a reference back to this window. Loaded places the
 * controls into their content hosts and opens the Login panel. ShowPanel activates the requested
 * panel, deactivates the rest and forwards optional arguments to the two panels that accept them.
 * When CheckClose is set and no user is signed in, closing first asks through a message window and
 * may be cancelled in favour of the Login or SignUp panel.
 */
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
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

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    public partial class StiAuthorizationWindow : RibbonToolWindow, IStiAuthorizationWindow
    {
        #region Methods
        public StiAuthorizationWindow()
        {
            // The icon is a 1×1 Bgra32 bitmap built from a four-byte pixel buffer with a four-byte
            // stride, set before the XAML is loaded.
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4);
            this.InitializeComponent();

            this.LoginControl = new StiLoginControl(this);
            this.ForgotPasswordControl = new StiForgotPasswordControl(this);
            this.SettingsControl = new StiSettingsControl(this);
            this.SignUpControl = new StiSignUpControl(this);
            this.EnterPasswordControl = new StiEnterPasswordControl(this);
            this.ActivationByEmailControl = new StiActivationByEmailControl(this);

            StiControlsWpfImages.InitImage(StiAccountImages.Authorization.Logo(), this.imageLogo);
        }

        /// <summary>
        /// Sets the native handle as owner through WindowInteropHelper, so the modal dialog is
        /// owned by a window outside WPF, then shows it.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            var wih = new WindowInteropHelper(this);
            wih.Owner = intPtr;

            return this.ShowDialog();
        }

        /// <summary>
        /// Each control gets true only if the panel matches, so one panel is active and the other
        /// five are deactivated. Only EnterPassword and ActivationByEmail receive args. For
        /// example, ShowPanel(ActivationByEmail, args) makes that control read args["email"], while
        /// a call with the default null args is fine for any other panel because deactivated
        /// controls do not read it.
        /// </summary>
        internal void ShowPanel(StiAuthorizationPanel panel, Dictionary<string, string> args = null)
        {
            this.SignUpControl.ActivateControl(panel == StiAuthorizationPanel.SignUp);
            this.ForgotPasswordControl.ActivateControl(panel == StiAuthorizationPanel.ForgotPassword);
            this.LoginControl.ActivateControl(panel == StiAuthorizationPanel.Login);
            this.SettingsControl.ActivateControl(panel == StiAuthorizationPanel.Settings);
            this.EnterPasswordControl.ActivateControl(panel == StiAuthorizationPanel.EnterPassword, args);
            this.ActivationByEmailControl.ActivateControl(panel == StiAuthorizationPanel.ActivationByEmail, args);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The controls go into their hosts before ShowPanel runs, so the first activation acts
            // on controls already in place.
            this.panelLogin.Content = this.LoginControl;
            this.panelRegisterAccount.Content = this.SignUpControl;
            this.panelForgotPassword.Content = this.ForgotPasswordControl;
            this.panelSettings.Content = this.SettingsControl;
            this.panelEnterPassword.Content = this.EnterPasswordControl;
            this.panelActivationByEmail.Content = this.ActivationByEmailControl;

            this.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape closes with a false result; This_Closing still runs and may cancel the
                // close.
                this.DialogResult = false;
                this.Close();
            }
        }

        private void This_Closing(object sender, CancelEventArgs e)
        {
            // The prompt appears only when CheckClose is set and either CurrentAccount or its User
            // is null.
            if (!this.CheckClose || StiAccountSettings.CurrentAccount?.User != null)
                return;

            var window = new StiLoginFirstStartSoftwareMessageWindow { Owner = this };
            if (window.ShowDialog() == true)
            {
                // A true result always cancels the close; if neither flag is set, the window stays
                // open on its current panel. Any other result lets the close go ahead.
                e.Cancel = true;

                if (window.ShowLogin)
                    this.ShowPanel(StiAuthorizationPanel.Login);
                else if(window.ShowSignUp)
                    this.ShowPanel(StiAuthorizationPanel.SignUp);
            }
        }
        #endregion

        #region IStiAuthorizationWindow
        /// <summary>
        /// The explicit interface version shows the dialog modally with no native owner set.
        /// </summary>
        bool? IStiAuthorizationWindow.ShowDialog()
        {
            return base.ShowDialog();
        }
        #endregion

        #region Properties

        internal StiLoginControl LoginControl { get; set; }

        internal StiForgotPasswordControl ForgotPasswordControl { get; set; }

        internal StiSignUpControl SignUpControl { get; set; }

        internal StiEnterPasswordControl EnterPasswordControl { get; set; }

        internal StiSettingsControl SettingsControl { get; set; }

        internal StiActivationByEmailControl ActivationByEmailControl { get; set; }

        /// <summary>
        /// Enables the sign-in prompt in This_Closing; false unless a caller sets it.
        /// </summary>
        public bool CheckClose { get; set; }
        #endregion
    }
}
