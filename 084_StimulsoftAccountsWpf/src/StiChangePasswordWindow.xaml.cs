/*
 * Changes the logged-in user's password in a modal dialog. Both ShowDialog overloads, one for a
 * WPF owner and one for a native handle, require a login and set the owner before showing.
 * ButtonOK_Click checks both password boxes and then awaits RunChangePassword. RunChangePassword
 * sends the current account's user name with the old and new passwords through the shared
 * connection, while the window is disabled and a progress indicator runs. A server session notice
 * triggers a fresh login against this window's handle and a retry; other errors appear in the
 * error element and keep the dialog open.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiChangePasswordWindow : StiWindow, IStiDialogWindow
    {
        public StiChangePasswordWindow()
        {
            InitializeComponent();
            Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "ButtonChangePassword");
            this.textBlockCurrentPassword.Text = Loc.GetCleaned("Cloud", "LabelCurrentPassword");
            this.textBlockNewPassword.Text = Loc.GetCleaned("Cloud", "LabelNewPassword");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public bool? ShowDialog(object owner)
        {
            // A failed login check returns false without showing the window, the same value a
            // cancelled dialog gives.
            if (!StiAccountHelper.CheckIsLogin(owner as Window))
                return false;

            StiWindowHelper.SetOwner(this, owner);

            return ShowDialog();
        }

        /// <summary>
        /// The account creator's callers hand the owner's handle: the same as above for a native owner.
        /// </summary>
        bool? IStiDialogWindow.ShowDialog(IntPtr intPtr)
        {
            if (!StiAccountHelper.CheckIsLogin(intPtr))
                return false;

            StiWindowHelper.SetOwner(this, intPtr);

            return ShowDialog();
        }

        private async Task<bool> RunChangePassword()
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
                // This is read inside the try, so if it throws, its message is shown in the error
                // element like a server error.
                string userName = StiAccountSettings.CurrentAccount.User.UserName;
                await StiUserInfo.Connection.Accounts.Users.ChangePasswordAsync
                    (userName, this.textBoxCurrentPassword.Password, this.textBoxNewPassword.Password);
            }
            catch (Exception e)
            {
                StiServerException serverException = e as StiServerException;
                if (serverException != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(serverException.Notice))
                {
                    IntPtr handle = new WindowInteropHelper(this).Handle;
                    // After a successful re-login the whole change is sent again; the nested
                    // call's finally and this call's finally both restore the window.
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(handle))
                        return await this.RunChangePassword();

                    // Without a new login the method still returns true, and the caller closes the
                    // dialog.
                    return true;
                }

                this.error.Visibility = Visibility.Visible;
                this.error.Content = e.Message;

                return false;
            }
            finally
            {
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
            // Reached only when the server call finished without an exception.
            return true;
        }

        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in this order and stop at the first failure: current password blank,
            // current password shorter than 6, new password blank, new password shorter than 6. A
            // whitespace-only value such as six spaces fails the blank check before the length
            // check is reached.
            if (string.IsNullOrWhiteSpace(this.textBoxCurrentPassword.Password))
            {
                this.textBoxCurrentPassword.Focus();
                ErrorProviderHelper.ShowError(this.textBoxCurrentPassword, this,
                    StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            // Length is counted in characters, so "abc12" (5) is rejected while "abc123" (6)
            // passes.
            if (this.textBoxCurrentPassword.Password.Length < 6)
            {
                this.textBoxCurrentPassword.Focus();
                ErrorProviderHelper.ShowError(this.textBoxCurrentPassword, this,
                    StiLocalization.Get("Notices", "AuthPasswordIsTooShort"));
                return;
            }

            if (string.IsNullOrWhiteSpace(this.textBoxNewPassword.Password))
            {
                this.textBoxNewPassword.Focus();
                ErrorProviderHelper.ShowError(this.textBoxNewPassword, this,
                    StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            if (this.textBoxNewPassword.Password.Length < 6)
            {
                this.textBoxNewPassword.Focus();
                ErrorProviderHelper.ShowError(this.textBoxNewPassword, this,
                    StiLocalization.Get("Notices", "AuthPasswordIsTooShort"));
                return;
            }

            if (await this.RunChangePassword())
            {
                this.DialogResult = true;
                Close();
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            // Stopping the timer on its first tick moves focus to the current-password box once,
            // about 200 ms after loading.
            timer.Tick += (sender1, e1) =>
            {
                (sender1 as System.Windows.Threading.DispatcherTimer).Stop();
                this.textBoxCurrentPassword.Focus();
            };
            timer.Start();
        }
    }
}
