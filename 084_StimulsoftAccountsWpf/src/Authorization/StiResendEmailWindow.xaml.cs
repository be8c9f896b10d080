/*
 * Shows a dialog with a not-activated notice and a button that asks the server to send the
 * activation message again, then refreshes the stored user when the dialog closes. The constructor
 * builds the controls, sets the image and applies localized texts. A resend click locks the window
 * with a progress indicator while the request runs and shows any failure under the button.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Server.Connect;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    public partial class StiResendEmailWindow : StiWindow
    {
        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "title");
            this.buttonResendEmail.Content = StiLocalization.Get("Cloud", "ButtonResendEmail");
            // Strips the ampersand from the localized label, so "&Close" becomes "Close".
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Close").Replace("&", "");
            this.textBlockTitle.Text = StiLocalization.Get("Notices", "AuthAccountIsNotActivated");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiAccountImages.NotificationsBig.Email(), this.imageMessage);
        }

        public void ActivateProgress(bool activate)
        {
            // Disabling the whole window blocks repeat clicks while a request is running.
            this.IsEnabled = !activate;
            this.progress.IsActive = activate;
        }
        #endregion

        #region Methods.Async
        private async System.Threading.Tasks.Task RefreshUserAsync()
        {
            // Any failure in the refresh or merge is swallowed, so closing shows no error.
            try
            {
                var freshUser = await StiUserInfo.Connection.Accounts.Users.Current.RefreshAsync();
                // The cast assumes the current account's user is a StiAccountUser.
                await StiAccountHelper.JoinUserAsync((StiAccountUser)StiAccountSettings.CurrentAccount.User, freshUser);
            }
            catch
            {
            }
        }
        #endregion

        #region Handlers
        private async void ButtonResendEmail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.ActivateProgress(true);

                await StiUserInfo.Connection.Accounts.Users.Current.ActivateAsync();
            }
            catch (Exception exception)
            {
                ErrorProviderHelper.ShowError2(this.buttonResendEmail, exception.Message, PlacementMode.Bottom);
            }
            finally
            {
                // Runs on both success and failure, so the window is always re-enabled.
                this.ActivateProgress(false);
            }
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching other handlers.
                e.Handled = true;

                this.Close();
            }
        }

        private async void This_Closing(object sender, CancelEventArgs e)
        {
            // The handler returns at this await, so closing goes ahead without waiting for the
            // refresh.
            await this.RefreshUserAsync();
        }
        #endregion

        #region Constructor
        public StiResendEmailWindow()
        {
            // Must run first, because the named controls used below are created here.
            this.InitializeComponent();
            this.DoScaling();
            this.Localize();
        }
        #endregion
    }
}
