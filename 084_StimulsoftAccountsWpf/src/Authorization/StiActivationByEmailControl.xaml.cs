/*
 * Shows the step after a sign-up where the user is asked to activate the account by email, with a
 * way to resend the activation and to go back to Login. The owning window's ShowPanel calls
 * ActivateControl, which stores the address from its args and shows or hides this panel's host.
 * The resend click later sends that address to the server. On success, a one-second
 * DispatcherTimer counts down from 59 while the resend button stays disabled. The theme
 * subscription is added on Loaded and removed on Unloaded, and each theme change refreshes the
 * text colours.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Brushes = System.Windows.Media.Brushes;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [DesignTimeVisible(false)]
    public partial class StiActivationByEmailControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Owning window; used to toggle its panelActivationByEmail host and to switch back to the
        /// Login panel.
        /// </summary>
        private readonly StiAuthorizationWindow authorizationWindow;
        /// <summary>
        /// Address read from the args passed to ActivateControl; it becomes the UserName of the
        /// resend command.
        /// </summary>
        private String email;
        /// <summary>
        /// Created lazily on the first successful resend and reused afterwards, so Tick is
        /// subscribed only once.
        /// </summary>
        private DispatcherTimer timerLock;
        /// <summary>
        /// Seconds left before resend is allowed again; ProcessLockTimer resets it to 59 on each
        /// start, and each tick shows it and then decrements it.
        /// </summary>
        private int countSecondLock = 59;
        #endregion

        #region Methods
        public StiActivationByEmailControl(StiAuthorizationWindow authorizationWindow)
        {
            this.InitializeComponent();
            this.Localize();

            this.authorizationWindow = authorizationWindow;

            this.Loaded += this.This_Loaded;
            this.Unloaded += this.This_Unloaded;
        }
        #endregion

        #region Event handlers
        public void Localize()
        {
            this.buttonResendEmail.Content = StiLocalization.Get("Cloud", "ButtonResendEmail");
            this.hyperlinkBack.Content = StiLocalization.Get("Report", "Office2010Back");
        }

        /// <summary>
        /// Called with true for this panel only. When true, args must contain an "email" key or the
        /// lookup throws; when false, args is not read and may be null.
        /// </summary>
        public void ActivateControl(bool value, Dictionary<string, string> args)
        {
            if (value)
            {
                this.Localize();
                this.email = args["email"];
                // Every pair of consecutive spaces in the formatted message is removed outright
                // rather than collapsed, so "a  b" becomes "ab".
                this.label.Text = string.Format(StiLocalization.Get("Messages", "TextRegistrationSuccessfully"), this.email).Replace("  ", "");
                this.authorizationWindow.panelActivationByEmail.Visibility = Visibility.Visible;
            }
            else
            {
                this.authorizationWindow.panelActivationByEmail.Visibility = Visibility.Collapsed;
            }

            // An inactive panel also stops taking mouse input, not just being collapsed.
            this.IsHitTestVisible = value;
        }

        private void ProcessLockTimer()
        {
            if (this.timerLock == null)
            {
                this.timerLock = new DispatcherTimer();
                this.timerLock.Interval = TimeSpan.FromSeconds(1);
                this.timerLock.Tick += this.TimerLock_Tick;
            }

            // Resetting here lets a repeated resend restart the full countdown even while the
            // timer is already running.
            this.countSecondLock = 59;
            this.timerLock.Start();

            this.textBoxTimer.Visibility = Visibility.Visible;
            this.buttonResendEmail.IsEnabled = false;
        }

        private void TimerLock_Tick(object sender, EventArgs e)
        {
            // At zero the timer stops and resend is enabled again; the hidden text still gets
            // "00:00" and the count drops to -1 until ProcessLockTimer resets it.
            if (this.countSecondLock == 0)
            {
                this.timerLock.Stop();
                this.textBoxTimer.Visibility = Visibility.Collapsed;
                this.buttonResendEmail.IsEnabled = true;
            }

            // Pads single digits, so 59 shows "00:59" and 5 shows "00:05". The first tick fires
            // one second after Start, so the display begins at 00:59.
            var title = this.countSecondLock > 9 ? string.Format($"00:{this.countSecondLock}") : string.Format($"00:0{this.countSecondLock}");
            this.textBoxTimer.Text = title;
            this.countSecondLock--;
        }


        private async void ButtonResendEmail_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = null;

            // Disabling the whole control blocks further clicks while the command runs.
            // Re-enabling it in finally does not re-enable the button, which ProcessLockTimer has
            // disabled on its own.
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                var command = new Server.Objects.StiUserCommands.Activate()
                {
                    UserName = this.email
                };
                await StiUserInfo.Connection.RunCommandAsync(command);
                // Reached only if the command did not throw, so the countdown starts only after a
                // successful send.
                this.ProcessLockTimer();
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            finally
            {
                // Any exception message from the command appears as a popup to the right of the
                // resend button.
                if (errorMessage != null)
                    ErrorProviderHelper.ShowError2(this.buttonResendEmail, errorMessage, PlacementMode.Right);

                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        private void HyperlinkBack_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking Escape handled stops it bubbling to handlers that skip handled events,
                // such as the window's own Escape handling that would close the whole dialog
                // instead of going back.
                e.Handled = true;
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged += this.StiUXTheme_ThemeChanged;

            // Invoked directly once so the current theme's colours apply immediately rather than
            // only after the next change.
            this.StiUXTheme_ThemeChanged(null, null);
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching from the static event keeps it from holding a reference to this control
            // after it leaves the tree.
            StiUXTheme.ThemeChanged -= this.StiUXTheme_ThemeChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            this.textBoxTimer.Foreground = StiWpfV3ThemeHelper.Resources.GetDescriptionForeground();
            this.label.Foreground = StiWpfV3ThemeHelper.Resources.GetDescriptionForeground();
        }
        #endregion
    }
}
