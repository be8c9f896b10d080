/*
 * Wraps user-account operations as commands sent over one shared StiServerConnection. The command
 * methods build an Objects.StiUserCommands command, run it through connection.RunCommand, and read
 * result fields off the command that comes back. Most synchronous methods have an Async twin that
 * runs them through Task.Run. Login paths store the returned session key on the connection. For
 * non-anonymous logins they then call RetrieveCurrentInfo, which fills the connection's current
 * user, role and workspace; Logout clears the same four values. Objects read from the server are
 * passed to connection.Keep and flagged IsStored, while New builds unstored users bound to the
 * current workspace.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Gives access to user commands on one StiServerConnection. Apart from that connection and the
    /// Current property, it reads and writes session and current-account state on the connection
    /// itself.
    /// </summary>
    public class StiUserConnection
    {
        #region Internal.Methods

        /// <summary>
        /// Fetches the current user, role and workspace in one round trip by wrapping three Current
        /// commands in a single StiCommandListCommands.Run. It is called after a session key is
        /// set: from the private Login(command) for non-anonymous logins, and from
        /// Login(sessionKey) when retrieveCurrentInfo is true. Each non-null result is kept on the
        /// connection and flagged IsStored.
        /// </summary>
        internal void RetrieveCurrentInfo()
        {
            // Order matters because results are read back by position: index 0 must stay the user
            // command, 1 the role command and 2 the workspace command. Adding or reordering
            // entries means changing the Count check and the indexes below.
            var commands = new List<Objects.StiCommand>()
            {
                new Objects.StiUserCommands.Current { Version = "2025.2.3.0" },
                new Objects.StiRoleCommands.Current { Version = "2025.2.3.0" },
                new Objects.StiWorkspaceCommands.Current { Version = "2025.2.3.0" }
            };

            var listCommand = new Objects.StiCommandListCommands.Run
            {
                Commands = commands
            };

            // If RunCommand returns anything other than a Run command, the as-cast gives null and
            // reading ResultCommands below throws a NullReferenceException.
            listCommand = this.connection.RunCommand(listCommand) as Objects.StiCommandListCommands.Run;

            // The batch is accepted only when exactly three results came back; a null list makes
            // Count null, and null == 3 is false. Example: a list of two results also becomes
            // null, and the method returns with the connection's current user, role and workspace
            // left as they were.
            commands = listCommand.ResultCommands?.Count == 3 ? listCommand.ResultCommands : null;
            if (commands == null)
                return;

            // A result of another type becomes null through the as-cast and ?., so Users.Current
            // is set to null instead of throwing, and the Keep step is skipped.
            var currentUserCommand = commands[0] as Objects.StiUserCommands.Current;
            this.connection.Accounts.Users.Current = currentUserCommand?.ResultUser;
            if (this.connection.Accounts.Users.Current != null)
            {
                this.connection.Keep(this.connection.Accounts.Users.Current);
                this.connection.Accounts.Users.Current.IsStored = true;
            }

            // Same pattern as the user: the role result at index 1 replaces Roles.Current, and
            // only a non-null role is kept and flagged as stored.
            var currentRoleCommand = commands[1] as Objects.StiRoleCommands.Current;
            this.connection.Accounts.Roles.Current = currentRoleCommand?.ResultRole;
            if (this.connection.Accounts.Roles.Current != null)
            {
                this.connection.Keep(this.connection.Accounts.Roles.Current);
                this.connection.Accounts.Roles.Current.IsStored = true;
            }

            // The workspace result at index 2 is handled like the user and role. New reads
            // Workspaces.Current.Key, so a null stored here makes New throw.
            var currentWorkspaceCommand = commands[2] as Objects.StiWorkspaceCommands.Current;
            this.connection.Accounts.Workspaces.Current = currentWorkspaceCommand?.ResultWorkspace;
            if (this.connection.Accounts.Workspaces.Current != null)
            {
                this.connection.Keep(this.connection.Accounts.Workspaces.Current);
                this.connection.Accounts.Workspaces.Current.IsStored = true;
            }
        }
        #endregion

        #region Methods.Commands
        /// <summary>
        /// Async methods in this class run their synchronous counterpart on a thread-pool thread
        /// through Task.Run; SignUpAsync with two arguments first forwards to the four-argument
        /// SignUpAsync. An exception thrown by the synchronous call surfaces when the returned task
        /// is awaited.
        /// </summary>
        public async System.Threading.Tasks.Task ActivateAsync(string userName)
        {
            await System.Threading.Tasks.Task.Run(() => { this.Activate(userName); });
        }

        /// <summary>
        /// Sends Activate for the given user name; nothing is read from the returned command.
        /// </summary>
        public void Activate(string userName)
        {
            var command = new Objects.StiUserCommands.Activate
            {
                UserName = userName,
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task ActivationCompleteAsync(string activationKey)
        {
            await System.Threading.Tasks.Task.Run(() => { this.ActivationComplete(activationKey); });
        }

        /// <summary>
        /// Completes activation with the given key. The value of Base.StiCID.GetDefault() is sent
        /// as MachineName, the same value the Login overloads and SignUp send.
        /// </summary>
        public void ActivationComplete(string activationKey)
        {
            var command = new Objects.StiUserCommands.ActivationComplete
            {
                ActivationKey = activationKey,
                MachineName = Base.StiCID.GetDefault()
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task<StiAddLoginWithFacebookResult> AddLoginWithFacebookAsync(string authCode, string token, string userName, string password, string source = null)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.AddLoginWithFacebook(authCode, token, userName, password, source); });
            return commandResult;
        }

        /// <summary>
        /// The auth code, token, user name and password are passed through unchanged. Only
        /// ResultFacebookId is copied into the result object; other fields on the returned command
        /// are not read.
        /// </summary>
        public StiAddLoginWithFacebookResult AddLoginWithFacebook(string authCode, string token, string userName, string password, string source = null)
        {
            var command = new Objects.StiUserCommands.AddLoginWithFacebook
            {
                Source = source,
                FacebookAuthCode = authCode,
                FacebookToken = token,
                UserName = userName,
                Password = password
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.AddLoginWithFacebook;

            var result = new StiAddLoginWithFacebookResult
            {
                FacebookId = command.ResultFacebookId,
            };

            return result;
        }

        public async System.Threading.Tasks.Task<StiAddLoginWithGitHubResult> AddLoginWithGitHubAsync(string authCode, string token, string userName, string password, string source = null)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.AddLoginWithGitHub(authCode, token, userName, password, source); });
            return commandResult;
        }

        /// <summary>
        /// Mirrors AddLoginWithFacebook with the GitHub command and result types; only
        /// ResultGitHubId is returned.
        /// </summary>
        public StiAddLoginWithGitHubResult AddLoginWithGitHub(string authCode, string token, string userName, string password, string source = null)
        {
            var command = new Objects.StiUserCommands.AddLoginWithGitHub
            {
                Source = source,
                GitHubAuthCode = authCode,
                GitHubToken = token,
                UserName = userName,
                Password = password
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.AddLoginWithGitHub;

            var result = new StiAddLoginWithGitHubResult
            {
                GitHubId = command.ResultGitHubId,
            };

            return result;
        }

        public async System.Threading.Tasks.Task<StiAddLoginWithGoogleResult> AddLoginWithGoogleAsync(string authCode, string token, string userName, string password, string source = null)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.AddLoginWithGoogle(authCode, token, userName, password, source); });
            return commandResult;
        }

        /// <summary>
        /// Uses the AddLoginWithGoogleV2 command type. The cast below must name the same type,
        /// otherwise it yields null and reading ResultGoogleId throws.
        /// </summary>
        public StiAddLoginWithGoogleResult AddLoginWithGoogle(string authCode, string token, string userName, string password, string source = null)
        {
            var command = new Objects.StiUserCommands.AddLoginWithGoogleV2
            {
                Source = source,
                GoogleAuthCode = authCode,
                GoogleToken = token,
                UserName = userName,
                Password = password
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.AddLoginWithGoogleV2;

            var result = new StiAddLoginWithGoogleResult
            {
                GoogleId = command.ResultGoogleId,
            };

            return result;
        }

        public async System.Threading.Tasks.Task<bool> AnyAsync()
        {
            var result = await System.Threading.Tasks.Task.Run(() => { return this.Any(); });
            return result;
        }

        /// <summary>
        /// Returns the ResultValue flag from the Any command; the request carries no parameters.
        /// </summary>
        public bool Any()
        {
            var command = new Objects.StiUserCommands.Any();

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.Any;

            return command.ResultValue;
        }

        public async System.Threading.Tasks.Task ChangePasswordAsync(string userName, string currentPassword, string newPassword)
        {
            await System.Threading.Tasks.Task.Run(() => { this.ChangePassword(userName, currentPassword, newPassword); });
        }

        /// <summary>
        /// Both the current and the new password are sent as given; nothing here compares or checks
        /// them before the command runs.
        /// </summary>
        public void ChangePassword(string userName, string currentPassword, string newPassword)
        {
            var command = new Objects.StiUserCommands.ChangePassword
            {
                UserName = userName,
                CurrentPassword = currentPassword,
                NewPassword = newPassword,
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task DeleteByNameAsync(string userName, bool allowMoveToRecycleBin = true)
        {
            await System.Threading.Tasks.Task.Run(() => { this.DeleteByName(userName, allowMoveToRecycleBin); });
        }

        /// <summary>
        /// DeleteByName and DeleteByKey build the same Delete command, filling either UserName or
        /// UserKey. allowMoveToRecycleBin defaults to true and is passed to the command unchanged.
        /// </summary>
        public void DeleteByName(string userName, bool allowMoveToRecycleBin = true)
        {
            var command = new Objects.StiUserCommands.Delete
            {
                UserName = userName,
                AllowMoveToRecycleBin = allowMoveToRecycleBin,
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task DeleteByKeyAsync(string userKey, bool allowMoveToRecycleBin = true)
        {
            await System.Threading.Tasks.Task.Run(() => { this.DeleteByKey(userKey, allowMoveToRecycleBin); });
        }

        /// <summary>
        /// Key-based counterpart of DeleteByName; UserName stays unset on this command.
        /// </summary>
        public void DeleteByKey(string userKey, bool allowMoveToRecycleBin = true)
        {
            var command = new Objects.StiUserCommands.Delete
            {
                UserKey = userKey,
                AllowMoveToRecycleBin = allowMoveToRecycleBin,
            };

            this.connection.RunCommand(command);
        }

        /// <summary>
        /// The async form calls FetchAll with only workspaceKey and allowDeleted. allowAllAtServer
        /// therefore stays false, and this path always sends the workspace-scoped FetchAll command.
        /// </summary>
        public async System.Threading.Tasks.Task<List<Objects.StiUser>> FetchAllAsync(string workspaceKey = null, bool allowDeleted = false)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.FetchAll(workspaceKey, allowDeleted); });
            return commandResult;
        }

        /// <summary>
        /// FetchAllAtServer is chosen only when Base.StiKeyHelper.IsEmptyKey reports workspaceKey
        /// as empty and allowAllAtServer is true. Example: (null, false, true) sends
        /// FetchAllAtServer, while (someKey, false, true) and (null, false, false) both send
        /// FetchAll with that workspace key. A null result list is returned as null, not as an
        /// empty list.
        /// </summary>
        public List<Objects.StiUser> FetchAll(string workspaceKey = null, bool allowDeleted = false, bool allowAllAtServer = false)
        {
            List<Objects.StiUser> result;
            if (Base.StiKeyHelper.IsEmptyKey(workspaceKey) && allowAllAtServer)
            {
                var command = new Objects.StiUserCommands.FetchAllAtServer
                {
                    AllowDeleted = allowDeleted
                };

                command = this.connection.RunCommand(command) as Objects.StiUserCommands.FetchAllAtServer;
                result = command.ResultUsers;
            }
            else
            {
                var command = new Objects.StiUserCommands.FetchAll
                {
                    WorkspaceKey = workspaceKey,
                    AllowDeleted = allowDeleted
                };

                command = this.connection.RunCommand(command) as Objects.StiUserCommands.FetchAll;
                result = command.ResultUsers;
            }

            // Each returned user is first kept on the connection and then flagged IsStored, which
            // is how GetByKey, GetByName and RetrieveCurrentInfo also treat server objects.
            if (result != null)
            {
                result.ForEach(user => this.connection.Keep(user));
                result.ForEach(user => user.IsStored = true);
            }

            return result;
        }

        public async System.Threading.Tasks.Task<Objects.StiUser> GetByKeyAsync(string userKey, bool allowDeleted = false)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.GetByKey(userKey, allowDeleted); });
            return commandResult;
        }

        /// <summary>
        /// GetByKey and GetByName send the same Get command and differ only in whether UserKey or
        /// UserName is set. A null ResultUser is returned as null without calling Keep.
        /// </summary>
        public Objects.StiUser GetByKey(string userKey, bool allowDeleted = false)
        {
            var command = new Objects.StiUserCommands.Get
            {
                UserKey = userKey,
                AllowDeleted = allowDeleted
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.Get;
            if (command.ResultUser != null)
            {
                this.connection.Keep(command.ResultUser);
                command.ResultUser.IsStored = true;
            }
            return command.ResultUser;
        }

        public async System.Threading.Tasks.Task<Objects.StiUser> GetByNameAsync(string userName, bool allowDeleted = false)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.GetByName(userName, allowDeleted); });
            return commandResult;
        }

        public Objects.StiUser GetByName(string userName, bool allowDeleted = false)
        {
            var command = new Objects.StiUserCommands.Get
            {
                UserName = userName,
                AllowDeleted = allowDeleted
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.Get;
            if (command.ResultUser != null)
            {
                this.connection.Keep(command.ResultUser);
                command.ResultUser.IsStored = true;
            }
            return command.ResultUser;
        }

        public async System.Threading.Tasks.Task<string> GetInfoAsync(string userKey)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.GetInfo(userKey); });
            return commandResult;
        }

        /// <summary>
        /// Returns ResultInfo as the server sent it. The key goes into the command's Key field, not
        /// into a UserKey field as on the other user commands.
        /// </summary>
        public string GetInfo(string userKey)
        {
            var command = new Objects.StiUserCommands.GetInfo
            {
                Key = userKey
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.GetInfo;

            return command.ResultInfo;
        }

        public async System.Threading.Tasks.Task<string> GetSubscriptionAsync(string userKey)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.GetSubscription(userKey); });
            return commandResult;
        }

        /// <summary>
        /// Returns the command's ResultSubscriptionKey string for the given user key.
        /// </summary>
        public string GetSubscription(string userKey)
        {
            var command = new Objects.StiUserCommands.GetSubscription()
            {
                UserKey = userKey
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.GetSubscription;

            return command.ResultSubscriptionKey;
        }

        public async System.Threading.Tasks.Task IdleAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.Idle(); });
        }

        /// <summary>
        /// Idle, Sleep and WakeUp each send a parameterless command and read nothing back.
        /// </summary>
        public void Idle()
        {
            var command = new Objects.StiUserCommands.Idle();
            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task<StiLoginResult> LoginAsync(
            string userName, string password, 
            Objects.StiDevice device = null, string localization = null, bool loginAndActivateLicense = false)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.Login(userName, password, device, localization, loginAndActivateLicense); });
            return commandResult;
        }

        /// <summary>
        /// Password login fills a Login command with the device, localization, license flag,
        /// version string and StiCID MachineName. It then hands the command to the private
        /// Login(command) for sending and session handling. AuthType is not set here, so whatever
        /// default the command carries is sent.
        /// </summary>
        public StiLoginResult Login(
            string userName, string password, 
            Objects.StiDevice device = null, string localization = null, bool loginAndActivateLicense = false)
        {
            var command = new Objects.StiUserCommands.Login
            {
                LoginAndActivateLicense = loginAndActivateLicense,
                UserName = userName,
                Password = password,
                Device = device,
                Localization = localization,
                Version = "2025.2.3.0",
                MachineName = Base.StiCID.GetDefault()
            };

            return this.Login(command);
        }

        public async System.Threading.Tasks.Task LoginAsync(string sessionKey, bool retrieveCurrentInfo = true)
        {
            await System.Threading.Tasks.Task.Run(() => { this.Login(sessionKey, retrieveCurrentInfo); });
        }

        /// <summary>
        /// Resumes an existing session without a login command: the key is stored on the connection
        /// as given. With retrieveCurrentInfo true, the current user, role and workspace are then
        /// fetched. With false, no command is sent and the previous current values stay in place.
        /// </summary>
        public void Login(string sessionKey, bool retrieveCurrentInfo = true)
        {
            this.connection.SessionKey = sessionKey;
            if (retrieveCurrentInfo)
                this.RetrieveCurrentInfo();
        }

        public async System.Threading.Tasks.Task<StiLoginResult> LoginAnonymouslyAsync(string oAuthId = null)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.LoginAnonymously(oAuthId); });
            return commandResult;
        }

        /// <summary>
        /// Passing StiServerAuthType.Anonymously makes the private Login skip RetrieveCurrentInfo,
        /// so the current user, role and workspace are not refreshed.
        /// </summary>
        public StiLoginResult LoginAnonymously(string oAuthId = null)
        {
            return this.Login(Objects.StiServerAuthType.Anonymously, oAuthId);
        }

        public async System.Threading.Tasks.Task<StiLoginResult> LoginAsync(
            Objects.StiServerAuthType authType, string oAuthId, string token, string userName, 
            Objects.StiDevice device = null, string localization = null, string source = null)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.Login(authType, oAuthId, token, userName, device, localization, source); });
            return commandResult;
        }

        /// <summary>
        /// Login for a chosen auth type sends authType, oAuthId, token and an optional user name
        /// instead of a password. It also sets Source, which the password overload leaves unset.
        /// </summary>
        public StiLoginResult Login(
            Objects.StiServerAuthType authType, string oAuthId = null, string token = null, string userName = null, 
            Objects.StiDevice device = null, string localization = null, string source = null)
        {
            var command = new Objects.StiUserCommands.Login
            {
                AuthType = authType,
                OAuthId = oAuthId,
                Token = token,
                UserName = userName,
                Device = device,
                Localization = localization,
                Version = "2025.2.3.0",
                MachineName = Base.StiCID.GetDefault(),
                Source = source
            };

            return this.Login(command);
        }

        /// <summary>
        /// Shared tail of every login overload that sends a command: it runs the command, stores
        /// ResultSessionKey on the connection, and calls RetrieveCurrentInfo unless AuthType is
        /// Anonymously. The key is stored first, so RetrieveCurrentInfo's batch runs on a
        /// connection that already holds it.
        /// </summary>
        private StiLoginResult Login(Objects.StiUserCommands.Login command)
        {
            command = this.connection.RunCommand(command) as Objects.StiUserCommands.Login;

            this.connection.SessionKey = command.ResultSessionKey;
            if (command.AuthType != Objects.StiServerAuthType.Anonymously)
                this.RetrieveCurrentInfo();

            // The result copies role, session key, user key, settings, workspace key and license
            // key straight from the command's result fields, without looking anything up among the
            // kept objects.
            var result = new StiLoginResult()
            {
                Role = command.ResultRole,
                SessionKey = command.ResultSessionKey,
                UserKey = command.ResultUserKey,
                UserSettings = command.ResultSettings,
                WorkspaceKey = command.ResultWorkspaceKey,
                LicenseKey = command.ResultLicenseKey
            };

            return result;
        }

        public async System.Threading.Tasks.Task LogoutAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.Logout(); });
        }

        /// <summary>
        /// Local sign-out always happens. Any exception from the server Logout command is
        /// swallowed, and the finally block clears the session key, the current user, the current
        /// role and the current workspace.
        /// </summary>
        public void Logout()
        {
            try
            {
                this.connection.RunCommand(new Objects.StiUserCommands.Logout());
            }
            catch { }
            finally
            {
                this.connection.SessionKey = null;
                this.connection.Accounts.Users.Current = null;
                this.connection.Accounts.Roles.Current = null;
                this.connection.Accounts.Workspaces.Current = null;
            }
        }

        /// <summary>
        /// Builds a user locally and sends no command. The user gets the key of Workspaces.Current,
        /// which must be non-null or this line throws. It is kept on the connection but not flagged
        /// IsStored, unlike users read from the server. A null role falls back to the connection's
        /// UserRole.
        /// </summary>
        public Objects.StiUser New(string userName, string password, Objects.StiRole role = null)
        {
            var user = new Objects.StiUser
            {
                UserName = userName,
                Password = password,
                WorkspaceKey = this.connection.Accounts.Workspaces.Current.Key
            };

            this.connection.Keep(user);

            if (role == null)
                this.connection.Accounts.Roles.UserRole.AssignTo(user);
            else
                role.AssignTo(user);

            return user;
        }

        /// <summary>
        /// NewSupervisor, NewAdministrator, NewManager and NewUser only choose which Accounts.Roles
        /// role is passed to New; NewUser ends in the same AssignTo call as New with a null role.
        /// </summary>
        public Objects.StiUser NewSupervisor(string userName, string password)
        {
            return this.New(userName, password, this.connection.Accounts.Roles.SupervisorRole);
        }

        public Objects.StiUser NewAdministrator(string userName, string password)
        {
            return this.New(userName, password, this.connection.Accounts.Roles.AdministratorRole);
        }

        public Objects.StiUser NewManager(string userName, string password)
        {
            return this.New(userName, password, this.connection.Accounts.Roles.ManagerRole);
        }

        public Objects.StiUser NewUser(string userName, string password)
        {
            return this.New(userName, password, this.connection.Accounts.Roles.UserRole);
        }

        public async System.Threading.Tasks.Task RemoveLoginWithFacebookAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.RemoveLoginWithFacebook(); });
        }

        /// <summary>
        /// The RemoveLoginWith methods send parameterless commands that name no user, and read
        /// nothing back.
        /// </summary>
        public void RemoveLoginWithFacebook()
        {
            var command = new Objects.StiUserCommands.RemoveLoginWithFacebook();
            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task RemoveLoginWithGitHubAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.RemoveLoginWithGitHub(); });
        }

        public void RemoveLoginWithGitHub()
        {
            var command = new Objects.StiUserCommands.RemoveLoginWithGitHub();
            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task RemoveLoginWithGoogleAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.RemoveLoginWithGoogle(); });
        }

        public void RemoveLoginWithGoogle()
        {
            var command = new Objects.StiUserCommands.RemoveLoginWithGoogle();
            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task ResetPasswordAsync(string userName)
        {
            await System.Threading.Tasks.Task.Run(() => { this.ResetPassword(userName); });
        }

        /// <summary>
        /// Sends only the user name; ResetPasswordComplete takes a reset key and the new password.
        /// </summary>
        public void ResetPassword(string userName)
        {
            var command = new Objects.StiUserCommands.ResetPassword
            {
                UserName = userName
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task<string> ResetPasswordCompleteAsync(string resetKey, string newPassword)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.ResetPasswordComplete(resetKey, newPassword); });
            return commandResult;
        }

        /// <summary>
        /// Returns ResultUserName from the completed command, so the caller learns the account name
        /// from the reset key alone.
        /// </summary>
        public string ResetPasswordComplete(string resetKey, string newPassword)
        {
            var command = new Objects.StiUserCommands.ResetPasswordComplete
            {
                ResetKey = resetKey,
                NewPassword = newPassword,
            };

            command = this.connection.RunCommand(command) as Objects.StiUserCommands.ResetPasswordComplete;

            return command.ResultUserName;
        }

        public async System.Threading.Tasks.Task RestoreByKeyAsync(string userKey)
        {
            await System.Threading.Tasks.Task.Run(() => { this.RestoreByKey(userKey); });
        }

        public void RestoreByKey(string userKey)
        {
            var command = new Objects.StiUserCommands.Restore
            {
                UserKey = userKey
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task<StiSignUpResult> SignUpAsync(string userName, string password)
        {
            var result = await this.SignUpAsync(userName, password, null, null);
            return result;
        }

        /// <summary>
        /// The shorter SignUp overloads fill the missing names, localization and source with null
        /// and forward to the six-argument SignUp.
        /// </summary>
        public StiSignUpResult SignUp(string userName, string password)
        {
            return this.SignUp(userName, password, null, null);
        }

        public async System.Threading.Tasks.Task<StiSignUpResult> SignUpAsync(string userName, string password, string firstName, string lastName)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.SignUp(userName, password, firstName, lastName); });
            return commandResult;
        }

        public async System.Threading.Tasks.Task<StiSignUpResult> SignUpAsync(string userName, string password, string firstName, string lastName, string localization, string source)
        {
            var commandResult = await System.Threading.Tasks.Task.Run(() => { return this.SignUp(userName, password, firstName, lastName, localization, source); });
            return commandResult;
        }

        public StiSignUpResult SignUp(string userName, string password, string firstName, string lastName)
        {
            return this.SignUp(userName, password, firstName, lastName, null, null);
        }

        /// <summary>
        /// Sends the same version string and StiCID MachineName as Login. The result exposes only
        /// the activation-by-email and login-possible flags, and no session key is stored on the
        /// connection.
        /// </summary>
        public StiSignUpResult SignUp(string userName, string password, string firstName, string lastName, string localization, string source)
        {
            var command = new Objects.StiUserCommands.SignUp()
            {
                UserName = userName,
                Password = password,
                FirstName = firstName,
                LastName = lastName,
                MachineName = Base.StiCID.GetDefault(),
                Version = "2025.2.3.0",
                Localization = localization,
                Source = source
            };

            var commandResult = this.connection.RunCommand(command) as Objects.StiUserCommands.SignUp;

            return new StiSignUpResult()
            {
                ActivationByEmail = commandResult.ResultActivationByEmail,
                LoginPossible = commandResult.ResultLoginPossible,
            };
        }

        public async System.Threading.Tasks.Task SleepAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.Sleep(); });
        }

        public void Sleep()
        {
            var command = new Objects.StiUserCommands.Sleep();
            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task SubscribeAsync(string firstName, string lastName, string email)
        {
            await System.Threading.Tasks.Task.Run(() => { this.Subscribe(firstName, lastName, email); });
        }

        /// <summary>
        /// The email argument is sent as the command's UserName; the request has no separate email
        /// field.
        /// </summary>
        public void Subscribe(string firstName, string lastName, string email)
        {
            var command = new Objects.StiUserCommands.Subscribe()
            {
                UserName = email,
                FirstName = firstName,
                LastName = lastName
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task UnsubscribeAsync(string subscriptionKey)
        {
            await System.Threading.Tasks.Task.Run(() => { this.Unsubscribe(subscriptionKey); });
        }

        /// <summary>
        /// Sends only the subscription key, with no user key or name.
        /// </summary>
        public void Unsubscribe(string subscriptionKey)
        {
            var command = new Objects.StiUserCommands.Unsubscribe
            {
                SubscriptionKey = subscriptionKey,
            };

            this.connection.RunCommand(command);
        }

        public async System.Threading.Tasks.Task WakeUpAsync()
        {
            await System.Threading.Tasks.Task.Run(() => { this.WakeUp(); });
        }

        public void WakeUp()
        {
            var command = new Objects.StiUserCommands.WakeUp();
            this.connection.RunCommand(command);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Settable only within the assembly. RetrieveCurrentInfo and Logout track the current user
        /// through connection.Accounts.Users.Current.
        /// </summary>
        public Objects.StiUser Current { get; internal set; }

        /// <summary>
        /// True whenever a session key is present, including after LoginAnonymously or
        /// Login(sessionKey), which set the key without confirming a user.
        /// </summary>
        internal bool IsLogged => this.connection.SessionKey != null;

        #endregion

        #region Fields
        /// <summary>
        /// The connection this object serves; every command, the session key and the kept objects
        /// go through it.
        /// </summary>
        private StiServerConnection connection;
        #endregion

        #region Constructors

        /// <summary>
        /// Internal, so instances are created inside the assembly with the connection they serve.
        /// </summary>
        internal StiUserConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        #endregion
    }
}
