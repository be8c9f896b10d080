/*
 * Provides the sign-up panel of an authorization host: it lets a user create an account either
 * with name, email and password or with Google, then logs in and stores the session. On a manual
 * sign-up, ButtonSignUp_Click runs IsValidUserData, calls SignUpAsync and then LoginAsync, and
 * passes the result to ProcesLogin. ProcesLogin saves the license key and the user, then closes
 * the host window with DialogResult true. Validation and server errors go into four per-field
 * message fields, and ShowErrorMessage reads them in the finally block of the click.
 * ActivateControl toggles the panel's visibility inside the host.
 */
namespace Stimulsoft.Accounts.Wpf
{
    #region using
    
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using System.ComponentModel;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Server.Objects;
    using Stimulsoft.Server.Connect;
    using Stimulsoft.Accounts.Wpf.ControlsV2;
    using System.Diagnostics;
    using System.Windows.Input;
    using Stimulsoft.Accounts.Wpf.Helper;
    using Stimulsoft.Controls.Wpf.Helpers;
    using System.Net;
    using StiAccountMessageEventArgs = Stimulsoft.Base.Server.StiAccountMessageEventArgs;

    #endregion

    [DesignTimeVisible(false)]
    public partial class StiSignUpControl : UserControl, IStiLocalize
    {
        #region Fields
        /// <summary>
        /// Host window that owns the sign-up panel; used to switch panels, parent dialogs and close
        /// with a result.
        /// </summary>
        private IStiAuthorizationPanelHost authorizationWindow;

        /// <summary>
        /// Per-field error texts. IsValidUserData or the sign-up catch block sets them, and
        /// ShowErrorMessage reads them; at most one is non-null after validation.
        /// </summary>
        private string errorFirstNameMessage;
        private string errorLastNameMessage;
        private string errorPasswordMessage;
        private string errorUserNameMessage;
        #endregion

        #region Constructor
        public StiSignUpControl(IStiAuthorizationPanelHost authorizationWindow)
        {
            this.InitializeComponent();
            this.authorizationWindow = authorizationWindow;

            // Chooses the icon set by the skin foreground; in WinForms mode the light set is
            // always used, whatever the current skin is.
            var foreground = Base.Wpf.StiWpfSkinHelper.CurrentForeground;
                        
            if (Base.Wpf.StiWpfSkinHelper.IsWinFormsMode)
            {
                foreground = Base.Wpf.StiSkinForeground.Light;
            }

            // Each field icon is loaded from a path built from that foreground value and scaled to
            // 16x16.
            StiAccountScaleImageHelper.SetImage(ref this.imageEmail, string.Format("Authorization/LogIn/{0}/email", foreground), 16, 16);
            StiAccountScaleImageHelper.SetImage(ref this.imageLogin, string.Format("Authorization/LogIn/{0}/login", foreground), 16, 16);
            StiAccountScaleImageHelper.SetImage(ref this.imageLogin1, string.Format("Authorization/LogIn/{0}/login", foreground), 16, 16);
            StiAccountScaleImageHelper.SetImage(ref this.imagePassword, string.Format("Authorization/LogIn/{0}/password", foreground), 16, 16);
            
            this.imageGoogle.Source = new BitmapImage(new Uri("/Stimulsoft.Accounts.Wpf;component/Images/Authorization/Social/Google_x2.png", UriKind.RelativeOrAbsolute));
            
            this.textBoxPassword.Style = StiAccountV2ThemeHelper.Resources.GetCloudPasswordBoxStyle();
            
            this.Localize();
            
            this.BuildAgreePanel();
        }
        #endregion

        #region IStiLocalize
        public void Localize()
        {
            this.labelFirstName.Text = StiLocalization.Get("Cloud", "TextFirstName");
            this.labelLastName.Text = StiLocalization.Get("Cloud", "TextLastName");
            this.labelUserName.Text = StiLocalization.Get("Cloud", "TextUserName");
            this.labelPassword.Text = StiLocalization.Get("Password", "StiSavePasswordForm");
            // The shared "or" text is lowercased because it appears as a separator between the two
            // sign-up options.
            this.labelOr.Text = StiLocalization.Get("Report", "FilterOr").ToLower();
            this.buttonSignUp.Content = StiLocalization.Get("Cloud", "WindowTitleSignUp");
            this.hyperlinkAlreadyHaveAccount.Content = StiLocalization.Get("Cloud", "HyperlinkAlreadyHaveAccount");
            this.textBlockSignUpWithGoogle.Text = string.Format(StiLocalization.Get("Cloud", "ButtonSignUpWith"), "Google");
        }

