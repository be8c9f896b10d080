/*
 * Shows and edits the signed-in account's profile: first and last name, picture, user name, and
 * Google and GitHub sign-in links. When the control loads, or the current account reports a
 * user-info change, BuildAsync fetches the user from the server, fills the fields and sets which
 * links are visible. Picture edits are tracked in currentUserPicture and isChangePicture until
 * saved. ButtonSave_Click runs ProcessOKAsync, which checks the names, copies any changes to the
 * stored account and to the server, and raises the user-info notification. The Add and Remove
 * links call the server and then refresh only that provider's row.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Threading.Tasks;

using Stimulsoft.Accounts.Wpf.Profile;
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Authorization.Social;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;

using Stimulsoft.Client;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;

namespace Stimulsoft.Accounts.Wpf.Account
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiAccountProfileControl : System.Windows.Controls.UserControl
    {
        #region Fields	
        /// <summary>
        /// Native owner handle passed to the login checks and used as the owner of every dialog
        /// this control opens.
        /// </summary>
        private IntPtr intPtrOwner;
        /// <summary>
        /// Server copy of the user after the join in BuildAsync; stays null until a build succeeds,
        /// so ProcessOKAsync does nothing before then.
        /// </summary>
        private StiUser user;        
        /// <summary>
        /// Bytes of the picture currently shown; null means no picture.
        /// </summary>
        private byte[] currentUserPicture;
        /// <summary>
        /// Set by the picture control's change event; only then does ProcessOKAsync copy
        /// currentUserPicture into the user.
        /// </summary>
        private bool isChangePicture;
        private string errorFirstNameMessage;
        private string errorLastNameMessage;
        #endregion

        #region Methods
        public void Localize()
        {            
            this.labelProfile.Text = StiLocalization.Get("Cloud", "TextProfile");

            this.labelPassword.Text = StiLocalization.Get("Password", "StiSavePasswordForm");
            this.labelPicture.Text = StiLocalization.GetCleaned("Cloud", "LabelPicture");

            this.labelFirstName.Text = StiLocalization.GetCleaned("Cloud", "TextFirstName");
            this.labelLastName.Text = StiLocalization.GetCleaned("Cloud", "TextLastName");
            this.labelMail.Text = StiLocalization.GetCleaned("Report", "LabelUserName");

            // The provider name fills the placeholder in the shared "log in with" text, so both
            // rows use one localized string.
            this.labelUserLoginWithGoogle.Text = string.Format(StiLocalization.GetCleaned("Cloud", "ButtonLogInWith"), "Google");
            this.labelUserLoginWithGitHub.Text = string.Format(StiLocalization.GetCleaned("Cloud", "ButtonLogInWith"), "GitHub");

            this.hyperlinkEditPassword.Content = StiLocalization.Get("MainMenu", "menuEditEdit");
            this.hyperlinkGoogleAdd.Content = StiLocalization.Get("Buttons", "Add");
            this.hyperlinkGoogleRemove.Content = StiLocalization.Get("Buttons", "Remove");
            this.hyperlinkGitHubAdd.Content = StiLocalization.Get("Buttons", "Add");
            this.hyperlinkGitHubRemove.Content = StiLocalization.Get("Buttons", "Remove");

            this.buttonSave.Content = StiLocalization.Get("Buttons", "Save");
        }

        /// <summary>
        /// Decodes currentUserPicture into the picture control; null clears the image.
        /// </summary>
        private void LoadPicture()
        {
            if (currentUserPicture != null)
            {
                try
                {
                    // A decoding failure is swallowed and leaves the previous image in place
                    // instead of stopping the build.
                    var picture = StiImageHelper.ByteToBitmapImage(currentUserPicture);
                    this.pictureControl.ImageSource = picture;
                }
                catch { }
            }
            else
                this.pictureControl.ImageSource = null;
        }

        /// <summary>
        /// The control is disabled with the progress indicator on while the user is fetched; the
        /// finally block restores both on every path, including the retry path.
        /// </summary>
        private async Task BuildAsync()
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                this.user = await StiUserInfo.Connection.Accounts.Users.GetByKeyAsync(StiAccountSettings.CurrentAccount.User.UserKey, false);
                // The server user and the locally stored account user go through JoinUserAsync,
                // and its result replaces user for everything below.
                this.user = await StiAccountHelper.JoinUserAsync((StiAccountUser)StiAccountSettings.CurrentAccount.User, this.user);
                // Null names and user name become empty strings so the boxes never hold null.
                this.textBoxUserFirstName.Text = this.user.FirstName ?? string.Empty;
                this.textBoxUserLastName.Text = this.user.LastName ?? string.Empty;
                this.labelUserMail.Text = this.user.UserName ?? string.Empty;
                this.currentUserPicture = this.user.Picture;
                LoadPicture();
                CheckStateLoginWithGoogle();
                CheckStateLoginWithGitHub();
            }
            catch (Exception e)
            {
                var connectError = e as StiServerException;
                // A server error whose notice the checker treats as a session problem asks the
                // user to log in again; if that succeeds the whole build runs again, and if not,
                // no error text is shown.
                if (connectError != null && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(connectError.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(this.intPtrOwner))
                        await this.BuildAsync();
                }
                else
                {
                    // Any other failure, including a network or decoding error, is shown in the
                    // error panel with its message.
                    this.panelError.Visibility = Visibility.Visible;
                    this.error.Text = e.Message;
                }
            }
            finally
            {
                // The picture-change handler is attached only after the first load attempt, so
                // earlier picture changes are not recorded into currentUserPicture.
                this.pictureControl.ChangeImageSource += PictureControl_ChangeImageSource;
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Returns false and puts the validation message on the offending box when a name is blank.
        /// </summary>
        internal bool CheckUserData()
        {
            if (!IsValidUserData())
            {
				this.ShowErrorMessage();
                return false;
            }
            return true;
        }

		/// <summary>
		/// A null or empty GoogleId counts as unlinked: the address label and Remove are hidden and
		/// Add is shown. A null user gives the same result through the ?. operator.
		/// </summary>
		private void CheckStateLoginWithGoogle()
		{
            this.labelGoogleMail.Text = this.user?.GoogleId;
            this.labelGoogleMail.Visibility = string.IsNullOrEmpty(this.user?.GoogleId) ? Visibility.Collapsed : Visibility.Visible;
            this.hyperlinkGoogleAdd.Visibility = !string.IsNullOrEmpty(this.user?.GoogleId) ? Visibility.Collapsed : Visibility.Visible;
            this.hyperlinkGoogleRemove.Visibility = string.IsNullOrEmpty(this.user?.GoogleId) ? Visibility.Collapsed : Visibility.Visible;
        }

		/// <summary>
		/// Same rule as the Google row, keyed on GitHubId.
		/// </summary>
		private void CheckStateLoginWithGitHub()
		{
            this.labelGitHubMail.Text = this.user?.GitHubId;
			this.labelGitHubMail.Visibility = string.IsNullOrEmpty(this.user?.GitHubId) ? Visibility.Collapsed : Visibility.Visible;
			this.hyperlinkGitHubAdd.Visibility = !string.IsNullOrEmpty(this.user?.GitHubId) ? Visibility.Collapsed : Visibility.Visible;
			this.hyperlinkGitHubRemove.Visibility = string.IsNullOrEmpty(this.user?.GitHubId) ? Visibility.Collapsed : Visibility.Visible;
		}

		/// <summary>
		/// First name is checked before last name, so when both are blank only the first-name
		/// message is set. Both messages are cleared first so ShowErrorMessage never shows one left
		/// over from an earlier check.
		/// </summary>
		private bool IsValidUserData()
		{
			this.errorFirstNameMessage = null;
			this.errorLastNameMessage = null;
			// Whitespace-only text such as "   " counts as blank.
			if (string.IsNullOrWhiteSpace(this.textBoxUserFirstName.Text))
			{
				this.errorFirstNameMessage = StiLocalization.Get("Notices", "AuthFirstNameIsNotSpecified");
				return false;
			}
			if (string.IsNullOrWhiteSpace(this.textBoxUserLastName.Text))
			{
				this.errorLastNameMessage = StiLocalization.Get("Notices", "AuthLastNameIsNotSpecified");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shows at most one message, preferring the first name, and moves focus to that box.
		/// </summary>
		internal void ShowErrorMessage()
		{
			if (this.errorFirstNameMessage != null)
			{
				ErrorProviderHelper.ShowError2(this.textBoxUserFirstName, this.errorFirstNameMessage, PlacementMode.Right);
				this.textBoxUserFirstName.Focus();
			}
			else if (this.errorLastNameMessage != null)
			{
				ErrorProviderHelper.ShowError2(this.textBoxUserLastName, this.errorLastNameMessage, PlacementMode.Right);
				this.textBoxUserLastName.Focus();
			}
		}
        
        /// <summary>
        /// Validation runs before the null-user check, so blank names are reported even before the
        /// user has loaded. An early return still passes through finally, which turns the progress
        /// indicator off.
        /// </summary>
        internal async Task ProcessOKAsync()
        {
            this.progress.IsActive = true;
            try
            {
                if (!CheckUserData() || this.user == null)
                    return;

                // Names are compared with the box text as typed; a picture counts as changed once
                // the picture control has raised its event, even if the same image was chosen
                // again.
                var isAnyChange = false;
                if (this.user.FirstName != this.textBoxUserFirstName.Text)
                {
                    this.user.FirstName = this.textBoxUserFirstName.Text;
                    isAnyChange = true;
                }
                if (this.user.LastName != this.textBoxUserLastName.Text)
                {
                    this.user.LastName = this.textBoxUserLastName.Text;
                    isAnyChange = true;
                }
                if (isChangePicture)
                {
                    this.user.Picture = currentUserPicture;
                    isAnyChange = true;
                }
                // Without any change, neither the stored account nor the server is touched and no
                // notification is raised.
                if (isAnyChange)
                {
                    // The stored account is updated and written to file before the server save, so
                    // a failed server save still leaves the local copy changed.
                    StiAccountSettings.CurrentAccount.User.Picture = this.user.Picture;
                    StiAccountSettings.CurrentAccount.User.FirstName = this.user.FirstName;
                    StiAccountSettings.CurrentAccount.User.LastName = this.user.LastName;
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = this.user.DesignerSpecification;
                    StiAccountSettings.CurrentAccount.User.SaveToFile();

                    await this.user.SaveAsync();

					// Raised only after the server save returns without throwing.
					StiUserInfo.InvokeUserInfoChanged();
				}
            }
            catch (StiServerException e)
            {
				// Only StiServerException is caught here; its message is shown beside the control.
				// Other exceptions leave this method through the returned task.
				ErrorProviderHelper.ShowError2(this, e.Message, PlacementMode.Right);
				return;
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }
        #endregion        

        #region Events
        /// <summary>
        /// Rebuilds the profile when the current account reports a change, but only if the login
        /// check passes; focus moves to the first-name box either way.
        /// </summary>
        private async void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            if (StiAccountHelper.CheckIsLogin(this.intPtrOwner))
                await this.BuildAsync();
            this.textBoxUserFirstName.Focus();
        }

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the initial build run once even if the control is loaded
            // again.
            this.Loaded -= this.This_Loaded;

            if (StiAccountHelper.CheckIsLogin(this.intPtrOwner))
                await this.BuildAsync();
            this.textBoxUserFirstName.Focus();
        }

        private void PictureControl_ChangeImageSource(object sender, RoutedEventArgs e)
        {
            // Clearing the image stores null, which ProcessOKAsync then saves as no picture.
            this.currentUserPicture = this.pictureControl.ImageSource != null ? StiImageHelper.BitmapImageToByte(this.pictureControl.ImageSource) : null;
            this.isChangePicture = true;
        }

        private async void HyperlinkGoogleAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stays empty when the OAuth window is cancelled, and then the server is not
                // called.
                var code = string.Empty;

                var window = new StiSocialOAuthWindow(StiAuthSocial.Google);
                StiWindowHelper.SetOwner(window, this.intPtrOwner);
                if (window.ShowDialog() == true)
                    code = window.OAuthCode;

                if (!string.IsNullOrEmpty(code))
                {
                    // The stored GoogleId comes from the server's reply, not from the dialog, and
                    // only the Google row is refreshed.
                    var result = await StiUserInfo.Connection.Accounts.Users.AddLoginWithGoogleAsync(code, null, null, null, "Designer");

                    this.user.GoogleId = result.GoogleId;
                    this.CheckStateLoginWithGoogle();
                }
            }
            catch (Exception ex)
            {
                // Failures here are shown in the error text element, not in the error panel used
                // by BuildAsync.
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        private async void HyperlinkGoogleRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The control stays disabled while the server call runs, and the finally block
                // re-enables it whether or not the call succeeds.
                this.IsEnabled = false;
                this.progress.IsActive = true;

                await StiUserInfo.Connection.Accounts.Users.RemoveLoginWithGoogleAsync();

                // An empty string marks the provider as unlinked, which CheckStateLoginWithGoogle
                // treats the same as null.
                this.user.GoogleId = string.Empty;
                this.CheckStateLoginWithGoogle();
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        private async void HyperlinkGitHubAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The GitHub flow returns its authorization code as a string; null or empty means
                // no link is attempted.
                var dialog = await StiAuthGitHubService.AuthProcessedAsync(null);
                var code = dialog;

                if (!string.IsNullOrEmpty(code))
                {
                    var result = await StiUserInfo.Connection.Accounts.Users.AddLoginWithGitHubAsync(code, null, null, null, "Designer");

                    // As with Google, the stored id comes from the server's reply and only the
                    // GitHub row is refreshed.
                    this.user.GitHubId = result.GitHubId;
                    this.CheckStateLoginWithGitHub();
                }
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
        }

        private async void HyperlinkGitHubRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsEnabled = false;
                this.progress.IsActive = true;

                await StiUserInfo.Connection.Accounts.Users.RemoveLoginWithGitHubAsync();

                // Cleared to empty so the GitHub row switches back to showing Add.
                this.user.GitHubId = string.Empty;
                this.CheckStateLoginWithGitHub();
            }
            catch (Exception ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
            }
        }

        private void HyperlinkEditPassword_Click(object sender, RoutedEventArgs e)
        {
            var window = new StiChangePasswordWindow();
            StiWindowHelper.SetOwner(window, this.intPtrOwner);
            // The password window is modal and owned by intPtrOwner; its result is not read.
            window.ShowDialog();
        }

        private async void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // If the login check fails, nothing is saved and no error is shown here.
            if (StiAccountHelper.CheckIsLogin(this.intPtrOwner))
                await this.ProcessOKAsync();
        }
        #endregion        

        // Constructors
        public StiAccountProfileControl(IntPtr intPtrOwner)
        {
            // The theme is set up before InitializeComponent.
            StiWpfV3ThemeHelper.InitTheme(this);
            this.InitializeComponent();

            this.intPtrOwner = intPtrOwner;
            // The picture control gets the same owner handle, for whatever windows it opens
            // itself.
            this.pictureControl.IntPtrOwner = intPtrOwner;

            // Labels are localized in the constructor, before any data arrives, so the empty form
            // already shows translated text.
            this.Localize();
            this.Loaded += this.This_Loaded;

			// Subscribes to the account's change event for the life of the control; each event
			// reruns the build.
			StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
        }
    }
}
