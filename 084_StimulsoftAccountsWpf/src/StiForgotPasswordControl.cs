/*
 * Shows the password-reset panel of the authorization window, validates the entered e-mail, asks
 * the account service to send reset instructions and then reveals a confirmation message.
 * ActivateControl shows or hides the window's panelForgotPassword, and when hiding it shrinks the
 * panel back by the message height and collapses the message. ButtonResetPasswordClick grows the
 * panel by that same height the first time the message appears. Any error is shown next to the
 * user name box, and the hyperlinks and Escape key switch the window to other panels.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using System.Windows;
using System.Windows.Threading;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using System.Windows.Input;
using System.CodeDom.Compiler;
using Stimulsoft.Base.Wpf;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf
{
    [DesignTimeVisible(false)]
    public partial class StiForgotPasswordControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Owning window, used to show or hide its panelForgotPassword, to animate that panel's
        /// height and to switch panels through ShowPanel.
        /// </summary>
        private StiAuthorizationWindow authorizationWindow;
        /// <summary>
        /// Control height recorded on the first successful reset request; it stays zero until then
        /// and is not overwritten later.
        /// </summary>
        private double heightStart;
        #endregion

        #region Methods
        public StiForgotPasswordControl(StiAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            // The skin foreground picks the folder for the e-mail icon; WinForms mode always uses
            // the None variant.
            StiSkinForeground skinForeground = StiWpfSkinHelper.CurrentForeground;
            if (StiWpfSkinHelper.IsWinFormsMode)
                skinForeground = StiSkinForeground.None;

            StiAccountScaleImageHelper.SetImage(ref this.imageEmail, $"Authorization/LogIn/{skinForeground}/email", 16, 16);

            Localize();
        }
        #endregion

        #region IStiLocalize
        public void Localize()
        {
            labelUserName.Text = StiLocalization.Get("Cloud", "TextUserName");
            buttonResetPassword.Content = StiLocalization.Get("Cloud", "ButtonResetPassword");
            hyperlinkRegisterAccount.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkHavePassword.Content = StiLocalization.Get("Cloud", "HyperlinkHavePassword");
        }
        #endregion

        #region Methods
        /// <summary>
        /// True shows the panel and makes this control the active one; false collapses the panel
        /// and removes any confirmation message.
        /// </summary>
        public void ActivateControl(bool value)
        {
            if (value)
            {
                this.authorizationWindow.panelForgotPassword.Visibility = Visibility.Visible;
                this.authorizationWindow.panelForgotPassword.Focus();

                // One-shot timer: it stops itself on its first tick, so the text box gets focus
                // once, 200 ms after the panel has been shown and focused.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(200);
                timer.Tick += (sender1, e1) =>
                {
                    ((DispatcherTimer)sender1).Stop();
                    this.textBoxUserName.Focus();
                };
                timer.Start();
            }
            else
            {
                this.authorizationWindow.panelForgotPassword.Visibility = Visibility.Collapsed;
            }

            // Enter triggers reset only while this panel is active, and a hidden panel takes no
            // mouse input.
            this.buttonResetPassword.IsDefault = value;
            this.IsHitTestVisible = value;

            #region Clear messages
            // If a message was showing, the panel height is cut by the message height almost at
            // once (0.01 s). For example, a desired height of 300 with a 60 high message animates
            // the panel to 240.
            if (!value && this.textBoxMessage.Visibility == Visibility.Visible)
            {
                Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                Measure(new Size(this.textBoxMessage.ActualHeight, double.PositiveInfinity));

                var sizeAnimation = new DoubleAnimation
                {
                    Duration = TimeSpan.FromSeconds(0.01),
                    From = this.authorizationWindow.panelForgotPassword.ActualHeight,
                    To = this.DesiredSize.Height - this.textBoxMessage.DesiredSize.Height
                };

                this.authorizationWindow.panelForgotPassword.BeginAnimation(FrameworkElement.HeightProperty, sizeAnimation);
            }

            // Always collapsed here, so the next successful reset takes the grow path again.
            this.textBoxMessage.Visibility = Visibility.Collapsed;
            #endregion
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The control is disabled and the progress ring turned on for the whole request; each
        /// exit, including the validation returns, passes through finally, which shows any
        /// errorMessage and re-enables input.
        /// </summary>
        private async void ButtonResetPasswordClick(object sender, RoutedEventArgs e)
        {
            string errorMessage = null;
            this.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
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

                // Any exception from the service call ends up in catch, and its message is shown
                // as the error.
                await StiUserInfo.Connection.Accounts.Users.ResetPasswordAsync(this.textBoxUserName.Text);

                // True only when the message was hidden before this request, meaning the panel
                // must grow to make room for it.
                bool isChangeSize = false;
                if (this.textBoxMessage.Visibility == Visibility.Collapsed)
                {
                    this.textBoxMessage.Visibility = Visibility.Visible;
                    isChangeSize = true;
                }

                this.textBoxMessage.Text = string.Format(StiLocalization.Get("Notices", "AuthSendMessageWithInstructions"), this.textBoxUserName.Text);

                Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                Measure(new Size(this.textBoxMessage.ActualHeight, double.PositiveInfinity));

                if (heightStart == 0)
                    heightStart = this.ActualHeight;

                // First display: the message height animates from 0 to its desired height while
                // the panel grows by the same amount, for example from 240 to 300 over 0.5 s. If
                // the message was already visible, it only fades in again with its new text.
                if (isChangeSize)
                {
                    var miniHeightAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = this.textBoxMessage.DesiredSize.Height
                    };
                    this.textBoxMessage.BeginAnimation(FrameworkElement.HeightProperty, miniHeightAnimation);

                    var sizeAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = this.authorizationWindow.panelForgotPassword.ActualHeight,
                        To = this.DesiredSize.Height + this.textBoxMessage.DesiredSize.Height
                    };
                    this.authorizationWindow.panelForgotPassword.BeginAnimation(FrameworkElement.HeightProperty, sizeAnimation);
                }
                else
                {
                    var opacityAnimation = new DoubleAnimation
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = 1
                    };
                    this.textBoxMessage.BeginAnimation(FrameworkElement.OpacityProperty, opacityAnimation);
                }
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
            }
            finally
            {
                if (errorMessage != null)
                {
                    ErrorProviderHelper.ShowError(this.textBoxUserName, this, errorMessage);
                }

                this.progress.IsActive = false;
                this.IsEnabled = true;
                this.textBoxUserName.Focus();
            }
        }
        private void TextBoxUserNameTextChanged(object sender, TextChangedEventArgs e)
        {
            // The label acts as a placeholder and is hidden once any text is typed.
            this.labelUserName.Visibility = this.textBoxUserName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }
        private void HyperlinkRegisterAccountClick(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.SignUp);
        }
        private void HyperlinkHavePasswordClick(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void ForgotPasswordControlKeyDown(object sender, KeyEventArgs e)
        {
            // Escape is marked handled, open error messages are closed, and the window returns to
            // the login panel.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                ErrorProviderHelper.CloseAllMessages();
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }
        #endregion
    }
}
