/*
 * Shows a dialog that creates a new user or edits an existing one. The constructor picks the mode
 * from whether a user was passed in. Localize then fills the texts and the role list, and Build
 * sets which password fields are shown and loads an existing user's data. Clicking OK runs
 * IsValidData and then RunAsync, which sends a Save command over StiUserInfo.Connection and can
 * retry it after a fresh login. Error tips from ErrorProviderHelper are cleared on typing and on
 * closing, and the password boxes restyle themselves when StiUXTheme changes.
 */
using System;
using System.Net.Mail;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Theme;

namespace Stimulsoft.Accounts.Wpf.Account
{
    public partial class StiAccountEditUserWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// True when the constructor got no user. It decides the title, which password box is
        /// required, and whether Save builds a new user object.
        /// </summary>
        private bool isNew = false;
        private Server.Objects.StiUser user;

        #endregion

        /// <summary>
        /// Passing null opens the window for a new user. In the designer only InitializeComponent
        /// runs.
        /// </summary>
        internal StiAccountEditUserWindow(Server.Objects.StiUser user = null)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.isNew = user == null;
            this.user = user;
    
            Localize();
            Build();
        }

        public void Localize()
        {
            this.Title = isNew
                ? StiLocalization.Get("Cloud", "WindowTitleUserNew")
                : StiLocalization.Get("Cloud", "WindowTitleUserEdit");

            labelFirstName.Text = Loc.GetCleaned("Cloud", "TextFirstName");
            labelLastName.Text = Loc.GetCleaned("Cloud", "TextLastName");
            labelUserName.Text = Loc.GetCleaned("Cloud", "TextUserName");
            labelCurrentPassword.Text = Loc.GetCleaned("Cloud", "LabelCurrentPassword");
            labelNewPassword.Text = Loc.GetCleaned("Cloud", "LabelNewPassword");
            labelRole.Text = Loc.GetCleaned("Cloud", "TextRole");

            // Items are rebuilt in the order Owner, Owner & Developer, Developer (the server's roles, which this
            // window named Manager, FullCommand and Commander). Index 2 makes Developer the default, and calling
            // this again resets any chosen role.
            comboBoxRole.Items.Clear();
            comboBoxRole.Items.Add(StiDeveloperRoleHelper.GetName(Server.Objects.StiDeveloperRole.Owner));
            comboBoxRole.Items.Add(StiDeveloperRoleHelper.GetName(Server.Objects.StiDeveloperRole.OwnerDeveloper));
            comboBoxRole.Items.Add(StiDeveloperRoleHelper.GetName(Server.Objects.StiDeveloperRole.Developer));
            comboBoxRole.SelectedIndex = 2;

            // WPF marks access keys with an underscore, so an ampersand in the localized text is
            // turned into one. For example, "&Ok" would show as "_Ok".
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public void Build()
        {
            if (user == null)
            {
                // A new user sees only one password box. It is the current-password box,
                // relabelled as a plain password, and RunAsync reads it as the new account's
                // password.
                labelNewPassword.Visibility = Visibility.Collapsed;
                textBoxNewPassword.Visibility = Visibility.Collapsed;

                labelCurrentPassword.Text = Loc.GetCleaned("Cloud", "labelPassword");
                return;
            }

            // The current password is asked for only when the signed-in account is the one being
            // edited. For any other user its label and box are hidden.
            if (!user.UserName.Equals(StiAccountSettings.CurrentAccount.User.UserName) && !isNew)
            {
                labelCurrentPassword.Visibility = Visibility.Collapsed;
                textBoxCurrentPassword.Visibility = Visibility.Collapsed;
            }

            // Selects the combo item whose text matches the user's role name, which replaces the
            // Developer default set in Localize. The user name stays read-only.
            comboBoxRole.SelectedItem = StiDeveloperRoleHelper.GetName(user.DeveloperRole);
            textBoxUserName.IsReadOnly = true;
            textBoxUserName.Text = user.UserName;
            textBoxUserFirstName.Text = user.FirstName;
            textBoxUserLastName.Text = user.LastName;
        }

        #region Validations

        /// <summary>
        /// Whitespace-only input counts as empty. On failure the box takes focus and an error tip
        /// appears to its right.
        /// </summary>
        private bool IsSpecifiedPassword(PasswordBox textBox)
        {
            if (string.IsNullOrWhiteSpace(textBox.Password))
            {
                textBox.Focus();
                ErrorProviderHelper.ShowError2(textBox, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"), PlacementMode.Right);
                return false;
            }
            return true;
        }

        private bool IsSpecified(StiTextBox textBox)
        {
            if (string.IsNullOrWhiteSpace(textBox.Text))
            {
                textBox.Focus();
                ErrorProviderHelper.ShowError2(textBox, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"), PlacementMode.Right);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other checks, this returns true on failure. A 5-character password is too
        /// short, while 6 characters pass.
        /// </summary>
        private bool AuthPasswordIsTooShort(PasswordBox textBox)
        {
            if (textBox.Password.Length < 6)
            {
                textBox.Focus();
                ErrorProviderHelper.ShowError2(textBox, StiLocalization.Get("Notices", "AuthPasswordIsTooShort"), PlacementMode.Right);
                return true;
            }
            return false;
        }

        private bool IsValidEmail(StiTextBox textBox)
        {
            try
            {
                var mailText = textBox.Text;
                var mail = new MailAddress(mailText);
                return mail.Address == mailText;
            }
            catch
            {
                textBox.Focus();
                ErrorProviderHelper.ShowError2(textBox, StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress"), PlacementMode.Right);
                return false;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, so only one error tip appears at a
        /// time. A password is required only for a new user, and it must be at least 6 characters
        /// long.
        /// </summary>
        private bool IsValidData()
        {
            if (!IsSpecified(textBoxUserName)) return false;
            if (!IsValidEmail(textBoxUserName)) return false;
            if (!IsSpecified(textBoxUserFirstName)) return false;
            if (!IsSpecified(textBoxUserLastName)) return false;

            if (isNew)
            {
                if (!IsSpecifiedPassword(textBoxCurrentPassword)) return false;
                if (AuthPasswordIsTooShort(textBoxCurrentPassword)) return false;
            }

            return true;
        }

        #endregion

        #region User Save

        /// <summary>
        /// Disables the whole window and shows the progress ring while the command runs. The
        /// finally block restores both on every exit, including retries. Returns false after a
        /// shown error or a declined login.
        /// </summary>
        private async Task<bool> RunAsync()
        {
            this.IsEnabled = false;
            progress.IsActive = true;

            try
            {
                string oldUserName = StiAccountSettings.CurrentAccount.User.UserName;

                if (isNew)
                {
                    // New user: builds a fresh StiUser from the fields, taking its password from
                    // the current-password box and turning newsletters on.
                    var command = new Server.Objects.StiUserCommands.Save();
                    var newUser = new Server.Objects.StiUser()
                    {
                        FirstName = textBoxUserFirstName.Text,
                        LastName = textBoxUserLastName.Text,
                        UserName = textBoxUserName.Text,
                        Password = textBoxCurrentPassword.Password,
                        DeveloperRole = StiDeveloperRoleHelper.GetDeveloperRoleByName(comboBoxRole.SelectedItem.ToString()),
                        Newsletters = true
                    };
                    command.User = newUser;

                    var result = await StiUserInfo.Connection.RunCommandAsync(command);
                }
                else
                {
                    // Existing user: the object passed to the constructor is changed in place, so
                    // the caller's reference reflects these values.
                    user.FirstName = textBoxUserFirstName.Text;
                    user.LastName = textBoxUserLastName.Text;
                    user.Password = textBoxNewPassword.Password;
                    user.DeveloperRole = StiDeveloperRoleHelper.GetDeveloperRoleByName(comboBoxRole.SelectedItem.ToString());
                    user.Newsletters = true;

                    // The current password is sent in the command, not in the user object. It is
                    // empty when Build hid its box.
                    var command = new Server.Objects.StiUserCommands.Save()
                    {
                        CurrentPassword = textBoxCurrentPassword.Password,
                        User = user
                    };

                    var result = await StiUserInfo.Connection.RunCommandAsync(command) as Server.Objects.StiUserCommands.Save;

                    if (result.ResultSuccess)
                    {
                        // When the signed-in account was edited, its stored copy gets the new
                        // names, is saved to file, and the user-info-changed notification is
                        // raised.
                        if (user.UserName.Equals(StiAccountSettings.CurrentAccount.User.UserName))
                        {
                            StiAccountSettings.CurrentAccount.User.FirstName = user.FirstName;
                            StiAccountSettings.CurrentAccount.User.LastName = user.LastName;
                            StiAccountSettings.CurrentAccount.User.SaveToFile();

                            StiUserInfo.InvokeUserInfoChanged();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // If the account checker treats the server notice as a session problem, a login is
                // requested against this window's handle. After a successful login the whole save
                // runs again; otherwise the method returns false.
                var error = e as StiServerException;
                if (error != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(error.Notice))
                {
                    nint intPtrOwner = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtrOwner))
                    {
                        return await this.RunAsync();
                    }
                    return false;
                }
                else
                {
                    // Any other error is shown as a tip on the main grid, and the dialog stays
                    // open.
                    ErrorProviderHelper.ShowError2(gridMain, e.Message, PlacementMode.Right);
                    return false;
                }
            }
            finally
            {
                progress.IsActive = false;
                this.IsEnabled = true;
            }

            // Reached only when no exception was thrown.
            return true;
        }

        #endregion

        #region Evenets

        /// <summary>
        /// The password boxes take their style from the current theme resources. This runs on every
        /// theme change and once on load.
        /// </summary>
        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            textBoxCurrentPassword.Style = StiWpfV3ThemeHelper.Resources.GetPasswordBoxStyle();
            textBoxNewPassword.Style = StiWpfV3ThemeHelper.Resources.GetPasswordBoxStyle();
        }

        /// <summary>
        /// Setting DialogResult to true reports success and closes the dialog. If validation or
        /// saving fails, the window stays open.
        /// </summary>
        private async void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (!IsValidData()) return;
            if (await RunAsync())
                DialogResult = true;
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            StiUXTheme.ThemeChanged += StiUXTheme_ThemeChanged;
            // Called once directly so the password boxes are styled for the current theme before
            // any change occurs.
            StiUXTheme_ThemeChanged(null, null);

            // Focus on the first-name box is deferred by a 10 ms one-shot timer that stops itself
            // on its first tick, so the focus call runs after loading finishes.
            var timer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(10),
            };
            timer.Tick += (sender, e) =>
            {
                    var t = (DispatcherTimer)sender;
                    t.Stop();

                    textBoxUserFirstName.Focus();
            };
            timer.Start();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Any keystroke in a text box clears the error tips left by the validation checks.
            ErrorProviderHelper.CloseAllMessages();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            ErrorProviderHelper.CloseAllMessages();
        }

        /// <summary>
        /// Unlike the handler above, this overload also detaches the theme handler that This_Loaded
        /// added.
        /// </summary>
        private void TextBox_KeyDown(object sender, EventArgs e)
        {
            StiUXTheme.ThemeChanged -= StiUXTheme_ThemeChanged;
            ErrorProviderHelper.CloseAllMessages();
        }

        #endregion
    }
}
