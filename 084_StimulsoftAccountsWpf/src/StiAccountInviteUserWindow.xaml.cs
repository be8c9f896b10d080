/*
 * Collects an email address in a modal dialog and sends an Invite command for it through the
 * shared user connection. ButtonOK_Click validates the text box and then awaits RunInvite.
 * RunInvite disables the window and shows progress while the command runs, and restores both in a
 * finally block. If the server answers with a session notice, the account checker is asked to log
 * in again against this window's handle, and on success the invite is retried. Any other failure
 * is shown in the error element and keeps the dialog open.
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
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiUserCommands;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiAccountInviteUserWindow : StiWindow
    {
        public StiAccountInviteUserWindow()
        {
            InitializeComponent();
            Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Cloud", "Invite");
            this.textBlockEmail.Text = Loc.GetCleaned("Cloud", "TextUserName");
            this.textBlockEmailDescription.Text = Loc.GetCleaned("Cloud", "LabelInviteUser");
            // Localized strings mark access keys with '&', which WPF content does not recognise,
            // so swapping it for '_' keeps the mnemonic working; "&Ok" becomes "_Ok".
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public bool? ShowDialog(object owner)
        {
            // When the login check fails the dialog is never shown and the caller gets false, the
            // same value a cancelled dialog gives.
            if (!StiAccountHelper.CheckIsLogin(owner as Window))
                return false;

            StiWindowHelper.SetOwner(this, owner);

            return ShowDialog();
        }

        private async Task<bool> RunInvite(string email)
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
                Invite command = new Invite
                {
                    UserName = email
                };
                await StiUserInfo.Connection.RunCommandAsync(command);
            }
            catch (Exception e)
            {
                StiServerException serverException = e as StiServerException;
                if (serverException != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(serverException.Notice))
                {
                    IntPtr handle = new WindowInteropHelper(this).Handle;
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(handle))
                        return await this.RunInvite(email);

                    // If the user does not log in again, the method still returns true, so the
                    // caller closes the dialog with DialogResult true.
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
            return true;
        }

        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Validation stops at the first failing check: blank text, such as spaces only, is
            // reported as a missing field before the email format is tested.
            if (string.IsNullOrWhiteSpace(this.textBoxEmail.Text))
            {
                this.textBoxEmail.Focus();
                ErrorProviderHelper.ShowError(this.textBoxEmail, this, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            if (!StiEmailValidator.IsValid(this.textBoxEmail.Text))
            {
                this.textBoxEmail.Focus();
                ErrorProviderHelper.ShowError(this.textBoxEmail, this, StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress"));
                return;
            }

            // DialogResult is set only on a true result; on false the error stays visible and the
            // user can edit the address and try again.
            if (await this.RunInvite(this.textBoxEmail.Text))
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
            // The timer stops itself on its first tick, so focus moves to the email box once,
            // about 200 ms after the window loads.
            timer.Tick += (sender1, e1) =>
            {
                (sender1 as System.Windows.Threading.DispatcherTimer).Stop();
                this.textBoxEmail.Focus();
            };
            timer.Start();
        }
    }
}
