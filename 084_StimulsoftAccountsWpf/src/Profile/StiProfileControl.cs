/*
 * Edits the signed-in user's profile. On first load it fetches the user from the server and merges
 * it with the local account record. It then fills the name fields and picture and starts tracking
 * picture edits. `ProcessOKAsync` validates both names, copies changed fields into the local
 * account, saves that to file, raises the user-info notification, and then saves the user on the
 * server. If the server reports an expired session, the user is asked to log in again: success
 * reloads the page, and refusal closes the owning window.
 */
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Server.Connect;
using Stimulsoft.Server.Objects;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace Stimulsoft.Accounts.Wpf.Profile
{
    #region StiProfileControl
    [DesignTimeVisible(false)]
    public partial class StiProfileControl : UserControl
    {
        /// <summary>
        /// The window that hosts this control. Its handle is used for the re-login prompt, and it
        /// is closed if login is refused.
        /// </summary>
        StiProfileWindow profileWindow;
        /// <summary>
        /// Stays null until a load succeeds. While it is null, `ProcessOKAsync` saves nothing.
        /// </summary>
        StiUser user;
        /// <summary>
        /// Picture bytes. They come from the server on load and are later replaced by the picture
        /// control's current image, or null after a delete.
        /// </summary>
        byte[] currentUserPicture;
        /// <summary>
        /// Set by the picture-change handler. It makes `ProcessOKAsync` send the picture even when
        /// the new value is null.
        /// </summary>
        bool isChangePicture;

        public StiProfileControl(StiProfileWindow profileWindow)
        {
            this.InitializeComponent();
            this.profileWindow = profileWindow;
            this.Localize();
            this.Loaded += This_Loaded;
        }

        public void Localize()
        {
            this.labelPicture.Text = Loc.GetCleaned("Cloud", "LabelPicture");
            this.labelFirstName.Text = Loc.GetCleaned("Cloud", "TextFirstName");
            this.labelLastName.Text = Loc.GetCleaned("Cloud", "TextLastName");
            this.labelMail.Text = Loc.GetCleaned("Report", "LabelUserName");
        }

        #region SetImageSource
        /// <summary>
        /// With no stored picture nothing happens. Bytes that cannot be decoded are ignored,
        /// leaving the control as it was.
        /// </summary>
        private void LoadPicture()
        {
            if (this.currentUserPicture != null)
            {
                try
                {
                    var imageSource = StiImageHelper.ByteToBitmapImage(this.currentUserPicture);
                    this.pictureControl.ImageSource = imageSource;
                }
                catch
                {
                    return;
                }
            }
        }
        #endregion

        private async Task BuildAsync()
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;

            try
            {
                // Fetches the server copy by the local account's user key, then combines it with
                // the locally stored user through `JoinUserAsync`.
                this.user = await StiUserInfo.Connection.Accounts.Users.GetByKeyAsync(StiAccountSettings.CurrentAccount.User.UserKey);
                this.user = await StiAccountHelper.JoinUserAsync(StiAccountSettings.CurrentAccount.User, this.user);

                this.textBoxUserFirstName.Text = this.user.FirstName ?? string.Empty;
                this.textBoxUserLastName.Text = this.user.LastName ?? string.Empty;
                this.labelUserMail.Text = this.user.UserName ?? string.Empty;
                this.currentUserPicture = this.user.Picture;
                this.LoadPicture();
            }
            catch (StiServerException ex)
            {
                // A session-related notice leads to a login prompt owned by the profile window.
                // After a successful login the whole load is retried.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(ex.Notice))
                {
                    var handle = new WindowInteropHelper(this.profileWindow).Handle;

                    if (StiAccountHelper.CheckIsLogin(handle))
                    {
                        await this.BuildAsync();
                    }
                    else
                    {
                        this.profileWindow.Close();
                    }
                }
                else
                {
                    // Any other server error is shown in the error text, and the fields keep
                    // whatever they held before.
                    this.error.Visibility = Visibility.Visible;
                    this.error.Text = ex.Message;
                }
            }
            finally
            {
                // Subscribing here, after `LoadPicture`, keeps the picture set during loading from
                // being counted as a user change.
                this.pictureControl.ChangeImageSource += PictureControlChangeImageSource;
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        internal bool CheckUserData()
        {
            if (!this.IsValidUserData())
            {
                this.ShowErrorMessage();
                return false;
            }
            return true;
        }

        string errorFirstNameMessage;
        string errorLastNameMessage;
        /// <summary>
        /// Checks stop at the first failure, so at most one message is set, and first name is
        /// checked before last name. Whitespace-only text counts as empty.
        /// </summary>
        private bool IsValidUserData()
        {
            this.errorFirstNameMessage = null;
            this.errorLastNameMessage = null;

            //FirstName and LastName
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
        /// Shows the stored message beside its text box and focuses that box. It relies on
        /// `IsValidUserData` having run first.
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
        /// Returns false on failed validation or a server error, so the caller can keep the dialog
        /// open. It returns true when nothing was loaded or the save finished.
        /// </summary>
        internal async Task<bool> ProcessOKAsync()
        {
            this.progress.IsActive = true;

            try
            {
                if (!this.CheckUserData())
                    return false;

                if (this.user == null)
                    return true;

                bool needUpdate = false;

                // Text is compared exactly with the loaded values. For example, a first name of
                // "Ann" edited to "Ann " counts as changed.
                if (this.user.FirstName != this.textBoxUserFirstName.Text)
                {
                    this.user.FirstName = this.textBoxUserFirstName.Text;
                    needUpdate = true;
                }
                if (this.user.LastName != this.textBoxUserLastName.Text)
                {
                    this.user.LastName = this.textBoxUserLastName.Text;
                    needUpdate = true;
                }
                if (this.isChangePicture)
                {
                    this.user.Picture = this.currentUserPicture;
                    needUpdate = true;
                }
                
                if (needUpdate)
                {
                    // The local account is updated, written to file and announced before the
                    // server save. If `SaveAsync` throws, those local changes remain and false is
                    // returned.
                    StiAccountSettings.CurrentAccount.User.Picture = this.user.Picture;
                    StiAccountSettings.CurrentAccount.User.FirstName = this.user.FirstName;
                    StiAccountSettings.CurrentAccount.User.LastName = this.user.LastName;
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = this.user.DesignerSpecification;
                    StiAccountSettings.CurrentAccount.User.SaveToFile();
                    StiUserInfo.InvokeUserInfoChanged();

                    await this.user.SaveAsync();
                }
            }
            catch (StiServerException ex)
            {
                ErrorProviderHelper.ShowError2(this, ex.Message, PlacementMode.Right);
                return false;
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
            }
            return true;
        }
        
        #region Handlers
        /// <summary>
        /// Unsubscribes first, so the profile is fetched only on the first `Loaded` even if the
        /// control is loaded again.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            await this.BuildAsync();
            this.textBoxUserFirstName.Focus();
        }
        
        private void PictureControlChangeImageSource(object sender, RoutedEventArgs e)
        {
            // Turns the shown image back into bytes, or null after a delete. This value is what
            // `ProcessOKAsync` sends.
            this.currentUserPicture = this.pictureControl.ImageSource != null ? StiImageHelper.BitmapImageToByte(this.pictureControl.ImageSource) : null;
            this.isChangePicture = true;
        }
        #endregion
    }
    #endregion
}
