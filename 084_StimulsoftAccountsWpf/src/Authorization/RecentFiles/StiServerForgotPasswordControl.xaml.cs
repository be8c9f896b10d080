/*
 * This control is the forgot-password panel inside the authorization window. It takes a user name,
 * checks that a server URL is set and that the name is non-empty and looks like an email, then
 * asks the server to reset that account's password. On the first success after activation it
 * reveals a message box and animates both the message and the window's panelForgotPassword taller.
 * A repeat success only fades the message in again. ActivateControl shows or collapses the panel,
 * and the hyperlinks and Escape switch the window to the sign-up or login panel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Input;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Stimulsoft.Accounts.Wpf.Authorization.RecentFiles
{
    #region StiServerForgotPasswordControl
    [DesignTimeVisible(false)]
	public partial class StiServerForgotPasswordControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// The owning window, whose ServerUrl, panelForgotPassword and ShowPanel are used
        /// throughout, so it must not be null.
        /// </summary>
        private StiServerAuthorizationWindow authorizationWindow;

        /// <summary>
        /// Set once to the control's ActualHeight on the first successful reset; the zero check
        /// keeps later resets from overwriting it.
        /// </summary>
        private double heightStart = 0;
        #endregion

        #region Methods
        public StiServerForgotPasswordControl(StiServerAuthorizationWindow authorizationWindow)
        {
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;

            StiControlsWpfImages.InitImage(StiAccountImages.Authorization.Email(), imageEmail);

            Localize();
        }

        /// <summary>
        /// Pulls every visible text from the localization tables, so calling it again refreshes the
        /// labels for the current language.
        /// </summary>
        public void Localize()
        {
            textBoxUserName.Watermark = StiLocalization.Get("Cloud", "TextUserName");
            buttonResetPassword.Content = StiLocalization.Get("Cloud", "ButtonResetPassword");
            hyperlinkRegisterAccount.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkHavePassword.Content = StiLocalization.Get("Cloud", "HyperlinkHavePassword");
        }

        public void ActivateControl(bool value)
        {
            if (value == true)
            {
                authorizationWindow.panelForgotPassword.Visibility = Visibility.Visible;

                // The panel takes focus at once, while the text box focus is deferred by a
                // one-shot 10 ms timer so it lands after the panel has become visible; the tick
                // handler stops the timer so it fires only once.
                authorizationWindow.panelForgotPassword.Focus();
                var timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(10) };
                timer.Tick += (sender1, e1) =>
                {
                    var timer1 = (DispatcherTimer)sender1;
                    timer1.Stop();

                    textBoxUserName.Focus();
                };
                timer.Start();
            }
            else
            {
                authorizationWindow.panelForgotPassword.Visibility = Visibility.Collapsed;
            }

            // Enter presses the reset button only while the panel is active, and an inactive
            // control ignores mouse input.
            buttonResetPassword.IsDefault = value;
            this.IsHitTestVisible = value;

            // When deactivating after a success message was shown, the panel was grown by the
            // message height, so it is snapped back almost instantly; for example, a desired
            // height of 300 and a message of 60 gives a target of 240.
            if ((this.IsHitTestVisible == false) && (textBoxMessage.Visibility == Visibility.Visible))
            {
                this.Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                this.Measure(new Size(textBoxMessage.ActualHeight, double.PositiveInfinity));
                var anim = new DoubleAnimation()
                {
                    Duration = TimeSpan.FromSeconds(0.01),
                    From = authorizationWindow.panelForgotPassword.ActualHeight,
                    To = this.DesiredSize.Height - textBoxMessage.DesiredSize.Height
                };
                authorizationWindow.panelForgotPassword.BeginAnimation(FrameworkElement.HeightProperty, anim);
            }
            // Hiding the message on every activation change makes the next success show it again
            // with the grow animation.
            textBoxMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The control is disabled and the progress ring runs during the request; the finally block
        /// restores both, even on the early returns below.
        /// </summary>
        private async void ButtonResetPassword_Click(object sender, RoutedEventArgs e) 
        {
			string errorMessage = null;

            this.IsEnabled = false;
            progress.IsActive = true;

            try
            {
				// Each early return leaves errorMessage set, and the finally block shows it next
				// to the user name box.
				if (string.IsNullOrEmpty(authorizationWindow.ServerUrl))
				{
					errorMessage = "The server url is not set.";

					textBoxUserName.Focus();
					return;
				}

                if (string.IsNullOrWhiteSpace(textBoxUserName.Text))
                {
                    errorMessage = StiLocalization.Get("Messages", "ThisFieldIsNotSpecified");

                    textBoxUserName.Focus();
                    return;
                }

                else if (StiCheckUserDataHelper.IsValidEmail(textBoxUserName.Text) == false)
                {
                    errorMessage = StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress");
                    return;
                }
                
                // Server user info must be initialized with the URL before Current.Connection is
                // used for the reset request.
                StiServerUserInfo.Init(authorizationWindow.ServerUrl);

                await StiServerUserInfo.Current.Connection.Accounts.Users.ResetPasswordAsync(textBoxUserName.Text);

                // startAnim is true only when the message was hidden, meaning this is the first
                // success since the panel was last activated.
                bool startAnim = false;
                if (textBoxMessage.Visibility == Visibility.Collapsed)
                {
                    textBoxMessage.Visibility = Visibility.Visible;
                    startAnim = true;
                }
                textBoxMessage.Text = string.Format(StiLocalization.Get("Notices", "AuthSendMessageWithInstructions"), textBoxUserName.Text);

                // Measuring with infinite height lets DesiredSize report the full content height
                // for the animation targets below.
                this.Measure(new Size(this.ActualHeight, double.PositiveInfinity));
                this.Measure(new Size(textBoxMessage.ActualHeight, double.PositiveInfinity));

                if (this.heightStart == 0)
                    this.heightStart = this.ActualHeight;

                if (startAnim)
                {
                    DoubleAnimation anim1 = new DoubleAnimation()
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = textBoxMessage.DesiredSize.Height
                    };
                    textBoxMessage.BeginAnimation(FrameworkElement.HeightProperty, anim1);

                    // The panel grows from its current height to the control's desired height plus
                    // the message height, e.g. 240 + 60 gives 300, over half a second.
                    var anim = new DoubleAnimation()
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = authorizationWindow.panelForgotPassword.ActualHeight,
                        To = this.DesiredSize.Height + textBoxMessage.DesiredSize.Height
                    };
                    authorizationWindow.panelForgotPassword.BeginAnimation(FrameworkElement.HeightProperty, anim);
                }
                else
                {
                    // The message is already shown, so fading it from transparent to opaque
                    // signals that a new email was sent.
                    DoubleAnimation anim2 = new DoubleAnimation()
                    {
                        Duration = TimeSpan.FromSeconds(0.5),
                        From = 0,
                        To = 1
                    };
                    textBoxMessage.BeginAnimation(FrameworkElement.OpacityProperty, anim2);
                }
            }
            catch (Exception ex)
            {
                // Any failure of the request, such as a server or network error, is reported
                // through the same error popup.
                errorMessage = ex.Message;
            }
            finally
            {
                if (errorMessage != null)
                    ErrorProviderHelper.ShowError2(textBoxUserName, errorMessage);

                progress.IsActive = false;
                this.IsEnabled = true;

                textBoxUserName.Focus();
            }
        }

        private void HyperlinkRegisterAccount_Click(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.SignUp);
        }

        private void HyperlinkHavePassword_Click(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops further processing of Escape; open error popups
                // are closed before returning to the login panel.
                e.Handled = true;
                ErrorProviderHelper.CloseAllMessages();
                authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }
        #endregion
    }
    #endregion
}
