/*
 * Shows the signed-in user's name and a set of account buttons, each opening its own dialog tied
 * to the window that contains this control. Two static settings, read in the constructor, hide the
 * update and install-samples buttons, so they must be set before the control is created. The
 * labels are refreshed whenever the static UserInfoChanged event fires. Logout is not performed
 * here but handed to whoever subscribes to Logout.
 */
using Stimulsoft.Accounts.Wpf.Profile;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using static Stimulsoft.Controls.Wpf.Win32;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiUserLogoControl : UserControl
    {
        #region Static Properties

        /// <summary>
        /// Applied only when a control is constructed; changing it later does not affect existing
        /// controls.
        /// </summary>
        public static bool HideUpdateButton { get; set; } = false;

        public static RunInstallSamplesDelegate RunInstallSamplesMethodAsync { get; set; } = null;

        #endregion

        public StiUserLogoControl()
        {
            InitializeComponent();
            Localize();

            if (HideUpdateButton)
            {
                buttonUpdate.Visibility = Visibility.Collapsed;
            }

            if (RunInstallSamplesMethodAsync == null)
            {
                buttonInstallSamples.Visibility = Visibility.Collapsed;
            }

            StiUserInfo.UserInfoChanged += OnUserInfo_Changed;
        }

        #region Event

        public event RoutedEventHandler Logout;

        private void InvokeLogout()
        {
            // Raised with a null sender and null arguments, so handlers must not depend on either.
            Logout?.Invoke(null, null);
        }

        #endregion

        public void Localize()
        {
            this.buttonSubscriptions.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "Subscriptions");
            this.buttonChangePassword.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ButtonChangePassword");
            this.buttonUpdate.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "CheckForUpdate");
            this.buttonLogout.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ButtonLogout");
            this.buttonProfile.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "TextProfile");
            this.buttonInstallSamples.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "InstallSamples");
        }

        #region Methods.Event

        private void OnUserInfo_Changed(object sender, EventArgs e)
        {
            // Dispatcher.Invoke runs the update synchronously on the control's UI thread, so the
            // event can be raised from any thread.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new RoutedEventHandler((sender1, args1) =>
            {
                // When User is null the labels keep their previous text. A FirstName of "Jo" with
                // an empty LastName shows "Jo " with a trailing space.
                if (StiAccountSettings.CurrentAccount.User != null)
                {
                    labelUserName.Text = StiAccountSettings.CurrentAccount.User.UserName;
                    labelFirstLastName.Text = $"{StiAccountSettings.CurrentAccount.User.FirstName} {StiAccountSettings.CurrentAccount.User.LastName}";
                }
            }), this, new RoutedEventArgs());
        }

        private void ButtonSubscriptions_Click(object sender, RoutedEventArgs e)
        {
            StiSubscriptionsWindow window = new StiSubscriptionsWindow();
            window.Owner = StiWindowHelper.FindWindow(this);
            window.ShowDialog();
        }

        private void ButtonChangePassword_Click(object sender, RoutedEventArgs e)
        {
            var parentWindow = StiWindowHelper.FindWindow(this);
            // The containing window's Win32 handle is passed to ShowDialog instead of setting a
            // WPF Owner.
            IntPtr ownerHandle = new WindowInteropHelper(parentWindow).Handle;

            var window = new StiChangePasswordWindow();
            window.ShowDialog(ownerHandle);
        }

        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiUpdateWindow();
            window.Owner = StiWindowHelper.FindWindow(this);
            window.ShowDialog();
        }

        private void OnLogout_Click(object sender, RoutedEventArgs e)
        {
            InvokeLogout();
        }

        private void ButtonProfile_Click(object sender, RoutedEventArgs e)
        {
            var parentWindow = StiWindowHelper.FindWindow(this);
            IntPtr ownerHandle = new WindowInteropHelper(parentWindow).Handle;

            var window = new StiProfileWindow();
            window.ShowDialog(ownerHandle);
        }

        private async void ButtonInstallSamples_Click(object sender, RoutedEventArgs e)
        {
            // Checked again at click time because the static property can be changed or cleared
            // after the button was shown.
            if (RunInstallSamplesMethodAsync != null)
            {
                await RunInstallSamplesMethodAsync();
            }
        }

        #endregion
        /// <summary>
        /// Any parameterless method returning a Task fits, so the samples installer can be awaited
        /// from the click handler.
        /// </summary>
        public delegate Task RunInstallSamplesDelegate();
    }
}
