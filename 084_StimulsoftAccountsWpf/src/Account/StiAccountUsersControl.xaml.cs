/*
 * Shows the current account's team members and pending invitations in two lists, and lets the user
 * add, edit and delete members and send, resend or delete invitations. BuildAsync fetches users
 * and invitations from the server connection, keeps the server objects in `users` and
 * `invitations`, and mirrors them as display rows in the two observable collections bound to the
 * lists. A selected row is mapped back to its server object by user name or invite key. While a
 * server call runs, the control is disabled and the progress indicator is active, and BuildAsync
 * treats that indicator as its busy flag. Server errors are shown in the error text, except
 * session notices, which trigger a login check and a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Server;
using Stimulsoft.Server.Connect;
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Accounts.Wpf.Images;
using Stimulsoft.Base.Meters;
using Stimulsoft.Accounts.Wpf.Authorization;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Server.Objects;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Stimulsoft.Accounts.Wpf.Account
{
    [DesignTimeVisible(false)]
    public partial class StiAccountUsersControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owner window handle, used to parent the edit and invite dialogs and passed to the login
        /// check when the session needs renewing.
        /// </summary>
        private IntPtr intPtrOwner;
        /// <summary>
        /// Display rows bound to usersList; rebuilt from `users` on every LoadUsers.
        /// </summary>
        private ObservableCollection<StiAccountUserMetadata> usersMetadata = new ObservableCollection<StiAccountUserMetadata>();
        /// <summary>
        /// Display rows bound to invitationsList; each row carries the invite Key so the selection
        /// can be matched back to `invitations`.
        /// </summary>
        private ObservableCollection<StiAccountUserMetadata> invitationsMetadata = new ObservableCollection<StiAccountUserMetadata>();
        /// <summary>
        /// Server user objects from the last LoadUsers; null until the first load finishes.
        /// </summary>
        List<StiUser> users;
        /// <summary>
        /// Server invite objects from the last LoadInvations; null if the fetch returned no usable
        /// response.
        /// </summary>
        List<StiUserInvite> invitations;
        #endregion

        #region Methods
        public StiAccountUsersControl(IntPtr intPtrOwner)
        {
            InitializeComponent();

            this.intPtrOwner = intPtrOwner;

            // Bound once here, so later Clear and Add calls on the collections update the lists
            // without reassigning ItemsSource.
            this.usersList.ItemsSource = this.usersMetadata;
            this.invitationsList.ItemsSource = this.invitationsMetadata;

            this.DoScaling();
            this.Localize();

            // While the control is loaded, any change to the current account's user info reloads both lists.
            this.Loaded += (s, e) =>
            {
                // Removing before adding keeps a single subscription when Loaded fires more than
                // once, such as after the control is re-parented.
                StiAccountSettings.CurrentAccount.UserInfoChanged -= CurrentAccount_UserInfoChanged;
                StiAccountSettings.CurrentAccount.UserInfoChanged += CurrentAccount_UserInfoChanged;
            };
            this.Unloaded += (s, e) => StiAccountSettings.CurrentAccount.UserInfoChanged -= CurrentAccount_UserInfoChanged;
        }

        public void Localize()
        {
            this.labelMyTeam.Text = StiLocalization.Get("Cloud", "MyTeam");
            this.labelNew.Text = StiLocalization.Get("Gui", "colorpickerdialog_newcolorlabel");
            this.labelInvite.Text = StiLocalization.Get("Cloud", "Invite");
            this.buttonEdit.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("MainMenu", "menuEditEdit"), PlacementMode.Bottom);
            this.buttonDelete.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("Buttons", "Delete"), PlacementMode.Bottom);

            this.columnUserName.Header = StiLocalization.Get("Cloud", "TextUserName");
            this.columnFirstName.Header = StiLocalization.Get("Cloud", "TextFirstName");
            this.columnRole.Header = StiLocalization.Get("Cloud", "TextRole");
            this.columnLastName.Header = StiLocalization.Get("Cloud", "TextLastName");
            // Any colon in the label text is stripped so the same string can serve as a column
            // header.
            this.columnCreated.Header = StiLocalization.Get("Cloud", "LabelCreated").Replace(":", "");
            this.columnEnabled.Header = StiLocalization.Get("PropertyMain", "Enabled");

            this.labelInvitations.Text = StiLocalization.Get("Cloud", "Invitations");
            this.labelInviteDelete.Text = StiLocalization.Get("Buttons", "Delete");
            this.columnInvitationsUserName.Header = StiLocalization.Get("Cloud", "TextUserName");
            this.columnInvitationsCreated.Header = StiLocalization.Get("Cloud", "LabelCreated").Replace(":", "");
            this.labelInviteResend.Text = StiLocalization.Get("Cloud", "ButtonResendInvitation");
        }

        private void DoScaling()
        {
            StiAccountImages.Account.UserAdd().InitInteractiveImage(this.imageNew);
            this.buttonEdit.Content = StiControlsWpfImages.Actions.Edit().ToInteractiveImage();
            this.buttonDelete.Content = StiControlsWpfImages.Actions.Remove().ToInteractiveImage();
            StiAccountImages.Account.Merge().InitInteractiveImage(this.imageInvite);
            StiAccountImages.Account.Merge().InitInteractiveImage(this.imageInviteResend);
            StiControlsWpfImages.Actions.Remove().InitInteractiveImage(this.imageInviteDelete);
        }

        /// <summary>
        /// Matches the selected row to a server user by UserName and returns null if none matches.
        /// A row must be selected; CheckState enables Edit and Delete only when one is.
        /// </summary>
        private StiUser GetSelectedUser()
        {
            var selectedUser = this.usersList.SelectedItem as StiAccountUserMetadata;
            var targetUser = this.users.Where(u => u.UserName == selectedUser.UserName).FirstOrDefault();
            return targetUser;
        }

        /// <summary>
        /// Matches the selected invitation row by Key and returns null if none matches. Needs a
        /// selected row, which CheckState enforces for the resend and delete buttons.
        /// </summary>
        private StiUserInvite GetSelectedInvvite()
        {
            var selectedInvite = this.invitationsList.SelectedItem as StiAccountUserMetadata;
            var targetInvite = this.invitations.Where(u => u.Key == selectedInvite.Key).FirstOrDefault();
            return targetInvite;
        }

        private async Task BuildAsync()
        {
            // The active progress indicator doubles as a busy flag, so a reload requested during
            // any server call in this control is skipped rather than run in parallel.
            if (this.progress.IsActive)
                return;

            var rebuild = false;
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                // Users load before invitations; if the user fetch throws, the invitation list is
                // not reloaded in this pass.
                await LoadUsers();
                await LoadInvations();
            }
            catch (StiServerException ex)
            {
                // A session notice is not shown as an error; instead the login check runs and, if
                // it reports success, the whole build is repeated.
                if (StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(ex.Notice))
                {
                    if (StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(intPtrOwner))
                        rebuild = true;
                }
                else
                {
                    this.error.Visibility = Visibility.Visible;
                    this.error.Text = ex.Message;
                }
            }
            finally
            {
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }

            // The retry runs after the finally block has cleared the progress indicator; otherwise
            // the busy check at the top would return at once.
            if (rebuild)
                await BuildAsync();
        }

        private async Task LoadInvations()
        {
            // Cleared before the fetch, so the list stays empty if the fetch fails or the response
            // is not a FetchAllInvite.
            this.invitationsMetadata.Clear();
            var response = await StiUserInfo.Connection.RunCommandAsync(new StiUserCommands.FetchAllInvite()) as StiUserCommands.FetchAllInvite;
            this.invitations = response?.ResultInvitations;
            if (this.invitations != null)
            {
                foreach (var invite in this.invitations)
                {
                    this.invitationsMetadata.Add(new StiAccountUserMetadata
                    {
                        Key = invite.Key,
                        UserName = invite.UserName,
                        Created = invite.Created.ToShortDateString()
                    });
                }
            }
            // Run here rather than in BuildAsync, so it also follows the reload in RunInvite; it
            // hides any earlier error and shows or hides the invitation section.
            this.CheckState();
        }

        private async Task LoadUsers()
        {
            this.usersMetadata.Clear();
            // The null filter and false flag are passed as they stand; the result replaces the
            // previous `users` list.
            this.users = await StiUserInfo.Connection.Accounts.Users.FetchAllAsync(null, false);
            foreach (var user in this.users)
            {
                this.usersMetadata.Add(new StiAccountUserMetadata
                {
                    UserName = user.UserName,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    Role = StiDeveloperRoleHelper.GetName(user.DeveloperRole),
                    Created = user.Created.ToShortDateString(),
                    Enabled = user.Enabled
                });
            }
        }

        private void CheckState()
        {
            // Called after a successful invitation load, so a stale error message is cleared here.
            this.error.Visibility = Visibility.Collapsed;
            // The whole invitation section, with its label and buttons, is collapsed when there
            // are no invitations.
            var hasInvations = this.invitationsMetadata.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.panelInviteButtons.Visibility = hasInvations;
            this.labelInvitations.Visibility = hasInvations;
            this.invitationsList.Visibility = hasInvations;

            var hasSelectedUser = this.usersList.SelectedItem != null;
            this.buttonDelete.IsEnabled = hasSelectedUser;
            this.buttonEdit.IsEnabled = hasSelectedUser;

            this.buttonInviteResend.IsEnabled = this.invitationsList.SelectedItem != null;
            this.buttonInviteDelete.IsEnabled = this.invitationsList.SelectedItem != null;
        }

        /// <summary>
        /// Deletes an invitation on the server and then removes the currently selected row, so the
        /// selection must still be the row for the invite passed in.
        /// </summary>
        private async Task RemoveInvite(StiUserInvite invite)
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                var cmd = new StiUserCommands.DeleteInvite { InviteKey = invite.Key };
                await StiUserInfo.Connection.RunCommandAsync(cmd);
                this.invitationsMetadata.Remove(this.invitationsList.SelectedItem as StiAccountUserMetadata);
            }
            catch (StiServerException ex)
            {
                // A NotFound notice whose first argument is "Invite" means the invitation is
                // already gone on the server, so the row is removed as if the delete had
                // succeeded.
                if (ex.Notice.Ident == StiNoticeIdent.NotFound && ex.Notice.Arguments.Count > 0 && ex.Notice.Arguments[0] == "Invite")
                {
                    this.invitationsMetadata.Remove(this.invitationsList.SelectedItem as StiAccountUserMetadata);
                }
                else
                {
                    this.error.Visibility = Visibility.Visible;
                    this.error.Text = ex.Message;
                }
            }
            finally
            {
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        /// <summary>
        /// Sends an invitation with the email as user name and then reloads the invitation list so
        /// the new entry appears.
        /// </summary>
        private async Task RunInvite(string email)
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                var inviteCommand = new StiUserCommands.Invite { UserName = email };
                await StiUserInfo.Connection.RunCommandAsync(inviteCommand);
                await LoadInvations();
            }
            catch (StiServerException ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Loads both lists when the control is shown; overlapping requests are skipped by
        /// BuildAsync's busy check.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await this.BuildAsync();
        }

        /// <summary>
        /// Raised by the current account while this control is loaded, per the subscription made in
        /// the constructor.
        /// </summary>
        private async void CurrentAccount_UserInfoChanged(object sender, EventArgs e)
        {
            await this.BuildAsync();
        }

        /// <summary>
        /// Spreads the width not used by the first column evenly across the other columns, treating
        /// the list as at least 900 wide. Example: ActualWidth 600 counts as 900; with 6 columns
        /// and a first column of 150, each of columns 1 to 4 gets (900 - 150) / 5 = 150.
        /// </summary>
        private void UsersList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var targetListView = sender as ListView;
            var gridView = targetListView.View as GridView;

            double listViewWidth = targetListView.ActualWidth;
            if (listViewWidth < 900)
                listViewWidth = 900;

            var colCount = gridView.Columns.Count;
            var col1Width = gridView.Columns[0].ActualWidth;
            var remainWidth = listViewWidth - col1Width;
            var widths = remainWidth / (colCount - 1);
            // The loop stops before the last column, which keeps its own width.
            for (int i = 1; i < colCount - 1; i++)
            {
                gridView.Columns[i].Width = widths;
            }
        }

        private void InvitationsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }

        private async void ButtonNew_Click(object sender, RoutedEventArgs e)
        {
            // Passing null opens the dialog for a new user; the lists are reloaded only if the
            // dialog returns true.
            var window = new StiAccountEditUserWindow(null);
            window.SetOwner(this.intPtrOwner);
            if (window.ShowDialog() == true)
                await this.BuildAsync();
        }

        private async void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            var targetUser = GetSelectedUser();
            // The selected user's server object is handed to the dialog; the lists are reloaded
            // only if the dialog returns true.
            var window = new StiAccountEditUserWindow(targetUser);
            window.SetOwner(this.intPtrOwner);
            if (window.ShowDialog() == true)
                await this.BuildAsync();
        }

        private async void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            this.progress.IsActive = true;
            var targetUser = GetSelectedUser();

            try
            {
                // Deleted by user name; the true flag is passed as it stands.
                await StiUserInfo.Connection.Accounts.Users.DeleteByNameAsync(targetUser.UserName, true);
                // Only the display row is removed; `users` is refreshed on the next BuildAsync.
                this.usersMetadata.Remove(this.usersList.SelectedItem as StiAccountUserMetadata);
            }
            catch (StiServerException ex)
            {
                this.error.Visibility = Visibility.Visible;
                this.error.Text = ex.Message;
            }
            finally
            {
                this.progress.IsActive = false;
                this.IsEnabled = true;
            }
        }

        private async void ButtonInvite_Click(object sender, RoutedEventArgs e)
        {
            // The invite dialog sends the invitation itself; this handler only reloads the lists
            // when the dialog returns true.
            var window = new StiAccountInviteUserWindow();
            window.SetOwner(this.intPtrOwner);
            if (window.ShowDialog() == true)
                await this.BuildAsync();
        }

        private async void ButtonInviteDelete_Click(object sender, RoutedEventArgs e)
        {
            var target = GetSelectedInvvite();
            await this.RemoveInvite(target);
        }

        private async void ButtonInviteResend_Click(object sender, RoutedEventArgs e)
        {
            // Resending deletes the old invitation and invites the same user name again.
            // RemoveInvite reports server errors in the error text instead of throwing, so the new
            // invitation is sent even if the delete failed.
            var currentInvite = GetSelectedInvvite();
            await this.RemoveInvite(currentInvite);
            await this.RunInvite(currentInvite.UserName);
        }

        private void UsersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps Edit and Delete enabled only while a user row is selected.
            this.CheckState();
        }
        #endregion
    }
}
