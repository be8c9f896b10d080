/*
 * Serves the server's user-account commands: registration, sign-in by password, Google, GitHub or
 * guest key, sessions, e-mail activation, saving and deleting users, settings, newsletter flags,
 * password changes and resets, workspace invitations, and linking OAuth identities. Most nested
 * executors cast context.Command to their own command type and run a row of MakeWrong checks,
 * stopping at the first that reports true. They then call the static storage tables, fill the
 * command's Result fields and end with MakeFine; exceptions are caught and reported through
 * MakeWrong. Account creation is shared through the two SignUp.UserSignUp overloads, and session
 * creation through the static Login.UserLogin, so sign-up, invitations, activation and
 * subscription all reach the same rules. The caller's identity, role and workspace are read
 * through SessionKey.Do on the incoming command.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds one executor class per user command. The private GetSvr here serves
    /// ActivationComplete, while Login carries its own variant that also returns false for
    /// anonymous logins.
    /// </summary>
    internal static class StiUserCommandExecutors
    {
        /// <summary>
        /// Handles e-mail and password registration. It also hosts the two UserSignUp overloads
        /// that Login, Subscribe and InviteComplete reuse to create accounts.
        /// </summary>
        internal class SignUp : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.SignUp command = context.Command as StiUserCommands.SignUp;

                try
                {
                    // The command is refused with access denied unless the executor type's
                    // assembly-qualified name contains the expected public key token. This check
                    // runs before any storage is read or written.
                    if (!GetType().AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a"))
                    {
                        command.MakeWrong(StiNotice.AccessDenied(), true); //do not remove and not modify!
                        return;
                    }

                    // A workspace key is taken from the caller's session only when the command
                    // carries a session key. Otherwise null is passed on and UserSignUp generates
                    // a fresh workspace key, giving the newcomer a workspace of their own.
                    string workspaceKey = !StiKeyHelper.IsEmptyKey(context.Command.SessionKey)
                        ? SessionKey.Do(context.Command).WorkspaceKey
                        : null;

                    StiUser user;

                    var activation = false;
                    // The submitted credentials are first tried as an ordinary login, with the
                    // flag passed as isAdminLogin false. If they already authenticate an existing
                    // account, nothing is created and the command succeeds with
                    // ResultLoginPossible set. That login goes through UserLogin, so it also
                    // stores a session record, whose key is not put into this result.
                    var loginResult = Login.ServerAuthUserLogin(command.UserName, command.Password,
                        command.Version, null, command.MachineName, activation);
                    if (loginResult.ResultSuccess)
                    {
                        command.MakeFine(true);
                        command.ResultLoginPossible = true;
                        return;
                    }

                    // Callers whose session is not a supervisor's wait three seconds before
                    // registration continues. Repeated sign-up attempts from ordinary clients are
                    // slowed this way, while supervisors skip the wait.
                    if (!SessionKey.Do(context.Command).IsSupervisor)
                        Task.Delay(3000).Wait();

                    // Calls the password overload with activation true, so UserActivate runs for
                    // the new account. When that account is not yet activated, an activation
                    // record is stored and the sign-up e-mail is sent before this call returns.
                    var result = UserSignUp(context, command.FirstName, command.LastName, command.UserName,
                        command.Password, workspaceKey, command.Version, out user, true, command.MachineName, command.Localization, true, command.Source);
                    if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                        return;

                    // The localization is stored against the key in the sign-up result, after the
                    // account record exists.
                    if (!string.IsNullOrWhiteSpace(command.Localization))
                    {
                        StiUserSettingsStorages.Table.UpdateAutoLocalization(result.UserKey, command.Localization);
                    }

                    command.ResultUserKey = result.UserKey;
                    // Reports false for a supervisor and otherwise the server's ActivationByEmail
                    // setting, so the client knows whether an activation e-mail is on its way. The
                    // user object is the one filled by the out parameter of the successful
                    // sign-up.
                    command.ResultActivationByEmail = IsUserNeedToBeActivated(user.IsSupervisor, command.Version);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Creates an account for a first Google or GitHub sign-in. The password is a random
            /// Guid string whose plain text is dropped after hashing. Unlike the password overload
            /// it does not check the blocklist and sets neither Activated nor DeveloperRole, so
            /// callers set Activated on the reloaded record. It also stores the OAuth ids and the
            /// downloaded picture.
            /// </summary>
            public static StiAuthResult UserSignUp(StiCommandContext context, 
                string googleId, string facebookId, string gitHubId,
                string userName, string firstName, string lastName, string workspaceKey,
                string version, string machineName, string source, byte[] picture, bool checkRegSendPulse)
            {
                try
                {
                    var password = Guid.NewGuid().ToString().Replace(" ", "");

                    if (string.IsNullOrWhiteSpace(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                    userName = userName.Replace(" ", "");

                    if (!StiEmailValidator.IsValid(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress());

                    // A name that already exists is refused before any workspace is looked up or
                    // created.
                    if (StiUsers.Table.ExistsByName(userName, false))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameAlreadyExists());

                    // Both facts are read before the workspace and the user are created, because
                    // creating them first would change the answers. noUsersInSystem marks the very
                    // first account on the server, and isSubDevelopersAccount marks joining a
                    // workspace key that already has users.
                    var noUsersInSystem = !StiUsers.Table.Any(false);
                    var isSubDevelopersAccount = StiKeyHelper.IsKey(workspaceKey) && StiUsers.Table.CountAll(workspaceKey, false, true) > 0;

                    // An empty key is replaced by a generated one, so a sign-up without a
                    // workspace ends up in a new workspace under that key.
                    workspaceKey = StiKeyHelper.GetOrGeneratedKey(workspaceKey);

                    // Fails only when the workspace helper returns null and the workspace limit
                    // also forbids a new workspace. A null result while the limit still allows a
                    // new one does not stop the sign-up.
                    if (StiWorkspaceHelper.GetOrCreateWorkspace(workspaceKey, userName, firstName, lastName, googleId, gitHubId) == null &&
                        !StiWorkspacesLimit.IsAllowedNewWorkspace())
                        return StiAuthResult.MakeWrong(StiNoticeIdent.IdentUserCantCreateNewWorkspace);

                    // Worked cases: on an empty server the account becomes Supervisor. A key
                    // naming a workspace with 3 users gives User. No key, or a key with no users
                    // yet, gives Administrator.
                    var roleKey = isSubDevelopersAccount
                        ? "User"
                        : "Administrator";

                    if (noUsersInSystem)
                        roleKey = "Supervisor";

                    // The per-workspace user limit is checked only when joining a workspace that
                    // already has users. The first account of a new workspace is not measured
                    // against it here.
                    if (isSubDevelopersAccount && !StiUsersLimit.IsAllowedNewUser(workspaceKey, roleKey))
                        return StiAuthResult.MakeWrong(StiNoticeIdent.IdentUserCantCreateNewUser);

                    // Worked values: a result of 14 gives Days 14, Expired false and Newsletters
                    // true. A result of 0 gives Days 30 with Expired true and Newsletters false. A
                    // result of -3 keeps Days -3, Expired true.
                    var trialDays = StiTrialDaysHelper.GetTrialDays(machineName);
                    var expired = trialDays <= 0;

                    // AuthRequired is true when no machine name was supplied. The password field
                    // receives only the hash of the random password.
                    var user = new StiUser
                    {
                        Enabled = true,
                        FirstName = firstName,
                        LastName = lastName,
                        Password = StiPasswordEncoderHelper.GetHashString(password),
                        RoleKey = roleKey,
                        WorkspaceKey = workspaceKey,
                        UserName = userName,
                        GoogleId = googleId,
                        GitHubId = gitHubId,
                        Picture = picture,
                        SignUpSource = source,
                        Days = trialDays == 0 ? 30 : trialDays,
                        Expired = expired,
                        Newsletters = !expired,
                        AuthRequired = string.IsNullOrWhiteSpace(machineName),
                    };

                    // The record is stored before the workspace log entry is written. The key
                    // returned below is read from the user object after Create.
                    StiUsers.Table.Create(user);

                    StiWorkspaceLogHelper.User.New(user);

                    return StiAuthResult.MakeFine(user.Key);
                }
                catch (Exception e)
                {
                    // Any exception becomes a failed result carrying the exception message, so
                    // callers always get a result object instead of an exception.
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }

            /// <summary>
            /// A supervisor never needs e-mail activation. For every other account the server's
            /// Accounts.ActivationByEmail setting decides.
            /// </summary>
            private static bool IsUserNeedToBeActivated(bool isSupervisor, string strVersion)
            {
                if (isSupervisor)
                    return false;

                return StiServerConfig.Accounts.ActivationByEmail;
            }

            /// <summary>
            /// Creates an account from an e-mail name and a password. Checks run in this order:
            /// name present, shaped like an e-mail, not blocklisted, password present after
            /// removing spaces, password long enough, name unused. The first failure is returned as
            /// a notice with the out user left null. With activation true the result comes from
            /// UserActivate.
            /// </summary>
            public static StiAuthResult UserSignUp(StiCommandContext context,
                string firstName, string lastName, string userName, string password, string workspaceKey,
                string version, out StiUser user, bool activation, string machineName, string localization, bool sendWelcomeEmail, string source)
            {
                // Set first so every early return, including the catch, leaves the out parameter
                // null.
                user = null;

                try
                {
                    if (string.IsNullOrWhiteSpace(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                    // Spaces are removed before validation and storage, so the name is checked,
                    // compared and saved in the same form that ServerAuthUserLogin later looks up.
                    userName = userName.Replace(" ", "");

                    if (!StiEmailValidator.IsValid(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress());

                    if (StiEmailValidator.IsBlocklisted(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameEmailIsBlocked());

                    // Spaces are removed from the password as well, so "ab cd" is checked and
                    // hashed as "abcd". This matches ServerAuthUserLogin, which strips spaces
                    // before verifying. A null password stays null and is caught by the next
                    // check.
                    password = password?.Replace(" ", "");

                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthPasswordNotSpecified());

                    // Length is measured after the spaces are removed, so a password padded with
                    // spaces can still be too short.
                    if (password.Length < StiPasswordOptions.MinPasswordLength)
                        return StiAuthResult.MakeWrong(StiNotice.AuthPasswordIsTooShort());

                    if (StiUsers.Table.ExistsByName(userName, false))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameAlreadyExists());

                    var noUsersInSystem = !StiUsers.Table.Any(false);
                    // As in the OAuth overload, both values are read before any workspace or user
                    // record is created.
                    var isSubDevelopersAccount = !StiKeyHelper.IsEmptyKey(workspaceKey) && StiUsers.Table.CountAll(workspaceKey, false, true) > 0;

                    workspaceKey = StiKeyHelper.GetOrGeneratedKey(workspaceKey);

                    if (StiWorkspaceHelper.GetOrCreateWorkspace(workspaceKey, userName, firstName, lastName, null, null) == null &&
                        !StiWorkspacesLimit.IsAllowedNewWorkspace())
                        return StiAuthResult.MakeWrong(StiNoticeIdent.IdentUserCantCreateNewWorkspace);

                    var roleKey = isSubDevelopersAccount
                        ? "User"
                        : "Administrator";

                    // The very first account on the server becomes Supervisor whatever workspace
                    // key was passed.
                    if (noUsersInSystem)
                        roleKey = "Supervisor";

                    // Only joining an existing workspace counts against that workspace's user
                    // limit.
                    if (isSubDevelopersAccount && !StiUsersLimit.IsAllowedNewUser(workspaceKey, roleKey))
                        return StiAuthResult.MakeWrong(StiNoticeIdent.IdentUserCantCreateNewUser);

                    var trialDays = StiTrialDaysHelper.GetTrialDays(machineName);
                    var expired = trialDays <= 0;

                    // DeveloperRole Owner|Developer lets the account pass UserLogin's owner-only
                    // check, which rejects the Owner value alone. Activated passes noUsersInSystem
                    // as the supervisor flag, so the first server account is activated at once.
                    // Other accounts are activated at once only when activation by e-mail is off.
                    // Days, Expired, Newsletters and AuthRequired follow the same trial rules as
                    // the OAuth overload.
                    user = new StiUser
                    {
                        Enabled = true,
                        FirstName = firstName,
                        LastName = lastName,
                        Password = StiPasswordEncoderHelper.GetHashString(password),
                        RoleKey = roleKey,
                        WorkspaceKey = workspaceKey,
                        UserName = userName,
                        SignUpSource = source,
                        DeveloperRole = StiDeveloperRole.Owner | StiDeveloperRole.Developer,
                        Activated = !IsUserNeedToBeActivated(noUsersInSystem, version),
                        Days = trialDays == 0 ? 30 : trialDays,
                        Expired = expired,
                        Newsletters = !expired,
                        AuthRequired = string.IsNullOrWhiteSpace(machineName),
                    };
                    StiUsers.Table.Create(user);

                    StiWorkspaceLogHelper.User.New(user);

                    // With activation requested, the result is the one UserActivate returns. For
                    // an account that is already activated that result is a plain success carrying
                    // no user key.
                    if (activation)
                        return Activate.UserActivate(context, user);

                    return StiAuthResult.MakeFine(user.Key);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }
        }

        /// <summary>
        /// Returns the caller's own session user with the password field cleared. For sessions that
        /// are not a supervisor's, the user is passed through ProcessUser together with the client
        /// version first.
        /// </summary>
        internal class Current : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Current command = context.Command as StiUserCommands.Current;

                try
                {
                    StiUser user = SessionKey.Do(context.Command).User;

                    // A session without a user skips the clearing and goes on with null.
                    if (user != null)
                        user.Password = null;

                    if (!SessionKey.Do(context.Command).IsSupervisor)
                        user = StiUserHelper.ProcessUser(user, command.Version);

                    command.ResultUser = user;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns true only for a known user while the plan is a trial plan. ActivationComplete
        /// writes this into the static server flag.
        /// </summary>
        private static bool GetSvr(StiUser user)
        {
            if (user == null)
                return false;

            if (StiPlanHelper.IsTrialPlan())
                return true;

            return false;
        }

        /// <summary>
        /// Entry point for every sign-in kind. It also holds the static UserLogin that all paths
        /// use to create sessions, and GetUserSettings, which GetSettings reuses.
        /// </summary>
        internal class Login : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Login command = context.Command as StiUserCommands.Login;

                try
                {
                    var isAnonymousLogin = command.AuthType == StiServerAuthType.Anonymous;

                    // Password sign-in needs a user name here. The password itself is checked
                    // later in ServerAuthUserLogin. Google and GitHub sign-ins are not checked at
                    // this step.
                    if (command.AuthType == StiServerAuthType.ServerAuth)
                    {
                        if (command.MakeWrong().IsNullOrWhiteSpace(command.UserName).IsNotSpecified("User Name (Email)"))
                            return;
                    }
                    else if (isAnonymousLogin)
                    {
                        // For anonymous sign-in the OAuthId field carries an encoded guest key.
                        // Without one, the command succeeds at once with no session, user or
                        // settings in the result, and no guest user is created.
                        var guestKey = string.IsNullOrWhiteSpace(command.OAuthId)
                            ? null
                            : StiGuestKeyHelper.DecodeKey(command.OAuthId);

                        if (guestKey == null)
                        {
                            command.MakeFine(true);
                            return;
                        }

                        // The decoded key must equal the server's guest key, which
                        // GetOrCreateGuestKey creates on first use. A mismatch is denied before
                        // any guest user record is stored.
                        var serverGuestKey = StiServerFile.GuestKey.GetOrCreateGuestKey();
                        if (command.MakeWrong().IsFalse(guestKey == serverGuestKey).AccessDenied("Wrong guest key"))
                            return;
                    }

                    // An ordinary login passes false, so UserLogin refuses accounts whose
                    // developer role is Owner alone. ActivationComplete and InviteComplete pass
                    // true instead.
                    var adminLogin = false;

                    var result = UserLogin(context, adminLogin);
                    if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                        return;

                    // The user is read back from storage by the key the login returned. It is then
                    // passed through ProcessUser with the client version unless the session is a
                    // supervisor's.
                    var user = StiUsers.Table.GetByKey(result.UserKey);
                    if (!SessionKey.Do(context.Command).IsSupervisor)
                        user = StiUserHelper.ProcessUser(user, command.Version);

                    if (user != null && !string.IsNullOrWhiteSpace(command.Localization))
                    {
                        StiUserSettingsStorages.Table.UpdateAutoLocalization(result.UserKey, command.Localization);
                    }

                    // A non-supervisor session is refused when the account's workspace is
                    // disabled. By this point UserLogin has already stored a session record for
                    // the account.
                    if (command.MakeWrong().IsTrue(user != null && !SessionKey.Do(context.Command).IsSupervisor &&
                        !WorkspaceKey.Do(user.WorkspaceKey).IsWorkspaceEnabled).
                        Get(StiNotice.AuthAccountCantBeUsedNow()))
                        return;

                    // The result of GetSvr is written both to the command and to the static
                    // StiVersionX.IsSvr member. The most recent login or activation therefore
                    // decides the value that everything else reading that member sees.
                    command.ResultSvr = Stimulsoft.Report.StiVersionX.IsSvr = GetSvr(user, command);

                    command.ResultSessionKey = result.SessionKey;
                    command.ResultUserKey = result.UserKey;
                    command.ResultWorkspaceKey = user?.WorkspaceKey;
                    command.ResultRole = user != null ? StiRoles.Table.Get(user.RoleKey) : null;
                    command.ResultSettings = GetUserSettings(isAnonymousLogin, result.UserKey);
                    // License activation runs only when LoginAndActivateLicense is set. It uses
                    // the session key just created and the login's own credentials.
                    command.ResultLicenseKey = command.LoginAndActivateLicense ? ActivateLicenseKey(context, result.SessionKey) : null;
                    command.ResultMaster = user.IsMaster;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Builds an online license Activate command from the login's user name, password,
            /// version and machine name plus the new session key. It runs that command
            /// synchronously through the license executor and returns the license key encrypted to
            /// a string. A failed activation marks the login command wrong with the activation's
            /// notice. The return is null when no license key came back.
            /// </summary>
            private String ActivateLicenseKey(StiCommandContext context, string sessionKey)
            {
                var command = context.Command as StiUserCommands.Login;

                var commandActivate = new StiLicenseCommands.Activate
                {
                    UserName = command.UserName,
                    Password = command.Password,
                    SessionKey = sessionKey,
                    Type = StiActivationType.Online,
                    Version = command.Version,
                    MachineName = command.MachineName
                };

                var executor = new StiLicenseCommandExecutors.Activate();
                executor.RunCommand(new StiCommandContext(commandActivate, context.Context));

                if (!commandActivate.ResultSuccess)
                    command.MakeWrong(commandActivate.ResultNotice, true);

                return commandActivate.ResultLicenseKey?.EncryptToString();
            }

            /// <summary>
            /// Anonymous users never have stored settings read. A missing record yields a new
            /// object keyed by the user key. AutoLocalization is nulled on whatever is returned, so
            /// clients never receive it; it is written only through UpdateAutoLocalization in the
            /// sign-up, login and activation handlers.
            /// </summary>
            internal static StiUserSettings GetUserSettings(bool isAnonymous, string userKey)
            {
                var settings = isAnonymous ? null : StiUserSettingsStorages.Table.Get(userKey);
                if (settings == null)
                    settings = new StiUserSettings { Key = userKey };

                settings.AutoLocalization = null;

                return settings;
            }

            /// <summary>
            /// Same as the outer GetSvr, except that anonymous logins also give false, so guest
            /// sessions never turn the flag on.
            /// </summary>
            private static bool GetSvr(StiUser user, StiUserCommands.Login command)
            {
                if (user == null)
                    return false;

                if (command.AuthType == StiServerAuthType.Anonymous)
                    return false;

                return StiPlanHelper.IsTrialPlan();
            }

            /// <summary>
            /// Checks the Google token by fetching the profile for it and requiring that its email
            /// equals userName. It then signs in the account linked to googleId, creating that
            /// account on the first sign-in. All failures, including exceptions, come back as a
            /// failed result.
            /// </summary>
            internal StiAuthResult LoginWithGoogle(StiCommandContext context,
                String googleId, string userName, string token, string version, StiDevice device, string machineName, string source, bool isAdminLogin)
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(googleId))
                        return StiAuthResult.MakeWrong(StiNotice.AuthOAuthIdNotSpecified());

                    var userInfo = StiAssotiateLoginHelper.GetGoogleUserInfoList(token);
                    // A token whose profile cannot be read, or whose e-mail differs from the
                    // submitted name, is treated as an incorrect token.
                    if (userInfo == null || userInfo["email"] != userName)
                        return StiAuthResult.MakeWrong(StiNotice.AuthTokenIsNotCorrect());

                    var user = StiUsers.Table.GetByOAuthId(googleId.Trim(), StiServerAuthType.Google);
                    if (user == null)
                    {
                        // An id with no linked account, whose e-mail is already used as a user
                        // name, is refused rather than linked to that existing account.
                        if (StiUsers.Table.GetByName(userName, true) != null)
                            return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotAssociatedWithYourAccount(userName, StiServerAuthType.Google.ToString()));

                        byte[] picture = null;
                        string url = userInfo["picture"];
                        if (!String.IsNullOrEmpty(url))
                        {
                            // The avatar is downloaded synchronously with WebClient. A download
                            // error throws and is turned into a failed result by the catch below,
                            // so no account gets created in that case.
                            var client = new WebClient();
                            picture = client.DownloadData(url);
                        }
                        // Missing given or family names become empty strings, not nulls.
                        var first_name = userInfo.ContainsKey("given_name") ? userInfo["given_name"] : string.Empty;
                        var last_name = userInfo.ContainsKey("family_name") ? userInfo["family_name"] : string.Empty;
                        // No workspace key is passed, so sign-up generates a new workspace. The
                        // user becomes Administrator of it, or Supervisor on an empty server.
                        var result = StiUserCommandExecutors.SignUp.UserSignUp(context, googleId, null, null, userName, first_name, last_name, null,
                            version, machineName, source, picture, false);
                        if (!result.ResultSuccess)
                            return result;

                        // The record is read back by the trimmed OAuth id to be sure it can be
                        // found under that id before signing in.
                        user = StiUsers.Table.GetByOAuthId(googleId.Trim(), StiServerAuthType.Google);
                        if (user == null)
                            return StiAuthResult.MakeWrong(StiNotice.AccessDenied());

                        // Set only in memory. UserLogin sees the true value in its activation
                        // check, and its save after LastLogin is set also stores the activation.
                        user.Activated = true;
                    }
                    return UserLogin(user, version, device, machineName, isAdminLogin);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }

            /// <summary>
            /// Checks the GitHub token by requiring that the profile id equals githubId. Unlike the
            /// Google path, the user name is not compared with the token; it is taken from the
            /// client and is required only when a new account must be created.
            /// </summary>
            internal StiAuthResult LoginWithGithub(StiCommandContext context,
                String githubId, string userName, string token, string version, StiDevice device, string machineName, string source, bool isAdminLogin)
            {
                try
                {
                    if (String.IsNullOrWhiteSpace(githubId))
                        return StiAuthResult.MakeWrong(StiNotice.AuthOAuthIdNotSpecified());

                    var userInfo = StiAssotiateLoginHelper.GetGitHubUserInfoList(token);
                    if (userInfo == null || userInfo["id"] != githubId)
                        return StiAuthResult.MakeWrong(StiNotice.AuthTokenIsNotCorrect());

                    var user = StiUsers.Table.GetByOAuthId(githubId.Trim(), StiServerAuthType.GitHub);
                    if (user == null)
                    {
                        if (string.IsNullOrWhiteSpace(userName))
                            return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                        // As with Google, an unlinked id is refused when its user name already
                        // belongs to another account.
                        if (StiUsers.Table.GetByName(userName, true) != null)
                            return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotAssociatedWithYourAccount(userName, StiServerAuthType.GitHub.ToString()));

                        byte[] picture = null;
                        string url = userInfo["avatar_url"];
                        if (!String.IsNullOrEmpty(url))
                        {
                            var client = new WebClient();
                            picture = client.DownloadData(url);
                        }
                        var name = userInfo.ContainsKey("name") ? userInfo["name"] : string.Empty;
                        // True when the token's e-mail, or an empty string if there is none,
                        // differs from the submitted user name. The value is passed on as the last
                        // sign-up argument.
                        var isEmailCached = (userInfo.ContainsKey("email") ? userInfo["email"] : string.Empty) != userName;

                        // The whole profile name is stored as the first name, with an empty last
                        // name.
                        var result = StiUserCommandExecutors.SignUp.UserSignUp(context, null, null, githubId, userName, name, string.Empty, null,
                            version, machineName, source, picture, isEmailCached);
                        if (!result.ResultSuccess)
                            return result;

                        user = StiUsers.Table.GetByOAuthId(githubId.Trim(), StiServerAuthType.GitHub);
                        if (user == null)
                            return StiAuthResult.MakeWrong(StiNotice.AccessDenied());

                        user.Activated = true;
                    }
                    return UserLogin(user, version, device, machineName, isAdminLogin);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }

            /// <summary>
            /// Password sign-in. It strips spaces, finds the user by name and verifies the password
            /// against the stored hash, then hands the user to UserLogin. Unknown name, a record
            /// without a stored password and a wrong password all return the same notice, so the
            /// reply doesn't reveal whether the name exists.
            /// </summary>
            internal static StiAuthResult ServerAuthUserLogin(string userName, string password, string version, StiDevice device, string machineName, bool isAdminLogin)
            {
                try
                {
                    StiUser user = null;

                    if (string.IsNullOrWhiteSpace(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthPasswordNotSpecified());

                    // Spaces are removed from both values before lookup and verification, matching
                    // how UserSignUp stored them.
                    userName = userName.Replace(" ", "");
                    password = password.Replace(" ", "");
                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    user = StiUsers.Table.GetByName(userName, false);
                    if (user == null)
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (string.IsNullOrWhiteSpace(user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (!StiPasswordEncoderHelper.VerifyHashString(password, user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    return UserLogin(user, version, device, machineName, isAdminLogin);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }

            /// <summary>
            /// Every anonymous sign-in stores a new Guest user with a hash of a random key as its
            /// password. Its name is the sender address from the SMTP settings. No workspace key is
            /// set, and UserLogin skips the workspace check for anonymous users. The login is made
            /// without admin rights.
            /// </summary>
            internal static StiAuthResult AnonymouslyUserLogin(string version, StiDevice device, string machineName)
            {
                var user = new StiUser
                {
                    AuthType = StiServerAuthType.Anonymous,
                    Enabled = true,
                    Password = StiPasswordEncoderHelper.GetHashString(StiKeyHelper.GenerateKey()),
                    RoleKey = "Guest",
                    SignUpSource = "Anonymous",
                    UserName = StiServerConfig.Smtp.SenderEmail
                };

                StiUsers.Table.Create(user);

                return UserLogin(user, version, device, machineName, false);
            }

            /// <summary>
            /// Picks the sign-in path by AuthType. Facebook and unknown types throw
            /// StiNotSupportedException, which RunCommand's catch reports as a failed command.
            /// </summary>
            private StiAuthResult UserLogin(StiCommandContext context, bool isAdminLogin)
            {
                var command = context.Command as StiUserCommands.Login;

                switch (command.AuthType)
                {
                    case StiServerAuthType.Facebook:
                        throw new StiNotSupportedException();

                    case StiServerAuthType.Google:
                        return LoginWithGoogle(context, command.OAuthId, command.UserName, command.Token, command.Version, command.Device, command.MachineName, command.Source, isAdminLogin);

                    case StiServerAuthType.GitHub:
                        return LoginWithGithub(context, command.OAuthId, command.UserName, command.Token, command.Version, command.Device, command.MachineName, command.Source, isAdminLogin);

                    case StiServerAuthType.Anonymous:
                        return AnonymouslyUserLogin(command.Version, command.Device, command.MachineName);

                    case StiServerAuthType.ServerAuth:
                        return ServerAuthUserLogin(command.UserName, command.Password, command.Version, command.Device, command.MachineName, isAdminLogin);

                    default:
                        throw new StiNotSupportedException();
                }
            }

            /// <summary>
            /// The final step shared by every sign-in path. Checks run in order: account enabled,
            /// not owner-only unless isAdminLogin, activated or exempt by version, workspace
            /// enabled for non-anonymous users. It then stores a session, stamps LastLogin and
            /// saves the user. The result carries the new session and user keys.
            /// </summary>
            internal static StiAuthResult UserLogin(StiUser user, string version, StiDevice device, string machineName,
                bool isAdminLogin)
            {
                try
                {
                    if (!user.Enabled)
                        return StiAuthResult.MakeWrong(StiNotice.AuthAccountCantBeUsedNow());

                    // Worked cases: a DeveloperRole of exactly Owner with isAdminLogin false is
                    // refused. Owner|Developer passes, as does Owner alone when isAdminLogin is
                    // true.
                    if (user.DeveloperRole == StiDeveloperRole.Owner && !isAdminLogin)
                        return StiAuthResult.MakeWrong(StiNotice.Create("You can't sign in here with your owner's only account! Please use a developer or creator account."));

                    // An account that is not activated may still sign in when
                    // IsEligibleWorkingWithoutActivation accepts the client version.
                    // ActivationComplete and InviteComplete pass a null version, but by then the
                    // account is activated or was just created.
                    if (!user.Activated && !StiUserHelper.IsEligibleWorkingWithoutActivation(version))
                        return StiAuthResult.MakeWrong(StiNotice.AuthAccountIsNotActivated());

                    StiSession session;
                    if (user.AuthType != StiServerAuthType.Anonymous)
                    {
                        // Only a workspace that is found and disabled blocks the login. A null
                        // workspace lets the login continue.
                        StiWorkspace workspace = StiWorkspaceHelper.GetWorkspace(user);
                        if (workspace != null && !workspace.Enabled)
                            return StiAuthResult.MakeWrong(StiNotice.AuthAccountCantBeUsedNow());
                    }

                    // The session copies the user's workspace key together with the device and
                    // machine name given by the caller. NewSession later duplicates these same
                    // fields.
                    session = StiSessions.Table.Create(new StiSession
                    {
                        WorkspaceKey = user.WorkspaceKey,
                        UserKey = user.Key,
                        Device = device,
                        MachineName = machineName
                    });

                    // LastLogin is stored in UTC. The save also stores any other change the caller
                    // made to this user object, such as the Activated flag set by the OAuth paths.
                    user.LastLogin = DateTime.UtcNow;
                    StiUsers.Table.Save(user);

                    var result = StiAuthResult.MakeFine();
                    result.SessionKey = session.Key;
                    result.UserKey = user.Key;
                    return result;
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }
            }
        }

        /// <summary>
        /// Marks every active session of the session's user as logged out, not only the session
        /// used for this call, so the user is signed out everywhere.
        /// </summary>
        internal class Logout : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Logout command = context.Command as StiUserCommands.Logout;

                try
                {
                    // Only the format of the session key is checked here. The user whose sessions
                    // are closed comes from SessionKey.Do on the command.
                    if (command.MakeWrong().IsNotCorrectKey(command.SessionKey).IsNotCorrect("SessionKey")) return;
                    StiSessions.Table.FetchAllActiveForUser(SessionKey.Do(context.Command).UserKey).ForEach(s =>
                    {
                        s.IsLogout = true;
                        StiSessions.Table.Save(s);
                    });
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Issues an extra session for the same user, workspace, device and machine as an existing
        /// session. The existing session is left unchanged. A key that matches no session makes the
        /// field access throw, and the catch reports the failure.
        /// </summary>
        internal class NewSession : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.NewSession command = context.Command as StiUserCommands.NewSession;

                try
                {
                    StiSession session = StiSessions.Table.Get(command.SessionKey);

                    StiSession sessionNew = StiSessions.Table.Create(new StiSession
                    {
                        WorkspaceKey = session.WorkspaceKey,
                        UserKey = session.UserKey,
                        Device = session.Device,
                        MachineName = session.MachineName
                    });

                    command.ResultSessionKey = sessionNew.Key;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Completes e-mail activation from the activation key. It marks the user activated,
        /// removes their pending activation records, signs them in, and returns the session, user,
        /// workspace, role and settings, much like Login does.
        /// </summary>
        internal class ActivationComplete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.ActivationComplete command = context.Command as StiUserCommands.ActivationComplete;

                try
                {
                    // The key's format is checked before its emptiness, and both before any
                    // lookup.
                    if (command.MakeWrong().IsNotCorrectKey(command.ActivationKey).IsNotCorrect("ActivationKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.ActivationKey).IsNotSpecified("ActivationKey")) return;

                    StiUserActivation activation = StiUserActivations.Table.Get(command.ActivationKey);
                    if (command.MakeWrong().IsNull(activation).IsNotFound("Activation")) return;

                    StiUser user = StiUsers.Table.Get(activation.UserKey);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    if (!string.IsNullOrWhiteSpace(command.Localization))
                    {
                        StiUserSettingsStorages.Table.UpdateAutoLocalization(user.Key, command.Localization);
                    }

                    // The account is activated and saved before UserLogin runs, so the activation
                    // check inside UserLogin passes.
                    user.Activated = true;
                    StiUsers.Table.Save(user);

                    // Every pending activation for the user is removed. This makes the used link
                    // and any other links dead, and resets the 15-request count that UserActivate
                    // checks.
                    StiUserActivations.Table.DeleteAll(user.Key);

                    // isAdminLogin true lets owner-only accounts in. With a null version, device
                    // and workspace-free arguments, the session carries only the machine name
                    // given with the command.
                    var result = Login.UserLogin(user, null, null, command.MachineName, true);
                    if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice)) return;

                    command.ResultSvr = Stimulsoft.Report.StiVersionX.IsSvr = GetSvr(user);

                    command.ResultSessionKey = result.SessionKey;
                    command.ResultUserKey = result.UserKey;
                    command.ResultWorkspaceKey = user.WorkspaceKey;
                    command.ResultRole = StiRoles.Table.Get(user.RoleKey);
                    // Stored settings are returned when present, otherwise an empty object.
                    // AutoLocalization is then cleared, as GetUserSettings does.
                    command.ResultSettings = StiUserSettingsStorages.Table.Get(result.UserKey) ?? new StiUserSettings();
                    command.ResultSettings.AutoLocalization = null; 
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Sends an activation e-mail again for an account found by name, after storing the
        /// command's localization for it.
        /// </summary>
        internal class Activate : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Activate command = context.Command as StiUserCommands.Activate;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.UserName)).IsNotSpecified("UserName")) return;

                    StiUser user = StiUsers.Table.GetByName(command.UserName, true);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    if (user != null && !string.IsNullOrWhiteSpace(command.Localization))
                    {
                        StiUserSettingsStorages.Table.UpdateAutoLocalization(user.Key, command.Localization);
                    }

                    var result = UserActivate(context, user);
                    if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice)) return;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Null user gives not found. An account that is already activated gives success
            /// without a user key. When 15 or more activation records are pending, the request is
            /// refused. Otherwise a new activation record is stored, the sign-up e-mail is sent,
            /// and after a three-second wait success is returned with the user key.
            /// </summary>
            public static StiAuthResult UserActivate(StiCommandContext context, StiUser user)
            {
                if (user == null)
                    return StiAuthResult.MakeWrong(StiNotice.IsNotFound("User"));

                if (user.Activated)
                    return StiAuthResult.MakeFine();

                // Worked case: with 14 pending records a 15th is created. The next request sees 15
                // and is refused until ActivationComplete clears them.
                if (StiUserActivations.Table.FetchAll(user.Key).Count >= 15)
                    return StiAuthResult.MakeWrong(StiNotice.AuthRequestsLimitIsExceeded());

                var activation = new StiUserActivation
                {
                    UserKey = user.Key
                };

                StiUserActivations.Table.Create(activation);

                // The record is stored before the e-mail so the sender receives an activation that
                // already exists in storage.
                context.Emails.SendSignUp(user, activation);

                // The wait blocks the calling thread for three seconds on every successful
                // request, including those coming from SignUp.
                Task.Delay(3000).Wait();

                return StiAuthResult.MakeFine(user.Key);
            }
        }

        /// <summary>
        /// Creates a user or updates an existing one, depending on whether the key matches a stored
        /// user. Access, role, root-folder, name, password and last-supervisor, last-administrator
        /// and last-owner rules are checked before one Save. A log entry, owner notifications and a
        /// newsletter flag change follow the save.
        /// </summary>
        internal class Save : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Save command = context.Command as StiUserCommands.Save;

                try
                {
                    #region Checking Arguments and Access

                    StiUser user = command.User;
                    if (command.MakeWrong().IsNull(user).IsNotSpecified("User")) return;
                    if (command.MakeWrong().IsNullOrWhiteSpace(user.UserName).IsNotSpecified("UserName"))return;
                    if (command.MakeWrong().IsFalse(StiEmailValidator.IsValid(user.UserName)).Get(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress())) return;

                    // The command is refused unless StiCommand's assembly-qualified name contains
                    // the expected public key token.
                    if (command.MakeWrong().IsFalse(typeof(StiCommand).AssemblyQualifiedName.Contains("PublicKeyToken=ebe6666cba19647a")).AccessDenied()) return;

                    if (command.MakeWrong().IsNotCorrectKey(command.User.Key).IsNotCorrect("User.Key")) return;
                    // An empty key is replaced by a newly generated one, which no stored user has,
                    // so the request goes down the create path.
                    user.Key = StiKeyHelper.GetOrGeneratedKey(user.Key);
                    user.Modified = DateTime.UtcNow;

                    // Spaces are stripped from name and password, as in sign-up and login, so the
                    // stored forms stay comparable.
                    user.UserName = user.UserName?.Replace(" ", "");
                    user.Password = user.Password?.Replace(" ", "");

                    // A non-supervisor, or a supervisor who gave no workspace, always saves into
                    // the session's workspace. A supervisor naming a workspace must name one that
                    // exists.
                    if (!SessionKey.Do(context.Command).IsSupervisor || StiKeyHelper.IsEmptyKey(user.WorkspaceKey))
                        user.WorkspaceKey = SessionKey.Do(context.Command).WorkspaceKey;
                    else if (command.MakeWrong().IsFalse(StiKeyHelper.IsKey(user.WorkspaceKey) && StiWorkspaces.Table.Exists(user.WorkspaceKey)).IsNotFound("User.Workspace")) return;

                    StiUser currentUser = SessionKey.Do(context.Command).User;
                    if (command.MakeWrong().IsNull(currentUser).IsNotRecognized("Session.User")) return;

                    // Set Parameters

                    var isSupervisor = SessionKey.Do(context.Command).IsSupervisor;

                    // findedUser is the stored record used for every before-and-after comparison.
                    // equalName is any user already holding the submitted name.
                    var findedUser = StiUsers.Table.GetByKey(user.Key, false);
                    var equalName = StiUsers.Table.GetByName(user.UserName, true);
                    var createNew = findedUser == null;
                    var isMe = user.Key == currentUser.Key;

                    // Non-administrators may save only their own record. A new user's key never
                    // equals the caller's, so only administrators create users.
                    if (command.MakeWrong().IsTrue(!isMe && !SessionKey.Do(context.Command).IsAdministrator).AccessDenied("Only administrator can create a new user!")) return;
                    #endregion

                    if (createNew)
                    {
                        #region New User

                        // An empty role defaults to User. The role, given or defaulted, must
                        // exist.
                        user.RoleKey = StiKeyHelper.IsEmptyKey(user.RoleKey)
                            ? "User"
                            : user.RoleKey;

                        var role = StiRoles.Table.Get(user.RoleKey);
                        if (command.MakeWrong().IsNull(role).IsNotFound("Role")) return;

                        // Only a supervisor may create a supervisor.
                        if (command.MakeWrong().IsTrue(user.IsSupervisor && !currentUser.IsSupervisor).AccessDenied("You cannot create a supervisor user if you are not a supervisor!")) return;

                        // A root folder, when given, cannot be set for a supervisor and must
                        // exist. Outside core calls, a non-supervisor may only pick a folder that
                        // belongs to the session's workspace.
                        if (StiKeyHelper.IsKey(user.RootFolderKey))
                        {
                            if (command.MakeWrong().IsTrue(user.IsSupervisor).AccessDenied("You can set root folder for the supervisor!")) return;
                            if (command.MakeWrong().IsFalse(StiItems.Table.Exists(user.RootFolderKey)).IsNotFound("Root Folder Item!")) return;
                            if (command.MakeWrong().IsTrue(!context.IsCore && !isSupervisor && SessionKey.Do(context.Command).WorkspaceKey != StiItems.Table.GetWorkspaceKey(user.RootFolderKey))
                                .AccessDenied("You can use root folder item only from your workspace!")) return;
                        }

                        // A password is required on create. On update a blank password means the
                        // password is kept.
                        if (command.MakeWrong().IsNullOrWhiteSpace(user.Password).IsNotSpecified("Password")) return;

                        if (command.MakeWrong().IsTrue(!StiUsersLimit.IsAllowedNewUser(user.WorkspaceKey, user.RoleKey))
                            .Get(StiNoticeIdent.IdentUserCantCreateNewUser)) return;

                        if (command.MakeWrong().IsTrue(equalName != null).Get(StiNotice.AuthUserNameAlreadyExists())) return;

                        // CurrentPassword must be empty on create, because there is no stored
                        // password to compare it with.
                        if (command.MakeWrong().IsTrue(!string.IsNullOrWhiteSpace(command.CurrentPassword))
                            .AccessDenied("Please do not specify the CurrentPassword argument when creating a new user!")) return;

                        // The length is checked on the plain text after spaces were removed.
                        if (command.MakeWrong().IsTrue(user.Password.Length < StiPasswordOptions.MinPasswordLength).Get(StiNotice.AuthPasswordIsTooShort())) return;

                        if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                            .AccessDenied("You cannot create new user in the disabled workspace!")) return;

                        // Hashing comes only after every check that reads the plain text.
                        user.Password = StiPasswordEncoderHelper.GetHashString(user.Password);

                        // An account the client marked activated stays so. Otherwise it is
                        // activated only when the workspace holds an active developer product.
                        if (!user.Activated)
                            user.Activated = StiDeveloperProducts.Table.ExistsActive(user.WorkspaceKey);
                        #endregion
                    }
                    else
                    {
                        #region Update User

                        // A supervisor record can be changed only by a supervisor.
                        if (command.MakeWrong().IsTrue(findedUser.IsSupervisor && !SessionKey.Do(context.Command).User.IsSupervisor)
                            .Get(StiNotice.AccessDenied("You cannot change a supervisor if you not a supervisor!"))) return;

                        // Unlike create, an update needs an explicit role, and that role must
                        // exist.
                        if (command.MakeWrong().IsEmptyKey(user.RoleKey).IsNotSpecified("User.RoleKey")) return;

                        var role = StiRoles.Table.Get(user.RoleKey);
                        if (command.MakeWrong().IsNull(role).IsNotFound("Role")) return;

                        // Changing the role needs administrator or supervisor rights. Keeping the
                        // same role needs neither.
                        if (command.MakeWrong().IsTrue(user.RoleKey != findedUser.RoleKey && !SessionKey.Do(context.Command).IsAdministrator && !isSupervisor)
                            .AccessDenied("Only administrator can change a role of the user!")) return;

                        // Raising a non-supervisor to supervisor needs the caller to be a
                        // supervisor.
                        if (command.MakeWrong().IsTrue(!findedUser.IsSupervisor && user.IsSupervisor && !currentUser.IsSupervisor)
                            .AccessDenied("You cannot change a role of the user to supervisor if you not a supervisor!")) return;

                        // An administrator record can be changed only by an administrator.
                        if (command.MakeWrong().IsTrue(findedUser.IsAdministrator && !currentUser.IsAdministrator)
                            .AccessDenied("You cannot change administrator user because you not administrator!")) return;

                        // These checks run only when the root folder actually changes to a
                        // non-empty key. Users cannot set a root folder on themselves, and the
                        // same supervisor, existence and workspace rules as on create apply.
                        if (user.RootFolderKey != findedUser.RootFolderKey && StiKeyHelper.IsKey(user.RootFolderKey))
                        {
                            if (command.MakeWrong().IsTrue(user.Key == SessionKey.Do(context.Command).UserKey)
                                .AccessDenied("The user can not change the root folder to itself!")) return;
                            if (command.MakeWrong().IsTrue(user.IsSupervisor).AccessDenied("You can set root folder for the supervisor!")) return;
                            if (command.MakeWrong().IsFalse(StiItems.Table.Exists(user.RootFolderKey)).IsNotFound("Root Folder Item!")) return;
                            if (command.MakeWrong().IsTrue(!context.IsCore && !isSupervisor && SessionKey.Do(context.Command).WorkspaceKey != StiItems.Table.GetWorkspaceKey(user.RootFolderKey))
                                .AccessDenied("You can use root folder item only from your workspace!")) return;
                        }

                        // Renaming is for supervisors only. The new name must not belong to any
                        // other key, while matches on the user's own key are ignored.
                        if (user.UserName != findedUser.UserName)//changing UserName
                        {
                            if (command.MakeWrong().IsTrue(!isSupervisor).AccessDenied("You cannot change the user name of an existing user!")) return;
                            var index = StiUsers.Table.FetchAllByName(user.UserName, false)
                                .Where(u => u.Key != user.Key);
                            if (command.MakeWrong().IsTrue(index.Any()).Get(StiNotice.AuthUserNameAlreadyExists())) return;
                        }
                        // Non-supervisors cannot change the trial fields: Expired, Days and
                        // AuthRequired are copied back from the stored record.
                        if (!isSupervisor)
                        {
                            user.Expired = findedUser.Expired;
                            user.Days = findedUser.Days;
                            user.AuthRequired = findedUser.AuthRequired;
                        }

                        // A non-blank password means a change. When the session's user name equals
                        // the edited user's name, the correct current password is required. An
                        // administrator editing someone else needs none.
                        if (!string.IsNullOrWhiteSpace(user.Password))//changing password
                        {
                            var changingHimself = SessionKey.Do(context.Command).UserName == command.User.UserName;

                            if (command.MakeWrong().IsTrue(changingHimself && string.IsNullOrWhiteSpace(command.CurrentPassword))
                                .AccessDenied("You should specify the CurrentPassword argument when you want to change the user password!")) return;

                            if (command.MakeWrong().IsTrue(changingHimself && !StiPasswordEncoderHelper.VerifyHashString(command.CurrentPassword, findedUser.Password))
                                .Get(StiNoticeIdent.IdentUserCurrentPasswordIsNotCorrect)) return;

                            user.Password = StiPasswordEncoderHelper.GetHashString(user.Password);
                        }
                        else
                            user.Password = findedUser.Password;

                        // lastSupervisor is true when exactly one supervisor exists. Demoting or
                        // disabling that supervisor is then refused, while with two supervisors
                        // either of them may be changed.
                        bool lastSupervisor = StiUsers.Table.CountByRole("Supervisor", true) == 1;
                        if (command.MakeWrong().IsTrue(findedUser.IsSupervisor && !user.IsSupervisor && lastSupervisor)
                            .Get(StiNoticeIdent.IdentUserCantLastSupervisorUserMakeNotSupervisor)) return;

                        if (command.MakeWrong().IsTrue(findedUser.IsSupervisor && findedUser.Enabled && !user.Enabled && lastSupervisor)
                            .Get(StiNoticeIdent.IdentUserCantLastSupervisorUserNotEnabled)) return;

                        // In BI plans, turning a BI user into a BI creator must fit the
                        // workspace's user limit for the new role.
                        if (command.MakeWrong().IsTrue(StiPlanHelper.IsBI() && findedUser.IsBIUser && user.IsBICreator && !StiUsersLimit.IsAllowedNewUser(findedUser.WorkspaceKey, user.RoleKey))
                            .Get(StiNoticeIdent.IdentUserCantCreateNewUser)) return;

                        // Workspace-level rules apply only to non-supervisor sessions. Worked
                        // case: one administrator and no supervisor gives 0+1=1, so that
                        // administrator cannot be demoted or disabled; with two administrators the
                        // sum is 2 and both changes are allowed.
                        if (!SessionKey.Do(context.Command).IsSupervisor)
                        {
                            bool lastAdministrator = (StiUsers.Table.CountByRole("Supervisor", user.WorkspaceKey) +
                                                     StiUsers.Table.CountByRole("Administrator", user.WorkspaceKey)) == 1;
                            if (command.MakeWrong().IsTrue(findedUser.IsAdministrator && !user.IsAdministrator && lastAdministrator)
                                .Get(StiNoticeIdent.IdentUserCantLastAdministratorUserMakeNotAdministrator)) return;

                            if (command.MakeWrong().IsTrue(findedUser.IsAdministrator && findedUser.Enabled && !user.Enabled && lastAdministrator && !user.IsSupervisor)
                                .Get(StiNoticeIdent.IdentUserCantLastAdministratorUserNotEnabled)) return;

                            // Removing the Owner flag is refused when this user is the workspace's
                            // only developer owner.
                            if (command.MakeWrong().IsTrue((findedUser.DeveloperRole & StiDeveloperRole.Owner) > 0 && (user.DeveloperRole & StiDeveloperRole.Owner) == 0 && StiUsers.Table.CountByDeveloperOwner(user.WorkspaceKey) == 1)
                                .AccessDenied("You cannot switch off last owner of the developers!")) return;

                            // Adding Developer to an owner-only account needs a free user seat,
                            // checked with a null role.
                            if (command.MakeWrong().IsTrue(findedUser.DeveloperRole == StiDeveloperRole.Owner && (user.DeveloperRole & StiDeveloperRole.Developer) > 0 && !StiUsersLimit.IsAllowedNewUser(findedUser.WorkspaceKey, null))
                                .AccessDenied("You cannot switch the owner to the developer!")) return;
                            if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsWorkspaceEnabled)
                                .AccessDenied("You cannot change user in the disabled workspace!")) return;
                        }

                        #endregion
                    }

                    // In a trial workspace, a non-supervisor saving an owner-only account also
                    // gets the Developer flag, matching the role that sign-up gives.
                    if (!isSupervisor && SessionKey.Do(context.Command).IsWorkspaceTrial && user.DeveloperRole == StiDeveloperRole.Owner)
                        user.DeveloperRole = StiDeveloperRole.Owner | StiDeveloperRole.Developer;

                    // One save serves both create and update. Only a new user gets the "new user"
                    // log entry afterwards.
                    StiUsers.Table.Save(user);

                    if (createNew)
                    {
                        StiWorkspaceLogHelper.User.New(user);
                    }
                    #region Changing Password Notification

                    // After an update, each other owner of the workspace whose password is blank
                    // adds one ChangePassword log entry for the saved user. Worked case: two such
                    // owners give two entries, while owners with a password add none.
                    if (!createNew)
                    {
                        var users = StiUsers.Table.FetchAllOwners(user.WorkspaceKey)
                            .Where(u => u.Key != user.Key).ToList();

                        users.ForEach(u =>
                        {
                            if (string.IsNullOrWhiteSpace(u.Password))
                                StiWorkspaceLogHelper.User.ChangePassword(user);
                        });
                    }

                    // Saving any user clears the newsletter flag of the session's workspace when
                    // it is set.
                    var workspace = SessionKey.Do(context.Command).Workspace;
                    if (workspace != null && workspace.IsNewsletters)
                    {
                        workspace.IsNewsletters = false;

                        StiWorkspaces.Table.Save(workspace);
                    }

                    #endregion

                    command.ResultUser = user;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #region GetSubscription

        /// <summary>
        /// Checks the key and that the user exists, then returns that user's subscription key,
        /// creating a subscription record when the user has none.
        /// </summary>
        internal class GetSubscription : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.GetSubscription command = context.Command as StiUserCommands.GetSubscription;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.UserKey).IsNotSpecified("UserKey")) return;

                    StiUser user = StiUsers.Table.GetByKey(command.UserKey);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    var subscribe = GetUserSubscription(command.UserKey);

                    command.ResultSubscriptionKey = subscribe?.Key;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Returns the first stored subscription for the user, or creates and stores one.
            /// FetchAllRecipients calls this for every listed user, so listing recipients also
            /// creates any missing subscription records.
            /// </summary>
            public static StiUserSubscription GetUserSubscription(string userKey)
            {
                var subscribeList = StiUserSubscriptions.Table.FetchAll(userKey);
                var subscribe = subscribeList?.FirstOrDefault();

                if (subscribe == null)
                {
                    subscribe = new StiUserSubscription
                    {
                        UserKey = userKey
                    };
                    StiUserSubscriptions.Table.Create(subscribe);
                }
                return subscribe;
            }
        }

        #endregion

        /// <summary>
        /// Stores the settings object whose Key is the owning user's key. The user must exist, be
        /// visible from the caller's workspace, and that workspace must be enabled unless the
        /// caller is a supervisor.
        /// </summary>
        internal class SaveSettings : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.SaveSettings command = context.Command as StiUserCommands.SaveSettings;

                try
                {
                    if (command.MakeWrong().IsNull(command.Settings).IsNotSpecified("Settings")) return;
                    if (command.MakeWrong().IsEmptyKey(command.Settings.Key).IsNotSpecified("Settings.Key")) return;
                    if (command.MakeWrong().IsNotCorrectKey(command.Settings.Key).IsNotCorrect("Settings.Key")) return;

                    StiUser user = StiUsers.Table.GetByKey(command.Settings.Key);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    // IsDenied handles the workspace rule and reports the given message itself
                    // when it refuses.
                    if (command.IsDenied(user, context.IsCore, "You can save settings of the user only from your workspace!")) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot save user settings in the disabled workspace!")) return;

                    // The stored AutoLocalization value overrides whatever the client sent, so
                    // this command cannot change it.
                    var existingSettings = StiUserSettingsStorages.Table.Get(command.Settings.Key);
                    if (existingSettings != null)
                    {
                        command.Settings.AutoLocalization = existingSettings.AutoLocalization;
                    }

                    StiUserSettingsStorages.Table.Save(command.Settings);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns a user's settings after the same key, existence, workspace and enabled checks as
        /// SaveSettings.
        /// </summary>
        internal class GetSettings : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.GetSettings command = context.Command as StiUserCommands.GetSettings;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.Key).IsNotCorrect("Key")) return;
                    if (command.MakeWrong().IsEmptyKey(command.Key).IsNotSpecified("Key")) return;

                    StiUser user = StiUsers.Table.GetByKey(command.Key);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    if (command.IsDenied(user, context.IsCore, "You can return settings of the user only from your workspace!")) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot get user settings in the disabled workspace!")) return;

                    // A guest session always receives fresh settings, without a storage read,
                    // through GetUserSettings.
                    var isAnonymous = SessionKey.Do(context.Command).IsGuest;

                    command.ResultSettings = StiUserCommandExecutors.Login.GetUserSettings(isAnonymous, user.Key);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Finds a user by name or key, preferring the name when both are given. Users outside the
        /// workspace, or other users for non-administrators, are denied.
        /// </summary>
        internal class Get : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Get command = context.Command as StiUserCommands.Get;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.UserName) && StiKeyHelper.IsEmptyKey(command.UserKey)).IsNotSpecified("UserName (Email) or UserKey")) return;

                    var key = SessionKey.Do(context.Command).UserKey;
                    var isAdministrator = SessionKey.Do(context.Command).IsAdministrator;

                    StiUser user = null;
                    if (!string.IsNullOrWhiteSpace(command.UserName))
                        user = StiUsers.Table.GetByName(command.UserName, true, command.AllowDeleted);
                    else if (!StiKeyHelper.IsEmptyKey(command.UserKey))
                        user = StiUsers.Table.GetByKey(command.UserKey, true, command.AllowDeleted);

                    // ProcessUser runs before the access checks for non-supervisor sessions, and
                    // uses no version here.
                    if (!SessionKey.Do(context.Command).IsSupervisor)
                        user = StiUserHelper.ProcessUser(user);

                    if (command.IsDenied(user, context.IsCore, "You can return a user only from your workspace!")) return;

                    // A non-administrator may fetch only their own record, unless the call comes
                    // from core.
                    if (command.MakeWrong().IsTrue(user != null && user.Key != key && !isAdministrator && !context.IsCore)
                        .AccessDenied("You can access other users in a workspace only if you are the administrator!")) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot get user in the disabled workspace!")) return;

                    command.ResultUser = user;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Counts users of one workspace, or of all workspaces for a supervisor.
        /// </summary>
        internal class GetCount : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.GetCount command = context.Command as StiUserCommands.GetCount;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) return;

                    if (command.MakeWrong().IsTrue(command.AllWorkspaces && !SessionKey.Do(context.Command).IsSupervisor)
                        .AccessDenied("Only supervisor can use AllWorkspace parameter!")) return;

                    if (command.AllWorkspaces)
                    {
                        // The server-wide count passes a null workspace and false as the last
                        // argument, while the per-workspace count passes true.
                        command.ResultCount = StiUsers.Table.CountAll(null, command.AllowDeleted, false);
                    }
                    else
                    {
                        var workspaceKey = command.WorkspaceKey;

                        // With no workspace given, the session's workspace is counted. A given
                        // workspace must be the session's own unless the caller is a supervisor or
                        // core, and it must exist.
                        if (StiKeyHelper.IsEmptyKey(workspaceKey))
                        {
                            workspaceKey = SessionKey.Do(context.Command).WorkspaceKey;
                        }
                        else
                        {
                            if (command.MakeWrong().IsTrue(SessionKey.Do(context.Command).WorkspaceKey != command.WorkspaceKey
                                                 && !SessionKey.Do(context.Command).IsSupervisor && !context.IsCore).AccessDenied("You can calculate count of the users only in your workspace!")) return;

                            if (command.MakeWrong().IsFalse(StiWorkspaces.Table.Exists(command.WorkspaceKey)).IsNotFound("Workspace")) return;
                        }

                        command.ResultCount = StiUsers.Table.CountAll(workspaceKey, command.AllowDeleted, true);
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #region GetInfo

        /// <summary>
        /// Returns a JSON string describing a user, or for administrators and supervisors their
        /// whole workspace. Access rules match Get.
        /// </summary>
        internal class GetInfo : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.GetInfo command = context.Command as StiUserCommands.GetInfo;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.Key).IsNotCorrect("Key")) return;

                    var key = SessionKey.Do(context.Command).UserKey;
                    var isAdministrator = SessionKey.Do(context.Command).IsAdministrator;

                    StiUser user = null;
                    if (!StiKeyHelper.IsEmptyKey(command.Key))
                    {
                        user = StiUsers.Table.GetByKey(command.Key, true, true);
                    }

                    if (command.IsDenied(user, context.IsCore, "You can return a user only from your workspace!")) return;

                    if (command.MakeWrong().IsTrue(user != null && user.Key != key && !isAdministrator && !context.IsCore)
                        .AccessDenied("You can access other users in a workspace only if you are the administrator!")) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot get user in the disabled workspace!")) return;

                    var workspace = StiWorkspaces.Table.GetByKey(user.WorkspaceKey);

                    // Worked case: an administrator whose workspace is found gets the workspace
                    // JSON with every user nested inside it. An ordinary user, or an administrator
                    // whose workspace is missing, gets only their own user JSON.
                    var needResultWorkspace = (user.IsAdministrator || user.IsSupervisor) && workspace != null;

                    command.ResultInfo = needResultWorkspace ? GetWorkspaceJson(workspace).ToString() : GetUserJson(user).ToString();
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Builds the user JSON, leaving out every empty field so absent keys mean "not set".
            /// The picture is written as Base64.
            /// </summary>
            internal static JObject GetUserJson(StiUser user)
            {
                var userJson = new JObject();

                if (!string.IsNullOrWhiteSpace(user.Key))
                {
                    userJson.Add("key", user.Key);
                }

                if (!string.IsNullOrWhiteSpace(user.UserName))
                {
                    userJson.Add("userName", user.UserName);
                }

                if (!string.IsNullOrWhiteSpace(user.FirstName))
                {
                    userJson.Add("firstName", user.FirstName);
                }
                if (!string.IsNullOrWhiteSpace(user.LastName))
                {
                    userJson.Add("lastName", user.LastName);
                }

                if (user.Picture != null && user.Picture.Length > 0)
                {
                    userJson.Add("picture", Convert.ToBase64String(user.Picture));
                }

                // Written as "Deleted", the only capitalised key here, with the value true
                // whatever the deletion time.
                if (user.Deleted != null)
                {
                    userJson.Add("Deleted", true);
                }

                // newsletters appears only when true, so a missing key means false.
                if (user.Newsletters)
                {
                    userJson.Add("newsletters", user.Newsletters);
                }

                return userJson;
            }

            /// <summary>
            /// Builds the workspace JSON, leaving out empty text fields and false flags, and nests
            /// each user of the workspace as built by GetUserJson.
            /// </summary>
            internal static JObject GetWorkspaceJson(StiWorkspace workspace)
            {
                var workspaceJson = new JObject();

                if (!string.IsNullOrWhiteSpace(workspace.Key))
                {
                    workspaceJson.Add("key", workspace.Key);
                }

                if (!string.IsNullOrWhiteSpace(workspace.Name))
                {
                    workspaceJson.Add("name", workspace.Name);
                }

                if (!string.IsNullOrWhiteSpace(workspace.Address))
                {
                    workspaceJson.Add("address", workspace.Address);
                }
                if (!string.IsNullOrWhiteSpace(workspace.City))
                {
                    workspaceJson.Add("city", workspace.City);
                }
                if (!string.IsNullOrWhiteSpace(workspace.State))
                {
                    workspaceJson.Add("state", workspace.State);
                }
                if (!string.IsNullOrWhiteSpace(workspace.ZipCode))
                {
                    workspaceJson.Add("zipCode", workspace.ZipCode);
                }
                if (!string.IsNullOrWhiteSpace(workspace.Country))
                {
                    workspaceJson.Add("country", workspace.Country);
                }
                if (!string.IsNullOrWhiteSpace(workspace.VatId))
                {
                    workspaceJson.Add("vatId", workspace.VatId);
                }
                if (!string.IsNullOrWhiteSpace(workspace.Inn))
                {
                    workspaceJson.Add("inn", workspace.Inn);
                }
                if (!string.IsNullOrWhiteSpace(workspace.Okpo))
                {
                    workspaceJson.Add("okpo", workspace.Okpo);
                }
                if (!string.IsNullOrWhiteSpace(workspace.Phone))
                {
                    workspaceJson.Add("phone", workspace.Phone);
                }
                if (!string.IsNullOrWhiteSpace(workspace.Skype))
                {
                    workspaceJson.Add("skype", workspace.Skype);
                }

                // isTrial and isNewsletters appear only when true, so a missing key means false.
                if (workspace.IsTrial)
                {
                    workspaceJson.Add("isTrial", workspace.IsTrial);
                }

                if (workspace.IsNewsletters)
                {
                    workspaceJson.Add("isNewsletters", workspace.IsNewsletters);
                }

                // The users array is added only when the fetch returns a list. An empty list still
                // produces an empty array.
                var users = StiUsers.Table.FetchAll(workspace.Key, false, true);
                if (users != null)
                {
                    workspaceJson["users"] = JToken.FromObject(users.Select(GetUserJson));
                }

                return workspaceJson;
            }
        }
        #endregion

        internal class Sleep : StiCommandExecutor
        {
            // The command carries no fields and asks for no result: there is nothing to run.
            public override void RunCommand(StiCommandContext context)
            {
            }
        }

        internal class Idle : StiCommandExecutor
        {
            // The command carries no fields and asks for no result: there is nothing to run.
            public override void RunCommand(StiCommandContext context)
            {
            }
        }

        internal class WakeUp : StiCommandExecutor
        {
            // The command carries no fields and asks for no result: there is nothing to run.
            public override void RunCommand(StiCommandContext context)
            {
            }
        }

        /// <summary>
        /// Reports whether any user exists, using the same call SignUp uses to spot the first
        /// account on the server.
        /// </summary>
        internal class Any : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Any command = context.Command as StiUserCommands.Any;

                try
                {
                    command.ResultValue = StiUsers.Table.Any(false);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Lists a workspace's users, with optional paging. The password field is nulled on each
        /// returned user.
        /// </summary>
        internal class FetchAll : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.FetchAll command = context.Command as StiUserCommands.FetchAll;
                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.WorkspaceKey).IsNotCorrect("WorkspaceKey")) return;

                    var isSupervisor = SessionKey.Do(context.Command).IsSupervisor;
                    var sessionWorkspaceKey = SessionKey.Do(context.Command).WorkspaceKey;

                    // A valid key in the command selects that workspace. Otherwise the session's
                    // workspace is used.
                    var argWorkspaceKey = StiKeyHelper.IsKey(command.WorkspaceKey) ? command.WorkspaceKey : sessionWorkspaceKey;

                    // AllowDeleted is passed through, so deleted workspaces can be listed when the
                    // command asks. An unresolved workspace stops the command.
                    StiWorkspace workspace = StiKeyHelper.IsEmptyKey(argWorkspaceKey) ? null : StiWorkspaces.Table.Get(argWorkspaceKey, command.AllowDeleted, true);
                    if (command.MakeWrong().IsNull(workspace).IsNotRecognized("Workspace")) return;

                    // Listing another workspace needs a supervisor session or a core call.
                    if (command.MakeWrong().IsTrue(argWorkspaceKey != sessionWorkspaceKey && !isSupervisor && !context.IsCore)
                        .AccessDenied("You can fetch users only from your workspace!")) return;

                    // A null Index or Count passes, because comparing null with 0 is false. Only
                    // explicit negative values are rejected.
                    if (command.MakeWrong().IsTrue(command.Index < 0 & command.Index != null).IsNotCorrect("Index less zero")) return;

                    if (command.MakeWrong().IsTrue(command.Count < 0 & command.Count != null).IsNotCorrect("Count less zero")) return;

                    // Paging applies when either value is given: Index 0 with Count 20 pages,
                    // while both null returns everyone.
                    if ((command.Index == null) && (command.Count == null))
                    {
                        command.ResultUsers = StiUsers.Table.FetchAll(argWorkspaceKey, false, command.AllowDeleted);
                    }
                    else
                    {
                        command.ResultUsers = StiUsers.Table.FetchAll(argWorkspaceKey, false, command.AllowDeleted, command.Index, command.Count);
                    }

                    // Passwords are nulled on the returned objects before they leave the handler.
                    foreach (StiUser user in command.ResultUsers)
                    {
                        user.Password = null;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Returns the pending invitations to the session's workspace. A session without a
        /// workspace gets a "not recognized" failure.
        /// </summary>
        internal class FetchAllInvite : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.FetchAllInvite command = context.Command as StiUserCommands.FetchAllInvite;

                var sessionWorkspaceKey = SessionKey.Do(context.Command).WorkspaceKey;

                StiWorkspace workspace = StiKeyHelper.IsEmptyKey(sessionWorkspaceKey)
                    ? null
                    : StiWorkspaces.Table.Get(sessionWorkspaceKey);

                if (command.MakeWrong().IsNull(workspace).IsNotRecognized("Workspace")) return;

                try
                {
                    command.ResultInvitations = StiUserInvites.Table.FetchAll(workspace.Key);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Builds the mailing list: newsletter subscribers who are not guests, enabled and not
        /// expired. It skips user names containing a fixed substring, with a case-sensitive match.
        /// </summary>
        internal class FetchAllRecipients : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.FetchAllRecipients command = context.Command as StiUserCommands.FetchAllRecipients;

                try
                {
                    // Index and Count page the raw user list before filtering, so a page can hold
                    // fewer than Count recipients.
                    command.ResultRecipients = StiUsers.Table.FetchAll(command.Index, command.Count)
                    .Where(u => u.Newsletters && !u.IsGuest && u.Enabled && !u.Expired)
                    .Where(u => !u.UserName.Contains("stimulsoft"))
                    .Select(u =>
                        new StiUserData
                        {
                            DisplayName = u.GetDisplayName(),
                            UserName = u.UserName,
                            SubscriptionKey = GetSubscription.GetUserSubscription(u.Key)?.Key
                        }
                    ).ToList();
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Lists every user on the server, optionally with deleted ones, with the password field
        /// nulled on each returned object.
        /// </summary>
        internal class FetchAllAtServer : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.FetchAllAtServer command = context.Command as StiUserCommands.FetchAllAtServer;
                try
                {
                    command.ResultUsers = StiUsers.Table.FetchAll(command.AllowDeleted);

                    foreach (StiUser user in command.ResultUsers)
                    {
                        user.Password = null;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Deletes a user found by name or key. It keeps at least one supervisor on the server and
        /// one administrator or supervisor per workspace. Depending on AllowMoveToRecycleBin it
        /// either only marks the user deleted or removes the record too.
        /// </summary>
        internal class Delete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Delete command = context.Command as StiUserCommands.Delete;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.UserName) && StiKeyHelper.IsEmptyKey(command.UserKey)).IsNotSpecified("UserName (Email) or UserKey")) return;
                    StiUser user = null;
                    // The name wins when both are given. AllowMoveToRecycleBin is also passed to
                    // the lookup.
                    if (!string.IsNullOrWhiteSpace(command.UserName))
                        user = StiUsers.Table.GetByName(command.UserName, true, command.AllowMoveToRecycleBin);
                    else if (!StiKeyHelper.IsEmptyKey(command.UserKey))
                        user = StiUsers.Table.GetByKey(command.UserKey, true, command.AllowMoveToRecycleBin);

                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    if (command.IsDenied(user, context.IsCore, "You can delete a user only from your workspace!")) return;

                    // The server-wide count of users with this user's role is used when the user
                    // is a supervisor. A count of 1 blocks deletion.
                    if (command.MakeWrong().IsTrue(user.IsSupervisor && StiUsers.Table.CountByRole(user.RoleKey, true) == 1)
                        .Get(StiNotice.AuthCantDeleteLastSupervisorUser())) return;

                    // Worked case: 0 supervisors and 1 administrator in the workspace gives 1, so
                    // that administrator cannot be deleted. With 2 administrators the sum is 2 and
                    // deletion is allowed.
                    var countSupervisors = StiUsers.Table.CountByRole("Supervisor", user.WorkspaceKey);
                    var countAdministrators = StiUsers.Table.CountByRole("Administrator", user.WorkspaceKey);
                    var lastAdministrator = (countSupervisors + countAdministrators) == 1;

                    if (command.MakeWrong().IsTrue(user.IsAdministrator && lastAdministrator)
                        .Get(StiNotice.AuthCantDeleteLastAdministratorUser())) return;

                    if (command.MakeWrong().IsTrue(user.IsSupervisor && !SessionKey.Do(context.Command).User.IsSupervisor)
                        .Get(StiNotice.AccessDenied("You cannot delete a supervisor if you not a supervisor!"))) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot delete user in the disabled workspace!")) return;

                    // The session's user key is compared with the command's UserKey.
                    string uk = SessionKey.Do(context.Command).UserKey;
                    if (command.MakeWrong().IsTrue(uk != null && uk == command.UserKey).Get(StiNotice.AuthCantDeleteHimselfUser())) return;

                    // Recycle-bin deletion only stamps Deleted in UTC and saves, so Restore can
                    // undo it.
                    if (command.AllowMoveToRecycleBin)
                    {
                        user.Deleted = DateTime.UtcNow;
                        StiUsers.Table.Save(user);
                    }
                    else
                    {
                        // The deletion time is saved and the log entry written before the record
                        // is removed, by name when a name was given, otherwise by key.
                        user.Deleted = DateTime.UtcNow;
                        StiUsers.Table.Save(user);
                        if (!string.IsNullOrWhiteSpace(command.UserName))
                        {
                            StiWorkspaceLogHelper.User.Delete(user);
                            StiUsers.Table.DeleteByName(command.UserName.Trim());
                        }
                        else if (!StiKeyHelper.IsEmptyKey(command.UserKey))
                        {
                            StiWorkspaceLogHelper.User.Delete(user);
                            StiUsers.Table.DeleteByKey(command.UserKey);
                        }
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #region Subscribe/Unsubscribe

        /// <summary>
        /// Turns on newsletters for a name. An unknown name gets a new account and workspace, with
        /// a generated password e-mailed to it.
        /// </summary>
        internal class Subscribe : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Subscribe command = context.Command as StiUserCommands.Subscribe;

                try
                {
                    var user = StiUsers.Table.GetByName(command.UserName, false);

                    if (user == null)
                    {
                        // The generated key becomes the new account's workspace key and is later
                        // used to find that workspace.
                        var userKey = StiKeyHelper.GenerateKey();
                        // The password is the first seven characters of another generated key, in
                        // upper case.
                        var password = StiKeyHelper.GenerateKey().Substring(0, 7).ToUpperInvariant();

                        // activation false and sendWelcomeEmail false: no activation record is
                        // created here, and only the subscription e-mail below is sent.
                        var result = StiUserCommandExecutors.SignUp.UserSignUp(context, command.FirstName, command.LastName, command.UserName,
                            password, userKey, null, out user, false, null, null, false, "Subscribtion");

                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                            return;

                        // The stored record is read back by name before the flag is set and saved.
                        user = StiUsers.Table.GetByName(command.UserName, false);
                        user.Newsletters = true;
                        StiUsers.Table.Save(user);

                        // The workspace is looked up with the same key that was passed to sign-up
                        // as the workspace key.
                        var workspace = StiWorkspaces.Table.Get(userKey);
                        workspace.IsNewsletters = true;
                        StiWorkspaces.Table.Save(workspace);

                        context.Emails.SendSubscribeNewsletters(user, password);
                    }
                    else
                    {
                        // An existing user is saved only when the flag actually changes.
                        if (!user.Newsletters)
                        {
                            user.Newsletters = true;
                            StiUsers.Table.Save(user);
                        }
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Turns newsletters off for the user who owns the given subscription key.
        /// </summary>
        internal class Unsubscribe : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Unsubscribe command = context.Command as StiUserCommands.Unsubscribe;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.SubscriptionKey).IsNotCorrect("SubscriptionKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.SubscriptionKey).IsNotSpecified("SubscriptionKey")) return;

                    var subscribe = StiUserSubscriptions.Table.Get(command.SubscriptionKey);
                    if (command.MakeWrong().IsNull(subscribe).IsNotFound("Subscription")) return;

                    var user = StiUsers.Table.Get(subscribe.UserKey);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    user.Newsletters = false;
                    StiUsers.Table.Save(user);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Turns newsletters off for each named user. Blank or unknown names are skipped, and a
        /// user is saved only when the flag was on.
        /// </summary>
        internal class UnsubscribeSendPulse : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.UnsubscribeSendPulse command = context.Command as StiUserCommands.UnsubscribeSendPulse;

                try
                {
                    foreach (string userName in command.UserNames)
                    {
                        if (!string.IsNullOrWhiteSpace(userName))
                        {
                            StiUser user = StiUsers.Table.GetByName(userName, false);
                            if (user != null)
                            {
                                if (user.Newsletters)
                                {
                                    user.Newsletters = false;
                                    StiUsers.Table.Save(user);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #endregion

        #region Password

        /// <summary>
        /// Changes a password after verifying the current one. The target is found by name, else by
        /// key, else it is the caller.
        /// </summary>
        internal class ChangePassword : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.ChangePassword command = context.Command as StiUserCommands.ChangePassword;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;

                    StiUser user = SessionKey.Do(context.Command).User;

                    StiUser changingUser = null;
                    // The name takes priority over the key. With neither, the caller's own account
                    // is changed.
                    if (!string.IsNullOrWhiteSpace(command.UserName))
                        changingUser = StiUsers.Table.GetByName(command.UserName, false);
                    else if (!StiKeyHelper.IsEmptyKey(command.UserKey))
                        changingUser = StiUsers.Table.GetByKey(command.UserKey, false);
                    else
                        changingUser = user;

                    if (command.MakeWrong().IsNull(changingUser).IsNotFound("User")) return;

                    var isAnother = changingUser.Key != user.Key;
                    // Changing another account needs administrator rights or a core call.
                    if (command.MakeWrong().IsTrue(isAnother && !SessionKey.Do(context.Command).IsAdministrator && !context.IsCore).AccessDenied("Only administrator can change a new user!")) return;

                    // The current password is always required and is checked against the target's
                    // stored hash, also when an administrator changes another user.
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.CurrentPassword)).IsNotSpecified("CurrentPassword")) return;
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.NewPassword)).IsNotSpecified("NewPassword")) return;
                    if (command.MakeWrong().IsTrue(command.NewPassword.Length < StiPasswordOptions.MinPasswordLength).Get(StiNotice.AuthPasswordIsTooShort())) return;

                    if (command.MakeWrong().IsFalse(StiPasswordEncoderHelper.VerifyHashString(command.CurrentPassword, changingUser.Password))
                        .Get(StiNoticeIdent.IdentUserCurrentPasswordIsNotCorrect)) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("Only supervisor can change user password in the disabled workspace!")) return;

                    // The new hash is saved and a ChangePassword log entry written only after
                    // every check has passed.
                    changingUser.Password = StiPasswordEncoderHelper.GetHashString(command.NewPassword);

                    StiUsers.Table.Save(changingUser);

                    StiWorkspaceLogHelper.User.ChangePassword(changingUser);

                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Starts a password reset for an e-mail name. For a known user it stores a reset record,
        /// logs it and e-mails it. An unknown name still ends in success, so the reply doesn't show
        /// whether the account exists.
        /// </summary>
        internal class ResetPassword : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.ResetPassword command = context.Command as StiUserCommands.ResetPassword;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.UserName)).IsNotSpecified("UserName")) return;

                    // Spaces are stripped before validation and lookup, as in sign-up.
                    string userName = command.UserName.Replace(" ", "");

                    if (command.MakeWrong().IsFalse(StiEmailValidator.IsValid(userName)).Get(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress())) return;

                    if (command.MakeWrong().IsTrue(!SessionKey.Do(context.Command).IsSupervisor && !SessionKey.Do(context.Command).IsWorkspaceEnabled)
                        .AccessDenied("You cannot reset user password in the disabled workspace!")) return;


                    StiUser user = StiUsers.Table.GetByName(userName, true);
                    if (user != null)
                    {
                        StiUserResetPassword resetPassword = new StiUserResetPassword
                        {
                            UserKey = user.Key
                        };
                        StiUserResetPasswords.Table.Create(resetPassword);

                        StiWorkspaceLogHelper.User.ResetPassword(user);

                        context.Emails.SendResetPassword(user, resetPassword);
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Sets a new password from a reset key, returning the user's name.
        /// </summary>
        internal class ResetPasswordComplete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.ResetPasswordComplete command = context.Command as StiUserCommands.ResetPasswordComplete;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.NewPassword)).IsNotSpecified("NewPassword")) return;
                    // The new password's length is checked before the reset key is looked up.
                    if (command.MakeWrong().IsTrue(command.NewPassword.Length < StiPasswordOptions.MinPasswordLength).Get(StiNotice.AuthPasswordIsTooShort())) return;
                    if (command.MakeWrong().IsEmptyKey(command.ResetKey).IsNotSpecified("ResetKey")) return;

                    StiUserResetPassword resetPassword = StiUserResetPasswords.Table.Get(command.ResetKey);
                    if (command.MakeWrong().IsNull(resetPassword).IsNotFound("ResetKey")) return;
                    if (command.MakeWrong().IsEmptyKey(resetPassword.UserKey).IsNotFound("ResetKey.UserKey")) return;

                    StiUser user = StiUsers.Table.Get(resetPassword.UserKey);
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    user.Password = StiPasswordEncoderHelper.GetHashString(command.NewPassword);
                    StiUsers.Table.Save(user);

                    // The reset record is deleted after the new hash is saved, so each reset key
                    // works only once.
                    StiUserResetPasswords.Table.Delete(resetPassword);

                    command.ResultUserName = user.UserName;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }
        #endregion

        /// <summary>
        /// Brings back a user who was marked deleted. That user must be in the caller's workspace
        /// unless the caller is a supervisor or core, and the name must not be taken by another
        /// user.
        /// </summary>
        internal class Restore : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Restore command = context.Command as StiUserCommands.Restore;

                string userName = null;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.UserKey).IsNotCorrect("UserKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.UserKey).IsNotSpecified("UserKey")) return;

                    StiUser user = StiUsers.Table.Get(command.UserKey, true);
                    if (command.MakeWrong().IsNull(user).WithSpecifiedKeyIsNotFound("User")) return;
                    // A user whose Deleted is null was never deleted and is refused.
                    if (command.MakeWrong().IsNull(user.Deleted).Get("This user is not deleted!")) return;
                    userName = user.UserName;

                    if (command.MakeWrong().IsTrue(SessionKey.Do(context.Command).WorkspaceKey != user.WorkspaceKey && !SessionKey.Do(context.Command).IsSupervisor && !context.IsCore)
                        .AccessDenied("You can restore an user only from your workspace!")) return;

                    // The name is checked against other users with false as the second argument,
                    // so a new account under the same name blocks the restore.
                    if (command.MakeWrong().IsTrue(StiUsers.Table.ExistsByName(user.UserName, false)).Get(StiNotice.AuthUserNameAlreadyExists())) return;

                    user.Deleted = null;
                    StiUsers.Table.Save(user);

                    StiWorkspaceLogHelper.User.Restore(user);

                    command.ResultUser = user;
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                // The success result carries the restored user's name.
                command.MakeFine(userName, true);
            }
        }

        internal class Destroy : StiCommandExecutor
        {
            /// <summary>
            /// Every call ends with access denied and returns at once.
            /// </summary>
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Destroy command = context.Command as StiUserCommands.Destroy;
                command.MakeWrong(StiNotice.AccessDenied(), true); //do not remove and not modify!
                return;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.Password)).IsNotSpecified("Password")) return;

                    StiUser user = SessionKey.Do(context.Command).User;
                    if (command.MakeWrong().IsNull(user).IsNotFound("User")) return;

                    var correctPassword = StiPasswordEncoderHelper.VerifyHashString(command.Password, user.Password);
                    if (command.MakeWrong().IsFalse(correctPassword).IsNotCorrect("Password")) return;

                    var countDevelopersOwner = StiUsers.Table.CountByDeveloperOwner(user.WorkspaceKey);
                    var isOwner = (user.DeveloperRole & StiDeveloperRole.Owner) > 0;

                    if (isOwner && countDevelopersOwner == 1)
                        DeleteWorkspace(user);
                    else
                        DeleteUser(user);

                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            private static void DeleteUser(StiUser user)
            {
                var bytes = StiBytesToStringConverter.ConvertStringToBytes(GetInfo.GetUserJson(user).ToString());
                StiEmailWorker.SendSystemEmail("info@vendor.example", "User was deleted by itself", "User: " + user.UserName, bytes, "user-info");

                user.Deleted = DateTime.UtcNow;
                StiUsers.Table.Save(user);

                StiUsers.Table.DeleteByKey(user.Key); //Delete directly
            }

            private static void DeleteWorkspace(StiUser user)
            {
                var workspace = StiWorkspaces.Table.Get(user.WorkspaceKey);

                var bytes = StiBytesToStringConverter.ConvertStringToBytes(GetInfo.GetWorkspaceJson(workspace).ToString());
                StiEmailWorker.SendSystemEmail("info@vendor.example", "Workspace was deleted by user", "User: " + user.UserName + ", Workspace: " + workspace.Name, bytes, "workspace-info");

                workspace.Deleted = DateTime.UtcNow;
                StiWorkspaces.Table.Save(workspace);

                StiWorkspaces.Table.Delete(workspace); //Delete directly
            }
        }

        #region Workspaces

        /// <summary>
        /// Invites an e-mail name into the caller's workspace. The caller must be a developer
        /// owner, and a free user seat is needed unless the caller is a supervisor. The invite is
        /// stored, logged and e-mailed.
        /// </summary>
        internal class Invite : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.Invite command = context.Command as StiUserCommands.Invite;

                try
                {
                    if (command.MakeWrong().IsTrue(string.IsNullOrWhiteSpace(command.UserName)).IsNotSpecified("UserName")) return;

                    // Spaces are stripped before validation, and the stripped name is what gets
                    // stored in the invite.
                    string userName = command.UserName.Replace(" ", "");

                    var workspace = SessionKey.Do(context.Command).Workspace;

                    if (command.MakeWrong().IsFalse(StiEmailValidator.IsValid(userName)).Get(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress())) return;

                    var worker = SessionKey.Do(context.Command).User;
                    var workspaceKey = worker.WorkspaceKey;

                    // Only accounts with the Owner flag may invite. The refusal is reported with a
                    // "not found" notice.
                    if (command.MakeWrong().IsTrue((worker.DeveloperRole & StiDeveloperRole.Owner) == 0)
                        .IsNotFound("Only owner user can invite a new user into a workspace.")) return;

                    if (!SessionKey.Do(context.Command).IsSupervisor && command.MakeWrong().IsTrue(!StiUsersLimit.IsAllowedNewUser(workspaceKey, null)).Get(StiNoticeIdent.IdentUserCantCreateNewUser)) return;

                    StiUser user = StiUsers.Table.GetByName(userName);
                    // An existing account must belong to another workspace and be enabled. A new
                    // account needs no further check here.
                    if (user != null)
                    {
                        StiWorkspace uWorkspace = StiWorkspaces.Table.GetByKey(user.WorkspaceKey);
                        if (command.MakeWrong().IsTrue(workspaceKey == uWorkspace.Key).Get("User " + command.UserName + " is already in this Workspace!")) return;
                        if (command.MakeWrong().IsFalse(user.Enabled).Get("At this moment, you cannot invite " + command.UserName + " to your workspace.")) return;
                    }

                    StiUserInvite invite = new StiUserInvite
                    {
                        InviterUserName = worker.UserName,
                        UserName = userName,
                        ToWorkspaceKey = workspaceKey
                    };
                    StiUserInvites.Table.Create(invite);

                    StiWorkspaceLogHelper.User.Invite(userName, workspaceKey);

                    context.Emails.SendInvite(userName, invite);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Deletes a pending invite. The user who created it must be an owner, and the invite must
        /// target the session's workspace.
        /// </summary>
        internal class DeleteInvite : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.DeleteInvite command = context.Command as StiUserCommands.DeleteInvite;

                try
                {
                    if (command.MakeWrong().IsNotCorrectKey(command.InviteKey).IsNotCorrect("InviteKey")) return;
                    if (command.MakeWrong().IsEmptyKey(command.InviteKey).IsNotSpecified("InviteKey")) return;

                    StiUserInvite invite = StiUserInvites.Table.Get(command.InviteKey);
                    StiUser user = StiUsers.Table.GetByName(invite.InviterUserName);

                    if (command.MakeWrong().IsTrue((user.DeveloperRole & StiDeveloperRole.Owner) == 0)
                        .IsNotFound("Only owner user can delete the invite.")) return;

                    if (command.MakeWrong().IsTrue(invite != null && SessionKey.Do(context.Command).WorkspaceKey != invite.ToWorkspaceKey)
                        .AccessDenied("You can delete a invite only from your workspace!")) return;

                    StiUserInvites.Table.Delete(invite);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        /// <summary>
        /// Accepts an invite. An existing account is moved into the target workspace as a
        /// Developer, and its old workspace's content is moved along when that workspace becomes
        /// empty. For an unknown name a new account is created and its password e-mailed. The user
        /// is then signed in and the invite deleted.
        /// </summary>
        internal class InviteComplete : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                StiUserCommands.InviteComplete command = context.Command as StiUserCommands.InviteComplete;

                try
                {
                    // An empty key gets a message saying the invitation was removed.
                    if (command.MakeWrong().IsEmptyKey(command.InviteKey).Get("Your invitation has been removed!")) return;

                    StiUserInvite invite = StiUserInvites.Table.Get(command.InviteKey);
                    if (command.MakeWrong().IsNull(invite).IsNotFound("InviteKey")) return;

                    StiWorkspace workspace = StiWorkspaces.Table.GetByKey(invite.ToWorkspaceKey);
                    if (command.MakeWrong().IsNull(workspace).IsNotFound("Workspace")) return;

                    if (command.MakeWrong().IsEmptyKey(invite.UserName).IsNotFound("InviteKey.UserName")) return;
                    if (command.MakeWrong().IsFalse(StiEmailValidator.IsValid(invite.UserName)).Get(StiNotice.AuthUserNameShouldLookLikeAnEmailAddress())) return;

                    // The inviter must still be an owner when the invite is accepted, and the seat
                    // limit is checked again for non-supervisor sessions.
                    var inviter = StiUsers.Table.GetByName(invite.InviterUserName);
                    if (command.MakeWrong().IsTrue((inviter.DeveloperRole & StiDeveloperRole.Owner) == 0)
                        .IsNotFound("Only owner user can invite a new user into a workspace.")) return;

                    if (!SessionKey.Do(context.Command).IsSupervisor && command.MakeWrong().IsTrue(!StiUsersLimit.IsAllowedNewUser(inviter.WorkspaceKey, null)).Get(StiNoticeIdent.IdentUserCantCreateNewUser)) return;

                    StiUser user = StiUsers.Table.GetByName(invite.UserName, false);
                    if (user != null)
                    {
                        StiWorkspace oldWorkspace = StiWorkspaces.Table.GetByKey(user.WorkspaceKey);
                        // The moved user loses any Owner flag and becomes a plain Developer of the
                        // target workspace.
                        user.WorkspaceKey = invite.ToWorkspaceKey;
                        user.DeveloperRole = StiDeveloperRole.Developer;
                        StiUsers.Table.Save(user);

                        // Worked case: when the moved user was the last member of the old
                        // workspace, its items, orders and products move to the target and the old
                        // workspace is marked deleted. If other members remain, everything stays
                        // where it is.
                        if (StiUsers.Table.FetchAll(oldWorkspace.Key, false).Count == 0)
                        {
                            MoveItems(oldWorkspace, invite.ToWorkspaceKey);

                            MoveOrders(oldWorkspace.Key, invite.ToWorkspaceKey);

                            MoveProducts(oldWorkspace.Key, invite.ToWorkspaceKey);

                            oldWorkspace.Deleted = DateTime.UtcNow;
                            StiWorkspaces.Table.Save(oldWorkspace);
                        }
                    }
                    else
                    {
                        // Seven upper-case characters of a generated key become the password,
                        // which is e-mailed below.
                        var password = StiKeyHelper.GenerateKey().Substring(0, 7).ToUpperInvariant();
                        // Signing up into the inviting workspace gives role User when it already
                        // has users. activation false skips the activation e-mail.
                        StiAuthResult result = SignUp.UserSignUp(context, string.Empty, string.Empty, invite.UserName, password, workspace.Key, null,
                            out user, false, null, null, false, "InviteComplete");

                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice)) return;

                        user = StiUsers.Table.GetByName(invite.UserName, false);
                        // Developer replaces the Owner|Developer role that sign-up assigned, and
                        // newsletters are turned on.
                        user.DeveloperRole = StiDeveloperRole.Developer;
                        user.Newsletters = true;
                        StiUsers.Table.Save(user);

                        context.Emails.SendUserNamePassword(user, password);
                    }

                    // isAdminLogin true, with no version, device or machine name.
                    StiAuthResult result2 = StiUserCommandExecutors.Login.UserLogin(user, null, null, null, true);

                    if (command.MakeWrong().IsFalse(result2.ResultSuccess).Get(result2.ResultNotice)) return;
                    command.ResultSessionKey = result2.SessionKey;
                    command.ResultUserKey = result2.UserKey;
                    command.ResultWorkspaceKey = user.WorkspaceKey;
                    command.ResultSettings = StiUserSettingsStorages.Table.Get(result2.UserKey) ?? new StiUserSettings();

                    // The invite is deleted only after a successful login, so any earlier failure
                    // leaves it usable for another try.
                    StiUserInvites.Table.Delete(invite);
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Moves every item of the old workspace into the target, grouped under a new folder
            /// named after the old workspace. Worked case: a top-level report A and a folder F
            /// holding B end with A and F inside the new folder, while B keeps F as its parent.
            /// </summary>
            private static void MoveItems(StiWorkspace fromWorkspace, string toWorkspaceKey)
            {
                var items = StiItems.Table.FetchAllInWorkspace(fromWorkspace.Key, true, true, true);

                // With no items, no folder is created.
                if (items.Count > 0)
                {
                    var folderItem = new StiFolderItem
                    {
                        FolderKey = null,
                        Name = fromWorkspace.Name,
                        WorkspaceKey = toWorkspaceKey
                    };
                    StiItems.Table.Save(folderItem);

                    foreach (StiItem item in items)
                    {
                        // Only top-level items are put under the new folder, so nested items keep
                        // their existing parent folder.
                        if (StiKeyHelper.IsEmptyKey(item.FolderKey))
                            item.FolderKey = folderItem.Key;
                        item.WorkspaceKey = toWorkspaceKey;
                        item.Modified = DateTime.UtcNow;

                        StiItems.Table.Save(item);
                    }
                }
            }

            /// <summary>
            /// Moves each order of the old workspace by rewriting its workspace key and saving it.
            /// </summary>
            private static void MoveOrders(string fromWorkspaceKey, string toWorkspaceKey)
            {
                List<StiOrder> orders = StiOrders.Table.FetchAll(fromWorkspaceKey);
                foreach (StiOrder order in orders)
                {
                    order.WorkspaceKey = toWorkspaceKey;

                    StiOrders.Table.Save(order);
                }
            }

            /// <summary>
            /// Moves each developer product the same way, so the target workspace keeps the
            /// products' activation effects.
            /// </summary>
            private static void MoveProducts(string fromWorkspaceKey, string toWorkspaceKey)
            {
                List<StiDeveloperProduct> products = StiDeveloperProducts.Table.FetchAll(fromWorkspaceKey);
                foreach (StiDeveloperProduct product in products)
                {
                    product.WorkspaceKey = toWorkspaceKey;

                    StiDeveloperProducts.Table.Save(product);
                }
            }
        }
        #endregion

        #region GitHub authorization

        /// <summary>
        /// Links a GitHub id to an account, either the signed-in session's account or one confirmed
        /// by user name and password. The token's profile id must match the command's id.
        /// </summary>
        internal class AddLoginWithGitHub : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiUserCommands.AddLoginWithGitHub;
                try
                {
                    var userInfoList = StiAssotiateLoginHelper.GetGitHubUserInfoList(command.GitHubToken);
                    string gitHubId = userInfoList["id"];
                    if (userInfoList == null || String.IsNullOrEmpty(gitHubId) || gitHubId != command.GitHubId)
                    {
                        command.MakeWrong(StiNotice.AuthTokenIsNotCorrect(), true);
                        return;
                    }

                    //check is session key exist
                    if (!String.IsNullOrEmpty(command.SessionKey))
                    {
                        var result = AssociateBySessionKey(command.GitHubId, command.SessionKey);
                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                            return;
                    }
                    else
                    {
                        var result = AssociateByPassword(command.GitHubId, command.UserName, command.Password);
                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                            return;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Uses the same name and password checks and the same single notice as
            /// ServerAuthUserLogin, then stores the GitHub id on that account.
            /// </summary>
            private static StiAuthResult AssociateByPassword(string gitHubId, string userName, string password)
            {
                try
                {
                    StiUser user = null;

                    if (string.IsNullOrWhiteSpace(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthPasswordNotSpecified());

                    userName = userName.Replace(" ", "");
                    password = password.Replace(" ", "");
                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    user = StiUsers.Table.GetByName(userName, false);
                    if (user == null)
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (string.IsNullOrWhiteSpace(user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (!StiPasswordEncoderHelper.VerifyHashString(password, user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    user.GitHubId = gitHubId;

                    StiUsers.Table.Save(user);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }

                return StiAuthResult.MakeFine();
            }

            /// <summary>
            /// Removes the id from every account that holds it before linking it to the session's
            /// account, so one GitHub id ends up on one account. A session without a user gives
            /// "not recognized".
            /// </summary>
            private static StiAuthResult AssociateBySessionKey(string gitHubId, string sessionKey)
            {
                try
                {
                    var user = SessionKey.Do(sessionKey).User;

                    if (user != null)
                    {
                        RemoveOldAssociations(gitHubId);

                        user.GitHubId = gitHubId;
                        StiUsers.Table.Save(user);
                    }
                    else
                    {
                        return StiAuthResult.MakeWrong(StiNotice.IsNotRecognized("User"));
                    }
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }

                return StiAuthResult.MakeFine();
            }

            private static void RemoveOldAssociations(string gitHubId)
            {
                var users = StiUsers.Table.FetchAllByGitHubId(gitHubId);

                foreach (var user in users)
                {
                    user.GitHubId = string.Empty;
                    StiUsers.Table.Save(user);
                }
            }
        }

        /// <summary>
        /// Unlinks GitHub from the session's account by emptying its GitHubId. A session without a
        /// user gives "not recognized".
        /// </summary>
        internal class RemoveLoginWithGitHub : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiUserCommands.RemoveLoginWithGitHub;
                try
                {
                    var user = SessionKey.Do(command.SessionKey).User;

                    if (user != null)
                    {
                        user.GitHubId = string.Empty;
                        StiUsers.Table.Save(user);
                    }
                    else
                    {
                        command.MakeWrong(StiNotice.IsNotRecognized("User"), true);
                        return;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #endregion

        #region Google Authorisation

        /// <summary>
        /// Links a Google sign-in to an account. The e-mail from the token's profile is what gets
        /// stored in GoogleId.
        /// </summary>
        internal class AddLoginWithGoogle : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiUserCommands.AddLoginWithGoogle;
                try
                {
                    var userInfo = StiAssotiateLoginHelper.GetGoogleUserInfoList(command.Token);
                    // A token whose profile cannot be read, or has no e-mail, is rejected before
                    // either linking path runs.
                    if (userInfo == null || string.IsNullOrEmpty(userInfo["email"]))
                    {
                        command.MakeWrong(StiNotice.AuthTokenIsNotCorrect(), true);
                        return;
                    }

                    //check is session key exist
                    if (!string.IsNullOrEmpty(command.SessionKey))
                    {
                        var result = AssociateBySessionKey(userInfo["email"], command.SessionKey);
                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                            return;
                    }
                    else
                    {
                        // On the password path the token's e-mail must equal the submitted user
                        // name, so a token can only be linked to the matching account.
                        if(userInfo["email"] != command.UserName)
                        {
                            command.MakeWrong(StiNotice.AuthTokenIsNotCorrect(), true);
                            return;
                        }

                        var result = AssociateByPassword(userInfo["email"], command.UserName, command.Password);
                        if (command.MakeWrong().IsFalse(result.ResultSuccess).Get(result.ResultNotice))
                            return;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }

            /// <summary>
            /// Same checks and notice as ServerAuthUserLogin, then the Google e-mail is stored as
            /// GoogleId.
            /// </summary>
            private static StiAuthResult AssociateByPassword(string googleEmail, string userName, string password)
            {
                try
                {
                    StiUser user = null;

                    if (string.IsNullOrWhiteSpace(userName))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameNotSpecified());

                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthPasswordNotSpecified());

                    userName = userName.Replace(" ", "");
                    password = password.Replace(" ", "");
                    if (string.IsNullOrWhiteSpace(password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    user = StiUsers.Table.GetByName(userName, false);
                    if (user == null)
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (string.IsNullOrWhiteSpace(user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    if (!StiPasswordEncoderHelper.VerifyHashString(password, user.Password))
                        return StiAuthResult.MakeWrong(StiNotice.AuthUserNameOrPasswordIsNotCorrect());

                    user.GoogleId = googleEmail;

                    StiUsers.Table.Save(user);
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }

                return StiAuthResult.MakeFine();
            }

            /// <summary>
            /// Removes the e-mail from every account that holds it as GoogleId before linking it to
            /// the session's account, so the value ends up on one account only.
            /// </summary>
            private static StiAuthResult AssociateBySessionKey(string googleEmail, string sessionKey)
            {
                try
                {
                    var user = SessionKey.Do(sessionKey).User;

                    if (user != null)
                    {
                        RemoveOldAssociations(googleEmail);

                        user.GoogleId = googleEmail;
                        StiUsers.Table.Save(user);
                    }
                    else
                    {
                        return StiAuthResult.MakeWrong(StiNotice.IsNotRecognized("User"));
                    }
                }
                catch (Exception e)
                {
                    return StiAuthResult.MakeWrong(e.Message);
                }

                return StiAuthResult.MakeFine();
            }

            private static void RemoveOldAssociations(string googleEmail)
            {
                var users = StiUsers.Table.FetchAllByGoogleId(googleEmail);

                foreach (var user in users)
                {
                    user.GoogleId = string.Empty;
                    StiUsers.Table.Save(user);
                }
            }
        }

        /// <summary>
        /// Unlinks Google from the session's account by emptying its GoogleId. A session without a
        /// user gives "not recognized".
        /// </summary>
        internal class RemoveLoginWithGoogle : StiCommandExecutor
        {
            public override void RunCommand(StiCommandContext context)
            {
                var command = context.Command as StiUserCommands.RemoveLoginWithGoogle;
                try
                {
                    var user = SessionKey.Do(command.SessionKey).User;

                    if (user != null)
                    {
                        user.GoogleId = string.Empty;
                        StiUsers.Table.Save(user);
                    }
                    else
                    {
                        command.MakeWrong(StiNotice.IsNotRecognized("User"), true);
                        return;
                    }
                }
                catch (Exception e)
                {
                    command.MakeWrong(e, true);
                    return;
                }

                command.MakeFine(true);
            }
        }

        #endregion
    }
}