        /// <summary>
        /// Splits the localized agreement sentence at its "{0}" and "{1}" placeholders. Text goes
        /// into plain TextBlocks and the placeholders become link buttons, all in panelAgree. It
        /// requires "{0}" to come before "{1}", or the Substring length goes negative and throws.
        /// </summary>
        private void BuildAgreePanel()
        {
            string text = StiLocalization.Get("Cloud", "AcceptTermsAndPrivacyPolicy");
            var indexOfPolicy = text.IndexOf("{0}");
            var indexOfTerms = text.IndexOf("{1}");

            var firstText = text.Substring(0, indexOfPolicy);
            // The +3 skips the three-character placeholder. With the example, secondText is
            // Substring(16, 5), which is " and ", and thirdText is ".".
            var secondText = text.Substring(indexOfPolicy + 3, indexOfTerms - indexOfPolicy - 3);
            var thirdText = text.Substring(indexOfTerms + 3, text.Length - (indexOfTerms + 3));

            // The leading space is dropped because the privacy link's content already ends with a
            // space.
            secondText = secondText.TrimStart();

            // For Cyrillic localizations every part is fully trimmed.
            if (Base.Localization.Loc.IsCyrillic)
            {
                firstText = firstText.Trim();
                secondText = secondText.Trim();
                thirdText = thirdText.Trim();
            }

            var linkPrivacyPolicy = new StiLinkButton
            {
                Margin = new Thickness(0),
                FontSize = 14,
                Content = StiLocalization.Get("Cloud", "PrivacyPolicy") + " ",
            };
            linkPrivacyPolicy.Click += this.ButtonPrivacyPolicy_Click;

            var linkTerms = new StiLinkButton
            {
                Margin = new Thickness(0),
                FontSize = 14,
                Content = StiLocalization.Get("Cloud", "TermsOfUse"),
            };
            linkTerms.Click += this.HyperlinkAgreeToTerms_Click;

            this.panelAgree.Children.Add(new TextBlock { Text = firstText, FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
            this.panelAgree.Children.Add(linkPrivacyPolicy);
            this.panelAgree.Children.Add(new TextBlock { Text = secondText, FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
            this.panelAgree.Children.Add(linkTerms);
            // Nothing follows the terms link when "{1}" ends the sentence.
            if (string.IsNullOrEmpty(thirdText))
            {
                return;
            }

            // A leading space is split into its own TextBlock so the gap after the link survives
            // as a separate element.
            if (thirdText.StartsWith(" "))
            {
                this.panelAgree.Children.Add(new TextBlock { Text = " ", FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
                this.panelAgree.Children.Add(new TextBlock { Text = thirdText.Substring(1, thirdText.Length - 1), FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
            }
            else
            {
                this.panelAgree.Children.Add(new TextBlock { Text = thirdText, FontSize = 14, VerticalAlignment = VerticalAlignment.Center });
            }
        }

        private void ButtonPrivacyPolicy_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(@"https://www.vendor.example/en/privacy-policy");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows or hides the sign-up panel inside the host. Enter triggers the sign-up button and
        /// hit testing is enabled only while the panel is active.
        /// </summary>
        public void ActivateControl(bool value)
        {
            if (value)
            {
                this.authorizationWindow.panelRegisterAccount.Visibility = Visibility.Visible;
                this.authorizationWindow.panelRegisterAccount.Focus();

                // One-shot 200 ms timer that stops itself on its first tick. The first-name box
                // gets focus only after the panel has been made visible and focused.
                DispatcherTimer dispatcherTimer = new DispatcherTimer();
                dispatcherTimer.Interval = TimeSpan.FromMilliseconds(200);
                dispatcherTimer.Tick += (sender1, e1) =>
                {
                    var timer = (DispatcherTimer)sender1;
                    timer.Stop();

                    this.textBoxFirstName.Focus();
                };
                dispatcherTimer.Start();
            }
            else
            {
                this.authorizationWindow.panelRegisterAccount.Visibility = Visibility.Collapsed;
            }            

            this.buttonSignUp.IsDefault = value;
            this.IsHitTestVisible = value;
        }

        /// <summary>
        /// Clears all four messages, then checks the fields in screen order and stops at the first
        /// failure, so only one message is ever set. The order is first name, last name, user name
        /// present, user name as an email, password present, password length. A whitespace-only
        /// password fails the presence check before the length check.
        /// </summary>
        private bool IsValidUserData()
        {
            this.errorFirstNameMessage = null;
            this.errorLastNameMessage = null;
            this.errorPasswordMessage = null;
            this.errorUserNameMessage = null;

            if (string.IsNullOrWhiteSpace(this.textBoxFirstName.Text))
            {
                this.errorFirstNameMessage = StiLocalization.Get("Notices", "AuthFirstNameIsNotSpecified");
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.textBoxLastName.Text))
            {
                this.errorLastNameMessage = StiLocalization.Get("Notices", "AuthLastNameIsNotSpecified");
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.textBoxUserName.Text))
            {
                this.errorUserNameMessage = StiLocalization.Get("Notices", "AuthUserNameIsNotSpecified");
                return false;
            }

            if (!StiCheckUserDataHelper.IsValidEmail(textBoxUserName.Text))
            {
                this.errorUserNameMessage = StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress");
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.textBoxPassword.Password))
            {
                this.errorPasswordMessage = StiLocalization.Get("Notices", "AuthPasswordIsNotSpecified");
                return false;
            }

            // Minimum password length is 6. For example, "abc12" (5 characters) is rejected with
            // the too-short message.
            if (this.textBoxPassword.Password.Length < 6)
            {
                this.errorPasswordMessage = StiLocalization.Get("Notices", "AuthPasswordIsTooShort");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows only the first non-null message, in the same priority as validation, and focuses
        /// that field. When all four are null it does nothing.
        /// </summary>
        private void ShowErrorMessage()
        {
            if (this.errorFirstNameMessage != null)
            {
                ErrorProviderHelper.ShowError(this.textBoxFirstName, this, this.errorFirstNameMessage);
                this.textBoxFirstName.Focus();
            }
            else if (this.errorLastNameMessage != null)
            {
                ErrorProviderHelper.ShowError(this.textBoxLastName, this, this.errorLastNameMessage);
                this.textBoxLastName.Focus();
            }
            else if (this.errorUserNameMessage != null)
            {
                ErrorProviderHelper.ShowError(this.textBoxUserName, this, this.errorUserNameMessage);
                this.textBoxUserName.Focus();
            }
            else if (this.errorPasswordMessage != null)
            {
                ErrorProviderHelper.ShowError(this.textBoxPassword, this, this.errorPasswordMessage);
                this.textBoxPassword.Focus();
            }
        }

        #region Social Authorization

        /// <summary>
        /// Requests the public picture endpoint for the given id and returns the URI the response
        /// finally came from, that is, after any redirects the request followed. Exceptions from
        /// the request propagate to the caller, and the response is closed in every case.
        /// </summary>
        public static string GetPictureUrl(string faceBookId)
        {
            WebResponse wr = null;

            try
            {
                // This assignment is process-wide and affects every later
                // ServicePointManager-based connection, not only this request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | (SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);

                var request = System.Net.WebRequest.Create(@"https://graph.facebook.com/" + faceBookId + @"/picture");
                request.Proxy = StiProxy.GetProxy();
                wr = request.GetResponse();
                return wr.ResponseUri.ToString();
            }
            finally
            {
                if (wr != null)
                {
                    wr.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Turns a login result into a stored session. An expired current user takes the
        /// trial-expired path and goes back to the login panel without saving a key. Otherwise it
        /// sets the global license key, builds the account user from the server's current-user data
        /// plus the session from loginResult, and saves it. It then notifies listeners and closes
        /// the host with DialogResult true.
        /// </summary>
        private void ProcesLogin(StiLoginResult loginResult)
        {
            if (StiUserInfo.Connection.Accounts.Users.Current.Expired)
            {
                this.ProcessLoginTrialExpired();
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
                return;
            }

            var licenseKey = loginResult.LicenseKey;

            Base.StiLicense.Key = licenseKey;

            var accountUser = new StiAccountUser
            {
                Picture = StiUserInfo.Connection.Accounts.Users.Current.Picture,
                UserKey = loginResult.UserKey,
                UserName = StiUserInfo.Connection.Accounts.Users.Current.UserName,
                FirstName = StiUserInfo.Connection.Accounts.Users.Current.FirstName,
                LastName = StiUserInfo.Connection.Accounts.Users.Current.LastName,
                Created = StiUserInfo.Connection.Accounts.Users.Current.Created,
                SessionKey = loginResult.SessionKey,
                SessionDate = DateTime.Now,
                DesignerSpecification = StiUserInfo.Connection.Accounts.Users.Current.DesignerSpecification,
                Activated = StiUserInfo.Connection.Accounts.Users.Current.Activated,
                Days = StiUserInfo.Connection.Accounts.Users.Current.Days,
                RememberMe = true
            };

            // Runs before the user is stored and saved, so a skill level picked in the dialog is
            // persisted with it.
            CheckStateDesignerSpecification(accountUser);

            StiAccountSettings.CurrentAccount.User = accountUser;
            StiAccountSettings.CurrentAccount.User.SaveToFile();
            StiAccountHelper.SaveLicenseKeyToFile(licenseKey);

            // Demo mode also writes the key and user to temp files, in addition to the regular
            // files.
            if (StiAccountData.IsDemoMode)
            {
                StiAccountHelper.SaveLicenseKeyToTempFile(licenseKey);
                StiAccountHelper.SaveUserToTempFile(accountUser);
            }

            StiUserInfo.InvokeUserInfoChanged();

            StiAccountHelper.CheckInfoFromServer();

            this.authorizationWindow.DialogResult = true;
            this.authorizationWindow.Close();
        }

        /// <summary>
        /// Prompts for a skill level only when none is selected yet. The value changes only if the
        /// modal dialog is accepted and returns a value; otherwise it stays NotSelect. The window
        /// returned by the creator must be a Window for the owner cast.
        /// </summary>
        private void CheckStateDesignerSpecification(StiAccountUser accountUser)
        {
            if (accountUser.DesignerSpecification == StiDesignerSpecification.NotSelect)
            {
                var chooseSkillLevel = StiAccountSettings.CurrentAccount.AccountCreater.GetChooseSkillLevelWindow(accountUser.DesignerSpecification);
                StiWindowHelper.SetOwner((Window)chooseSkillLevel, this.authorizationWindow);

                if (chooseSkillLevel.ShowDialog().GetValueOrDefault(false))
                {
                    if (chooseSkillLevel.DesignerSpecification.HasValue)
                    {
                        accountUser.DesignerSpecification = chooseSkillLevel.DesignerSpecification.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Raises one notification with a LogOut button, deletes the stored license key file and
        /// flags the designer to close. After 0.5 s it focuses the user name box and clears the
        /// password.
        /// </summary>
        private void ProcessLoginTrialExpired()
        {
            var notice = StiNotice.ActivationTrialExpired();
            var notice2 = StiNotice.ActivationTrialExpired();
            var eventsArgs = new System.Collections.Generic.List<StiAccountNotificationEventArgs>
            {
                new StiAccountNotificationEventArgs
                {
                    Title = notice,
                    Message = notice2,
                    Icon = StiAccountMessageIcon.Information,
                    Button = StiAccountMessageButton.LogOut
                }
            };
            StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(new StiAccountNotificationCollectionEventArgs
            {
                Messages = eventsArgs
            });

            StiAccountHelper.DeleteLicenseKeyFile();

            StiAccountMessageHelper.IsDesignerShouldBeClosed = true;

            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.5);
            // The lambda captures the local timer and stops it, so the tick runs once.
            timer.Tick += (object sender, EventArgs e) =>
            {
                timer.Stop();

                this.textBoxUserName.Focus();
                this.textBoxPassword.Password = "";
            };
            timer.Start();
        }

        #endregion

        #region Handlers
        /// <summary>
        /// Disables the control and shows progress for the whole operation; the finally block
        /// always restores both and shows any pending error. When validation fails, no request is
        /// sent and the message it set is shown.
        /// </summary>
        private async void ButtonSignUp_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
                if (this.IsValidUserData())
                {
                    var signUpCommand = new StiUserCommands.SignUp
                    {
                        FirstName = this.textBoxFirstName.Text,
                        LastName = this.textBoxLastName.Text,
                        UserName = this.textBoxUserName.Text,
                        Password = this.textBoxPassword.Password,
                        Localization = StiLocaleHelper.GetCurrentLocalization(),
                        MachineName = StiCID.GetDefault(),
                        Version = "2021.3.7.0"
                    };

                    // Creates the account, then logs in at once with the same credentials.
                    // ProcesLogin closes the host before the activation notice below is raised.
                    var signUpResult = await StiUserInfo.Connection.Accounts.Users.SignUpAsync(
                        this.textBoxUserName.Text,
                        this.textBoxPassword.Password,
                        this.textBoxFirstName.Text,
                        this.textBoxLastName.Text,
                        StiLocaleHelper.GetCurrentLocalization(),
                        null);

                    var loginResult = await StiUserInfo.Connection.Accounts.Users.LoginAsync(this.textBoxUserName.Text, this.textBoxPassword.Password, null, null, true);
                    this.ProcesLogin(loginResult);

                    if (signUpResult.ActivationByEmail)
                    {
                        string title = string.Empty;
                        string message = string.Empty;

                        string text = string.Format(StiLocalization.Get("Messages", "TextRegistrationSuccessfully"), this.textBoxUserName.Text);
                        // Splits the success text at a blank line. Exactly two parts give a title
                        // and a message; any other count leaves the title empty and uses the whole
                        // text. For example, "Done" + blank line + "Check mail" gives title "Done"
                        // and message "Check mail".
                        string[] lines = text.Split(new[] { Environment.NewLine + Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        if (lines.Length == 2)
                        {
                            title = lines[0];
                            message = lines[1];
                        }
                        else
                        {
                            message = text;
                        }

                        var accountMessageArgs = new StiAccountMessageEventArgs
                        {
                            Title = title,
                            Message = message,
                            Icon = StiAccountMessageIcon.Warning,
                            Button = StiAccountMessageButton.Ok
                        };

                        StiAccountSettings.CurrentAccount.InvokeShowNewMessage(accountMessageArgs);
                    }
                }
            }
            catch (StiServerException ex)
            {
                this.errorUserNameMessage = ex.Message;
            }
            finally
            {
                this.ShowErrorMessage();

                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Each field's label acts as a placeholder, hidden once the field has any text.
        /// </summary>
        private void TextBoxFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelFirstName.Visibility = this.textBoxFirstName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxLastName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelLastName.Visibility = this.textBoxLastName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.labelUserName.Visibility = this.textBoxUserName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void TextBoxPassword_PasswordChanged(object sender, System.EventArgs e)
        {
            this.labelPassword.Visibility = this.textBoxPassword.Password.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        private void HyperlinkAlreadyHaveAccount_Click(object sender, RoutedEventArgs e)
        {
            this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
        }

        /// <summary>
        /// Shows the license text as a modal dialog owned by the window that contains this control.
        /// </summary>
        private void HyperlinkAgreeToTerms_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiLicenseWindow
            {
                Owner = StiWindowHelper.FindWindow(this)
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Escape returns to the login panel and is marked handled, so it does not route further.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.authorizationWindow.ShowPanel(StiAuthorizationPanel.Login);
            }
        }        

        /// <summary>
        /// Gets a Google token through an interactive flow owned by the host window. A null or
        /// empty token means the flow was cancelled, and the handler returns before showing
        /// progress. Otherwise it reads the email from the user info and logs in with Google as the
        /// auth type, passing the email twice.
        /// </summary>
        private async void ButtonGoogle_Click(object sender, RoutedEventArgs e)
        {
            string email = null;
            string tocken = null;

            try
            {
                tocken = await Authorization.Social.StiAuthGoogleService.AuthProcessedAsync((Window)this.authorizationWindow);
                if (string.IsNullOrEmpty(tocken))
                {
                    return;
                }

                this.progress.IsActive = true;
                this.IsEnabled = false;

                var userInformation = await Authorization.Social.StiAuthGoogleService.GetUserInfoList(tocken);
                email = userInformation["email"];

                if (!string.IsNullOrEmpty(tocken))
                {
                    var loginResult = await StiUserInfo.Connection.Accounts.Users.LoginAsync(
                        StiServerAuthType.Google,
                        email,
                        tocken,
                        email);
                    this.ProcesLogin(loginResult);
                }
            }
            catch (Exception ex)
            {
                // When the server reports that the social email is not found, the host switches to
                // the password-entry panel with the token and email under the keys "token" and
                // "email"; email is still null if the failure came before it was read. Any other
                // exception's message is shown against the Google button.
                var serverException = ex as StiServerException;
                if (serverException != null && serverException.Notice?.Ident == StiNoticeIdent.NoticeServerSocialAuthEmailIsNotFound)
                {
                    var paramsDictionary = new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "token",  tocken },
                        { "email",  email }
                    };

                    this.authorizationWindow.ShowPanel(StiAuthorizationPanel.EnterPassword, paramsDictionary);
                }
                else
                {
                    ErrorProviderHelper.ShowError(this.buttonGoogle, this, ex.Message);
                }
            }
            finally
            {
                // Runs on every path, including the early return, so progress and the enabled
                // state are always reset.
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }
        #endregion
    }
}
