/*
 * Shows the password-reset panel inside the authorization window passed to the constructor, and
 * keeps that window's panelForgotPassword sized to its content. ActivateControl shows or hides the
 * panel. Showing it moves focus to the user-name box after 200 ms. Hiding it collapses the
 * confirmation message and shrinks the panel back. The reset button checks that the name looks
 * like an e-mail address, awaits the server request, then reveals or fades in the confirmation
 * text and starts a 59-second countdown that keeps the button disabled. Escape and the two
 * hyperlinks switch the window to the login or sign-up panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    [DesignTimeVisible(false)]
    public partial class StiForgotPasswordControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Owning window whose panels this control shows, hides and resizes; it is set once in the
        /// constructor.
        /// </summary>
        private StiAuthorizationWindow authorizationWindow;
        /// <summary>
        /// Zero until the first successful reset request, which stores the control's ActualHeight
        /// here once.
        /// </summary>
        private double heightStart = 0;
        #endregion

        #region IStiLocalize
        /// <summary>
        /// Called from the constructor, so the texts come from the "Cloud" localization group at
        /// creation.
        /// </summary>
        public void Localize()
        {
            textBoxUserName.Watermark = StiLocalization.Get("Cloud", "TextUserName");
            buttonResetPassword.Content = StiLocalization.Get("Cloud", "ButtonResetPassword");

            hyperlinkRegisterAccount.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkHavePassword.Content = StiLocalization.Get("Cloud", "HyperlinkHavePassword");
        }
        #endregion

        #region Method
        /// <summary>
        /// Pass true to show the panel and false to hide it. The same flag makes the reset button
        /// the default for Enter and turns mouse hit testing on or off, so a hidden panel takes no
        /// clicks.
        /// </summary>
        public void ActivateControl(bool value)
        {
            if (value)
            {
                this.authorizationWindow.panelForgotPassword.Visibility = Visibility.Visible;
                this.authorizationWindow.panelForgotPassword.Focus();

                // Focus moves to the user-name box after a 200 ms delay instead of at once, giving
                // the newly visible panel time to lay out. The tick handler stops its own timer,
                // so it fires only once.
                DispatcherTimer focusTimer = new DispatcherTimer();
                focusTimer.Interval = TimeSpan.FromMilliseconds(200);
                focusTimer.Tick += (sender1, e1) =>
                {
                    DispatcherTimer dispatcherTimer = (DispatcherTimer)sender1;
                    dispatcherTimer.Stop();
                    this.textBoxUserName.Focus();
                };
                focusTimer.Start();
            }
            else
            {
                this.authorizationWindow.panelForgotPassword.Visibility = Visibility.Collapsed;
            }

            this.buttonResetPassword.IsDefault = value;
            this.IsHitTestVisible = value;

            // When hiding while a confirmation message is visible, the panel is set almost
            // instantly (10 ms) to the control's desired height minus the message's height, so it
            // reopens without the message's extra space.
            if (!value && this.textBoxMessage.Visibility == Visibility.Visible)
            {
                this.Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                this.Measure(new Size(this.textBoxMessage.ActualHeight, double.PositiveInfinity));
                DoubleAnimation heightPanelAnimation = new DoubleAnimation
                {
                    Duration = TimeSpan.FromSeconds(0.01),
                    From = this.authorizationWindow.panelForgotPassword.ActualHeight,
                    To = this.DesiredSize.Height - this.textBoxMessage.DesiredSize.Height
                };
                this.authorizationWindow.panelForgotPassword.BeginAnimation(HeightProperty, heightPanelAnimation);
            }
            // The message is collapsed on every call, so the next successful request treats it as
            // a first display and animates the height again.
            this.textBoxMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Seconds left on the reset lock; ProcessLockTimer restarts it at 59, and each tick counts
        /// it down by one.
        /// </summary>
        private int countSecondLock = 59;
        private DispatcherTimer timerLock;
        /// <summary>
        /// Locks the reset button after a request and shows the countdown text. The timer is
        /// created on first use and then reused, and the Tick handler is attached only at creation,
        /// so repeated calls do not add handlers.
        /// </summary>
        private void ProcessLockTimer()
        {
            this.textBoxTimer.Visibility = Visibility.Visible;
            this.buttonResetPassword.IsEnabled = false;

            if (this.timerLock == null)
            {
                this.timerLock = new DispatcherTimer();
                this.timerLock.Interval = TimeSpan.FromSeconds(1);
                this.timerLock.Tick += TimerLock_Tick;
            }
            this.countSecondLock = 59;
            this.timerLock.Start();
        }

        private void TimerLock_Tick(object sender, EventArgs e)
        {
            // At zero the timer stops, the countdown text is hidden and the button is enabled
            // again; the text for zero is still written below.
            if (this.countSecondLock == 0)
            {
                this.timerLock.Stop();
                this.textBoxTimer.Visibility = Visibility.Collapsed;
                this.buttonResetPassword.IsEnabled = true;
            }
            // Pads one-digit values: for example, 7 becomes "00:07" and 42 becomes "00:42".
            var textTime = this.countSecondLock > 9 ? $"00:{this.countSecondLock}" : $"00:0{this.countSecondLock}";
            this.textBoxTimer.Text = textTime;
            this.countSecondLock--;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Subscribes to the static theme event while loaded and applies the current theme at once;
        /// Unloaded removes the handler again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged += this.StiUXTheme_ThemeChanged;
            this.StiUXTheme_ThemeChanged(null, null);
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged -= this.StiUXTheme_ThemeChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            // The timer text and the message text share the description foreground of the active
            // theme.
            this.textBoxTimer.Foreground = StiWpfV3ThemeHelper.Resources.GetDescriptionForeground();
            this.textBoxMessage.Foreground = StiWpfV3ThemeHelper.Resources.GetDescriptionForeground();
        }

        /// <summary>
        /// The control is disabled and the progress indicator runs while the request is pending.
        /// Every exit, including the early validation returns, passes through finally, which shows
        /// any error next to the user-name box and re-enables the control.
        /// </summary>
        private async void ButtonResetPassword_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = null;
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                // Empty or whitespace-only names stop here without a server call.
                if (string.IsNullOrWhiteSpace(this.textBoxUserName.Text))
                {
                    errorMessage = StiLocalization.Get("Messages", "ThisFieldIsNotSpecified");
                    this.textBoxUserName.Focus();
                    return;
                }
                if (!StiCheckUserDataHelper.IsValidEmail(this.textBoxUserName.Text))
                {
                    errorMessage = StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress");
                    return;
                }
                
                //отправляем запрос на сервер
                await StiUserInfo.Connection.Accounts.Users.ResetPasswordAsync(this.textBoxUserName.Text);

                // The message height animates only when the message first appears. If it is
                // already visible from an earlier request, only its text changes and it fades in
                // again.
                var resizeNeeded = false;
                if (this.textBoxMessage.Visibility == Visibility.Collapsed)
                {
                    this.textBoxMessage.Visibility = Visibility.Visible;
                    resizeNeeded = true;
                }

                this.textBoxMessage.Text = string.Format(StiLocalization.Get("Notices", "AuthSendMessageWithInstructions"), this.textBoxUserName.Text);
                this.Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                this.Measure(new Size(this.textBoxMessage.ActualHeight, double.PositiveInfinity));

                if (this.heightStart == 0)
                {
                    this.heightStart = this.ActualHeight;
                }

                if (resizeNeeded)
                {
                    var heightMessageAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = this.textBoxMessage.DesiredSize.Height
                    };
                    this.textBoxMessage.BeginAnimation(HeightProperty, heightMessageAnimation);

                    // The panel grows from its current height to the control's desired height plus
                    // the message's, alongside the message's own 0.5 s height animation.
                    var heightPanelAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = this.authorizationWindow.panelForgotPassword.ActualHeight,
                        To = this.DesiredSize.Height + this.textBoxMessage.DesiredSize.Height
                    };
                    this.authorizationWindow.panelForgotPassword.BeginAnimation(HeightProperty, heightPanelAnimation);
                }
                else
                {
                    var opacityMessageAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = 1
                    };
                    this.textBoxMessage.BeginAnimation(OpacityProperty, opacityMessageAnimation);
                }

                // Reached only after the request succeeds, because a thrown exception jumps
                // straight to catch.
                ProcessLockTimer();
            }
            catch (Exception ex)
            {
                // Server or network failures show their exception message in the same error popup
                // as validation errors.
                errorMessage = ex.Message;
            }
            finally
            {
                if (errorMessage != null)
                {
                    ErrorProviderHelper.ShowError2(this.textBoxUserName, errorMessage, System.Windows.Controls.Primitives.PlacementMode.Right);
                }
                this.progress.IsActive = false;
                this.IsEnabled = true;
                this.textBoxUserName.Focus();
            }
        }

        private void HyperlinkRegisterAccount_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.SignUp, null);
        }

        private void HyperlinkHavePassword_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Login, null);
        }
        #endregion

        #region Handlers

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                ErrorProviderHelper.CloseAllMessages();
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login, null);
            }
        }
        #endregion

        public StiForgotPasswordControl(StiAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();
            this.authorizationWindow = authorizationWindow;
            StiControlsWpfImages.InitImage(StiAccountImages.Authorization.Email(), imageEmail, default(StiScaleImageMode), false);
            Localize();
            this.Loaded += This_Loaded;
            this.Unloaded += This_Unloaded;
        }
    }
}
