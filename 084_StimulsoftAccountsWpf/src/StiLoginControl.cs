/*
 * Runs the sign-in panel of an authorization window. It checks a user name and password, logs in
 * through the shared server connection, and on success stores the license key, the account user
 * and the recent user names, then closes the host with a true dialog result. The constructor loads
 * stored names into listUserNames, and ShowListUserNames filters them against the typed text to
 * fill a suggestion popup. Keyboard handling for that popup is attached only while it is open.
 * Google sign-in gets a token from its auth service and passes it to LoginWithGoogle, which ends
 * in the same ProcesLogin step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Stimulsoft.Accounts.Wpf.Authorization.Social;
using Stimulsoft.Accounts.Wpf.ControlsV2;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using MessageBox = System.Windows.MessageBox;

namespace Stimulsoft.Accounts.Wpf
{
    [DesignTimeVisible(false)]
    public partial class StiLoginControl : UserControl, IStiLocalize
    {
        #region Fields

        /// <summary>
        /// Host window of this panel. It supplies panelLogin, ShowPanel, DialogResult and Close,
        /// and the social sign-in handlers cast it to Window, so those buttons need a Window host.
        /// </summary>
        private IStiAuthorizationPanelHost authorizationWindow;

        /// <summary>
        /// Recent user names read by LoadSettings, trimmed, with no blanks or duplicates. The last
        /// signed-in name comes first, because SaveSettings writes it at index 0.
        /// </summary>
        private List<string> listUserNames = new List<string>();

        #endregion

        #region Methods

        public StiLoginControl(IStiAuthorizationPanelHost authorizationWindow)
        {
            // Must run before Localize and the image setup, which use the named elements created
            // from the markup.
            InitializeComponent();

            this.authorizationWindow = authorizationWindow;
            Localize();

            // Settings are loaded first so that LoadSettings reads the remember-me flag and the
            // stored names from the current store.
            StiSettings.Load();
            LoadSettings();

            var foreground = StiWpfSkinHelper.CurrentForeground;
            // In WinForms mode the default foreground replaces the skin's, so both image paths
            // below use the default value's name.
            if (StiWpfSkinHelper.IsWinFormsMode)
                foreground = default(StiSkinForeground);

            // The icon path embeds the foreground name, for example
            // "Authorization/LogIn/{name}/login", and the image is sized to 16 by 16.
            Helper.StiAccountScaleImageHelper.SetImage(ref imageLogin, $"Authorization/LogIn/{foreground.ToString()}/login", 16, 16);
            Helper.StiAccountScaleImageHelper.SetImage(ref imagePassword, $"Authorization/LogIn/{foreground.ToString()}/password", 16, 16);

            imageGoogle.Source = new BitmapImage(new Uri("/Stimulsoft.Accounts.Wpf;component/Images/Authorization/Social/Google_x2.png", UriKind.RelativeOrAbsolute));
            imageFacebook.Source = new BitmapImage(new Uri("/Stimulsoft.Accounts.Wpf;component/Images/Authorization/Social/Facebook_x2.png", UriKind.RelativeOrAbsolute));

            // Anchors the suggestion popup to the user-name box so the list opens against it.
            popupUserName.PlacementTarget = textBoxUserName;

            textBoxPassword.Style = Stimulsoft.Accounts.Wpf.ControlsV2.StiAccountV2ThemeHelper.Resources.GetCloudPasswordBoxStyle();
        }


        public void Localize()
        {
            labelUserName.Text = StiLocalization.Get("Cloud", "TextUserName");
            labelPassword.Text = StiLocalization.Get("Password", "StiSavePasswordForm");
            labelOr.Text = StiLocalization.Get("Report", "FilterOr").ToLower();
            checkBoxRememberMe.Content = StiLocalization.Get("Cloud", "CheckBoxRememberMe");
            buttonLogin.Content = StiLocalization.Get("Cloud", "Login");
            buttonResendEmail.Content = StiLocalization.Get("Cloud", "ButtonResendEmail");
            hyperlinkRegisterAccount.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            hyperlinkForgotPassword.Content = StiLocalization.Get("Cloud", "HyperlinkForgotPassword");
            hyperlinkSettings.Content = StiLocalization.Get("Export", "Settings");
            textBlockLogInWithGoogle.Text = string.Format(StiLocalization.Get("Cloud", "ButtonLogInWith"), "Google");
        }


        /// <summary>
        /// Shows or hides this panel inside the host. On activation a one-shot 200 ms timer stops
        /// itself on its first tick and then focuses the user-name box, so the box gets focus after
        /// the panel's own Focus call.
        /// </summary>
        public void ActivateControl(bool value)
        {
            if (value)
            {
                authorizationWindow.panelLogin.Visibility = Visibility.Visible;
                authorizationWindow.panelLogin.Focus();

                var timerFocus = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
                timerFocus.Tick += (_sender, _e) =>
                {
                    ((DispatcherTimer)_sender).Stop();
                    textBoxUserName.Focus();
                };
                timerFocus.Start();
            }
            else
            {
                authorizationWindow.panelLogin.Visibility = Visibility.Collapsed;
            }

            // Enter triggers the login button only while the panel is active. Turning hit testing
            // off keeps clicks from reaching a hidden panel.
            buttonLogin.IsDefault = value;
            this.IsHitTestVisible = value;
        }


        private void LoadSettings()
        {
            checkBoxRememberMe.IsChecked = StiSettings.GetBool("Authorization", "LoginRememberMe", true);
            int countUserNames = StiSettings.GetInt("Authorization", "LoginCountUserNames", 0, false);
            for (int index = 0; index < countUserNames; index++)
            {
                var userName = StiSettings.GetStr("Authorization", "LoginUserName" + index, "").Trim();
                if (string.IsNullOrEmpty(userName)) continue;
                if (!listUserNames.Contains(userName)) listUserNames.Add(userName);
            }
        }


        /// <summary>
        /// Settings are reloaded before writing, so the keys below are set on the latest stored
        /// state and then saved.
        /// </summary>
        private void SaveSettings(string loginUserName)
        {
            StiSettings.Load();
            StiSettings.Set("Authorization", "LoginRememberMe", checkBoxRememberMe.IsChecked.GetValueOrDefault());

            // The signed-in name always goes to index 0, and the other names follow in their old
            // order with that name skipped. For example, a list [b, a, c] and a login as a writes
            // 0:a, 1:b, 2:c with count 3. The in-memory listUserNames is not changed here.
            var userName = loginUserName.Trim();
            int index = 0;
            StiSettings.Set("Authorization", "LoginUserName" + index, userName);
            index++;

            foreach (var item in listUserNames)
            {
                var item2 = item.Trim();
                if (userName == item2) continue;
                StiSettings.Set("Authorization", "LoginUserName" + index, item2);
                index++;
            }
            // The count is the number of keys written, and LoadSettings reads only that many.
            // Stored keys past it are therefore ignored.
            StiSettings.Set("Authorization", "LoginCountUserNames", index, false);

            StiSettings.Save();
        }

        #endregion

        #region Methods.Login
        /// <summary>
        /// The checks run in order: empty name, then email format, then empty password. Each
        /// failure focuses the field, shows an inline error and returns before any server call.
        /// </summary>
        private async Task LoginAsync(string name, string password)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                textBoxUserName.Focus();
                ErrorProviderHelper.ShowError(textBoxUserName, this, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            if (!StiEmailValidator.IsValid(name))
            {
                textBoxUserName.Focus();
                ErrorProviderHelper.ShowError(textBoxUserName, this, StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress"));
                return;
            }

            if (string.IsNullOrWhiteSpace(password))
            {
                textBoxPassword.Focus();
                ErrorProviderHelper.ShowError(textBoxPassword, this, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"));
                return;
            }

            // The whole control is disabled and the spinner runs during the request. The finally
            // block restores both, whatever the outcome.
            this.IsEnabled = false;
            progress.IsActive = true;

            try
            {
                // The call returns a result with license, user and session keys. ProcesLogin turns
                // that result into stored state.
                var loginResult = await StiUserInfo.Connection.Accounts.Users.LoginAsync(name, password);
                ProcesLogin(loginResult);
            }
            catch (Exception ex)
            {
                // A server exception with the MaxActivationsReached notice goes to
                // ProcessLoginMaxActivations. Any other server exception shows its message under
                // the user-name box. A non-server exception is shown as a warning box only when
                // its message equals that exact text.
                var noticeException = ex as StiServerException;
                if (noticeException != null)
                {
                    if (noticeException.Notice != null && noticeException.Notice.Ident == StiNoticeIdent.MaxActivationsReached)
                    {
                        ProcessLoginMaxActivations();
                    }
                    else
                    {
                        textBoxUserName.Focus();
                        ErrorProviderHelper.ShowError(textBoxUserName, this, ex.Message);
                    }
                }
                else
                {
                    if (ex.Message.Equals("The license key is not valid!"))
                        CloudMessageBox.Show(ex.Message, MessageBoxImage.Warning);
                }
            }
            finally
            {
                progress.IsActive = false;
                this.IsEnabled = true;
            }
        }


        /// <summary>
        /// Checks the current user's Expired flag first. An expired account goes to
        /// ProcessLoginTrialExpired, and nothing is stored or closed.
        /// </summary>
        private void ProcesLogin(StiLoginResult loginResult)
        {
            if (StiUserInfo.Connection.Accounts.Users.Current.Expired)
            {
                ProcessLoginTrialExpired();
                return;
            }

            var licenseKey = loginResult.LicenseKey;
            // Sets the process-wide license key before the user object is built and saved.
            StiLicense.Key = licenseKey;

            // Combines the current user's profile from the connection with the keys from the login
            // result. SessionDate records the local time of this login.
            var user = new StiAccountUser()
            {
                Picture = StiUserInfo.Connection.Accounts.Users.Current.Picture,
                UserKey = loginResult.UserKey,
                UserName = StiUserInfo.Connection.Accounts.Users.Current.UserName,
                FirstName = StiUserInfo.Connection.Accounts.Users.Current.FirstName,
                LastName = StiUserInfo.Connection.Accounts.Users.Current.LastName,
                Created = StiUserInfo.Connection.Accounts.Users.Current.Created,
                SessionKey = loginResult.SessionKey,
                SessionDate = DateTime.Now,
                RememberMe = checkBoxRememberMe.IsChecked.GetValueOrDefault(),
                DesignerSpecification = StiUserInfo.Connection.Accounts.Users.Current.DesignerSpecification,
                Activated = StiUserInfo.Connection.Accounts.Users.Current.Activated,
                Days = StiUserInfo.Connection.Accounts.Users.Current.Days
            };
            StiAccountSettings.CurrentAccount.User = user;
            StiAccountSettings.CurrentAccount.User.SaveToFile();

            // With remember-me set, the key goes to a permanent file. Without it, demo mode writes
            // the key and the user to temp files. Otherwise no key file is written here.
            if (checkBoxRememberMe.IsChecked.GetValueOrDefault())
            {
                StiAccountHelper.SaveLicenseKeyToFile(licenseKey);
            }
            else if (StiAccountData.IsDemoMode)
            {
                StiAccountHelper.SaveLicenseKeyToTempFile(licenseKey);
                StiAccountHelper.SaveUserToTempFile(user);
            }
            // The name is added to the recent list whether or not remember-me is set.
            SaveSettings(user.UserName);

            // Listeners are notified and the server check runs before the dialog is closed with a
            // true result.
            StiUserInfo.InvokeUserInfoChanged();
            StiAccountHelper.CheckInfoFromServer();

            authorizationWindow.DialogResult = true;
            authorizationWindow.Close();
        }


        /// <summary>
        /// Raises one error notification with a Gotit button through the current account, deletes
        /// the license key file and sets the designer-close flag. It does not set DialogResult or
        /// Close, so the window stays open.
        /// </summary>
        private void ProcessLoginTrialExpired()
        {
            var title = StiNotice.ActivationTrialExpired();
            var message = StiNotice.ActivationTrialExpired();
            var list = new List<StiAccountNotificationEventArgs>()
            {
                new StiAccountNotificationEventArgs() {
                    Title = title,
                    Message = message,
                    Icon = StiAccountMessageIcon.Error,
                    Button = StiAccountMessageButton.Gotit
                }
            };
            StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(
                new StiAccountNotificationCollectionEventArgs()
                {
                    Messages = list
                });
            StiAccountHelper.DeleteLicenseKeyFile();

            // Set only in the expired-trial case. The max-activations case leaves this flag
            // untouched.
            StiAccountMessageHelper.IsDesignerShouldBeClosed = true;

            //to leave dialog open
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.5) };
            // After half a second the timer stops itself, returns focus to the user-name box and
            // clears the password, so the user can try another account.
            timer.Tick += (s, ev) =>
            {
                timer.Stop();
                textBoxUserName.Focus();
                textBoxPassword.Password = "";
            };
            timer.Start();
        }
        /// <summary>
        /// Same flow as the expired-trial case, but with a warning icon and without setting the
        /// designer-close flag.
        /// </summary>
        private void ProcessLoginMaxActivations()
        {
            var title = StiNotice.ActivationMaxActivationsReached();
            var message = StiNotice.ActivationMaxActivationsReached();
            var list = new List<StiAccountNotificationEventArgs>()
                {
                    new StiAccountNotificationEventArgs() {
                        Title = title,
                        Message = message,
                        Icon = StiAccountMessageIcon.Warning,
                        Button = StiAccountMessageButton.Gotit
                    }
                };

            StiAccountSettings.CurrentAccount.InvokeShowNewNotifications(
                new StiAccountNotificationCollectionEventArgs()
                {
                    Messages = list
                });
            StiAccountHelper.DeleteLicenseKeyFile();

            //to leave dialog open
            var timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.5) };
            timer.Tick += (s, ev) =>
            {
                timer.Stop();
                textBoxUserName.Focus();
                textBoxPassword.Password = "";
            };
            timer.Start();
        }


        private void ShowListUserNames()
        {
            listBoxUserNames.Items.Clear();

            // An empty box matches every name, because Contains("") is true. IndexOf then returns
            // 0 and the length is 0, so the whole name lands in the third block next to an empty
            // bold block.
            var matchesUserNames = listUserNames.Where(x => x.Contains(textBoxUserName.Text)).ToArray();
            foreach (var item in matchesUserNames)
            {
                // The Tag keeps the full name, so selection handlers read it without joining the
                // text blocks again.
                var stackPanel = new StackPanel { Orientation = Orientation.Horizontal, Tag = item };

                // Both Contains and this IndexOf compare ordinally, so for a matched item the
                // index is never -1.
                var index = item.IndexOf(textBoxUserName.Text, StringComparison.Ordinal);
                var length = textBoxUserName.Text.Length;
                if (index != 0)
                {
                    var text = new TextBlock { Text = item.Substring(0, index), Padding = new Thickness(0) };
                    stackPanel.Children.Add(text);
                }

                var text2 = new TextBlock { Text = item.Substring(index, length), Padding = new Thickness(0) };
                text2.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
                stackPanel.Children.Add(text2);

                if (index + length < item.Length)
                {
                    var text3 = new TextBlock { Text = item.Substring(index + length, item.Length - (index + length)), Padding = new Thickness(0) };
                    stackPanel.Children.Add(text3);
                }

                var listItem = new StiListBoxItem { Content = stackPanel };
                listItem.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(ItemPreviewMouseLeftButtonDown);
                listBoxUserNames.Items.Add(listItem);
            }

            // The popup opens only when at least one name matched, and closes otherwise.
            if (listBoxUserNames.Items.Count > 0)
            {
                popupUserName.IsOpen = true;
            }
            else
            {
                popupUserName.IsOpen = false;
            }
        }


        private void ButtonResendEmailClick(object sender, RoutedEventArgs e)
        {
            // Disables the control and shows the resend spinner. The finally block re-enables the
            // control and hides the spinner.
            this.IsEnabled = false;
            progressResendEmail.Visibility = Visibility.Visible;
            progressResendEmail.IsActive = true;

            try
            {

            }
            finally
            {
                this.IsEnabled = true;
                progressResendEmail.IsActive = false;
                progressResendEmail.Visibility = Visibility.Collapsed;
            }
        }


        private async void ButtonLoginClick(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so it stops bubbling. LoginAsync catches its own errors, so
            // this async void handler does not let the login call's exceptions escape.
            e.Handled = true;
            await LoginAsync(textBoxUserName.Text, textBoxPassword.Password);
        }


        private void TextBoxUserNameTextChanged(object sender, TextChangedEventArgs e)
        {
            // The hint label acts as a placeholder and is hidden once any text is present.
            labelUserName.Visibility = textBoxUserName.Text.Length > 0 ? Visibility.Collapsed : Visibility.Visible;

            //hide Resend email button
            if (buttonResendEmail.Visibility == Visibility.Visible)
            {
                buttonResendEmail.Visibility = Visibility.Collapsed;
            }

            // Every edit refreshes the suggestions, so the popup follows the typed text.
            ShowListUserNames();
        }


        /// <summary>
        /// Setting Text raises TextChanged, which runs ShowListUserNames and can reopen the popup
        /// for the chosen name. The next line then closes it.
        /// </summary>
        private void ItemPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var stackPanel = (StackPanel)((ListBoxItem)sender).Content;
            textBoxUserName.Text = stackPanel.Tag.ToString();
            popupUserName.IsOpen = false;
        }


        private void TextBoxPasswordPasswordChanged(object sender, EventArgs e)
        {
            // Placeholder for the password box, hidden while a password is entered.
            labelPassword.Visibility = textBoxPassword.Password.Length > 0 ? Visibility.Collapsed : Visibility.Visible;
        }


        private void HyperlinkRegisterAccount_Click(object sender, RoutedEventArgs e)
        {
            // Only switches the host's panel, here and in the next two handlers. The host decides
            // what those panels show.
            authorizationWindow.ShowPanel(StiAuthorizationPanel.SignUp);
        }


        private void HyperlinkForgotPassword_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.ForgotPassword);
        }


        private void HyperlinkSettings_Click(object sender, RoutedEventArgs e)
        {
            authorizationWindow.ShowPanel(StiAuthorizationPanel.Settings);
        }


        private void TextBoxUserNameLostFocus(object sender, RoutedEventArgs e)
        {
            // Closes the suggestions when focus leaves the box.
            popupUserName.IsOpen = false;
        }


        /// <summary>
        /// Attached only while the popup is open. Down and Up wrap around: with 3 items, Down at
        /// index 2 goes to 0 and Up at 0 goes to 2. From no selection, Down starts at 0 and Up
        /// starts at the last item.
        /// </summary>
        private void TextBoxUserNamePreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down && listBoxUserNames.Items.Count > 0)
            {
                e.Handled = true;

                if (listBoxUserNames.SelectedIndex < 0)
                    listBoxUserNames.SelectedIndex = 0;
                else if (listBoxUserNames.SelectedIndex == listBoxUserNames.Items.Count - 1)
                    listBoxUserNames.SelectedIndex = 0;
                else
                    listBoxUserNames.SelectedIndex++;

                listBoxUserNames.ScrollIntoView(listBoxUserNames.SelectedItem);
            }

            if (e.Key == Key.Up && listBoxUserNames.Items.Count > 0)
            {
                e.Handled = true;

                if (listBoxUserNames.SelectedIndex < 0)
                    listBoxUserNames.SelectedIndex = listBoxUserNames.Items.Count - 1;
                else if (listBoxUserNames.SelectedIndex == 0)
                    listBoxUserNames.SelectedIndex = listBoxUserNames.Items.Count - 1;
                else
                    listBoxUserNames.SelectedIndex--;

                listBoxUserNames.ScrollIntoView(listBoxUserNames.SelectedItem);
            }

            // With the popup open, Return takes the selected name if there is one, closes the list
            // and marks the key handled. This keeps the default login button from firing. When the
            // popup is closed, Return is left to the default button.
            if (e.Key == Key.Return)
            {
                if (popupUserName.IsOpen)
                {
                    e.Handled = true;
                    if (listBoxUserNames.SelectedItem != null)
                    {
                        var stackPanel = ((ListBoxItem)(listBoxUserNames.SelectedItem)).Content as StackPanel;
                        textBoxUserName.Text = stackPanel.Tag.ToString();
                    }
                    popupUserName.IsOpen = false;
                }
            }

            // Escape is consumed only when it closes the popup. Otherwise it passes on to the
            // host.
            if (e.Key == Key.Escape)
            {
                if (popupUserName.IsOpen)
                {
                    e.Handled = true;
                    popupUserName.IsOpen = false;
                }
            }
        }


        /// <summary>
        /// Subscribes the key handler for as long as the popup is open and clears any earlier
        /// selection, so arrow navigation starts fresh.
        /// </summary>
        private void PopupUserNameOpened(object sender, EventArgs e)
        {
            textBoxUserName.PreviewKeyDown += new KeyEventHandler(TextBoxUserNamePreviewKeyDown);
            listBoxUserNames.SelectedIndex = -1;
        }


        private void PopupUserNameClosed(object sender, EventArgs e)
        {
            // Removing a new delegate instance works because delegates with the same target and
            // method compare equal.
            textBoxUserName.PreviewKeyDown -= new KeyEventHandler(TextBoxUserNamePreviewKeyDown);
        }


        /// <summary>
        /// A double-click shows the suggestions without needing a text change.
        /// </summary>
        private void TextBoxUserName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowListUserNames();
        }


        /// <summary>
        /// The cast to Window throws if the host is not a window. That exception, and any auth or
        /// login failure, is shown next to the Google button.
        /// </summary>
        private async void ButtonGoogle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var token = await StiAuthGoogleService.AuthProcessedAsync((Window)authorizationWindow);
                await LoginWithGoogle(token);
            }
            catch (Exception ex)
            {
                ErrorProviderHelper.ShowError(buttonGoogle, this, ex.Message);
            }
        }


        /// <summary>
        /// Fetches the user info for the token, takes its email and logs in with the Google auth
        /// type, passing the email, the token and the email again. A PasswordNotSet notice opens
        /// the EnterPassword panel with the token and email so that panel can continue. Other
        /// errors appear by the Google button.
        /// </summary>
        internal async Task LoginWithGoogle(string token)
        {
            string email = null;
            try
            {
                progress.IsActive = true;
                this.IsEnabled = false;

                Dictionary<string, string> info = await StiAuthGoogleService.GetUserInfoList(token);
                // A missing "email" key throws KeyNotFoundException from the indexer. The catch
                // below reports it as an error.
                email = info["email"];
                if (!string.IsNullOrEmpty(token) && info != null)
                {
                    var loginResult = await StiUserInfo.Connection.Accounts.Users.LoginAsync(StiServerAuthType.Google,
                        email, token, email);

                    ProcesLogin(loginResult);
                }
            }
            catch (Exception ex)
            {
                if (ex is StiServerException && ((StiServerException)ex).Notice?.Ident == Stimulsoft.Base.StiNoticeIdent.PasswordNotSet)
                {
                    // Hands over the token and email under the keys "token" and "email" for the
                    // EnterPassword panel.
                    var list = new Dictionary<string, string>
                    {
                        { "token", token },
                        { "email", email }
                    };

                    authorizationWindow.ShowPanel(StiAuthorizationPanel.EnterPassword, list);
                }
                else
                {
                    ErrorProviderHelper.ShowError(buttonGoogle, this, ex.Message);
                }
            }
            finally
            {
                // Runs on every path, so the control is re-enabled even when the password panel is
                // shown.
                progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        private async void ButtonFacebook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var token = await StiAuthFacebookService.AuthProcessedAsync((Window)authorizationWindow);
                await LoginWithGoogle(token);
            }
            catch (Exception ex)
            {
                // Errors from getting the token, including a failed cast of the host to Window,
                // are shown next to the Facebook button.
                ErrorProviderHelper.ShowError(buttonFacebook, this, ex.Message);
            }
        }
        #endregion
    }
}
