/*
 * Defines the user and account commands as nested classes of StiUserCommands. Each one fixes its
 * command identifier through Ident, states whether authentication is required and which permission
 * set applies, and carries plain request properties next to Result-prefixed properties grouped in
 * their own region. Most derive from StiAccountCommand; DeleteAllAnonymous,
 * DeleteAllExpiredActivations, DeleteAllNotActivated and GoogleSettings derive from StiCommand
 * directly, and FacebookLogin, GitHubLogin and GoogleLogin extend Login, inheriting its members
 * and constructor. Several flows come in pairs, such as Activate and ActivationComplete, Invite
 * and InviteComplete, and ResetPassword and ResetPasswordComplete, where the second command is
 * addressed by a key property rather than a user name.
 */
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    #region StiUserCommands
    /// <summary>
    /// Has no members of its own and only groups the command classes, which are referenced by
    /// qualified names such as StiUserCommands.Login, as the three provider login commands below do
    /// in their base clauses.
    /// </summary>
    internal static class StiUserCommands
    {
        /// <summary>
        /// Carries only a user name and a localization and overrides IsAuthRequired to false, so it
        /// does not depend on a session key being present.
        /// </summary>
        internal class Activate : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserActivate;

            public override bool IsAuthRequired => false;

            /// <summary>
            /// Returns null rather than a permission set, as do most commands here that set
            /// IsAuthRequired to false; GetSubscription is the one exception.
            /// </summary>
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string UserName { get; set; }
            public string Localization { get; set; }
            #endregion
        }

        /// <summary>
        /// Addressed by ActivationKey instead of a user name. Its results match Login's session,
        /// workspace, user, role, settings and Svr results but omit ResultLicenseKey and
        /// ResultMaster and add ResultSignUpSource, so code reading both must not assume the same
        /// result set.
        /// </summary>
        internal class ActivationComplete : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserActivationComplete;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string ActivationKey { get; set; }
            public string Localization { get; set; }
            /// <summary>
            /// MachineName also appears on SignUp and Login, so the three commands carry the same
            /// machine identification field.
            /// </summary>
            public string MachineName { get; set; }
            #endregion

            #region Properties.Result
            public string ResultSessionKey { get; set; }
            public string ResultWorkspaceKey { get; set; }
            public string ResultUserKey { get; set; }
            public StiRole ResultRole { get; set; }
            public StiUserSettings ResultSettings { get; set; }
            public string ResultSignUpSource { get; set; }
            public bool ResultSvr { get; set; }
            #endregion
        }

        /// <summary>
        /// Authentication depends on whether an inherited SessionKey is set, and UserName and
        /// Password travel alongside the provider fields, so the command can be sent with or
        /// without a session.
        /// </summary>
        internal class AddLoginWithFacebook : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserAddLoginWithFacebook;
            public override StiCommandPermissions Permissions => null;
            /// <summary>
            /// Evaluated on each read, so the answer follows SessionKey as it is at that moment: a
            /// non-empty key gives true, while a null or empty string gives false because
            /// string.IsNullOrEmpty treats both the same.
            /// </summary>
            public override bool IsAuthRequired => !string.IsNullOrEmpty(SessionKey);
            #endregion

            #region Properties
            public string UserName { get; set; }
            public string Password { get; set; }
            /// <summary>
            /// Both an auth code and a token field exist, together with the redirect URI; this
            /// class does not choose between them, it only carries whichever ones the sender fills.
            /// </summary>
            public string FacebookAuthCode { get; set; }
            public string FacebookToken { get; set; }
            public string FacebookRedirectUri { get; set; }
            public string Source { get; set; }
            #endregion

            #region Properties.Result
            /// <summary>
            /// Output of the linking step, named like the ResultFacebookId on FacebookLogin so both
            /// commands report the linked identity the same way.
            /// </summary>
            public string ResultFacebookId { get; set; }
            #endregion
        }

        /// <summary>
        /// Same authentication rule as AddLoginWithFacebook, but it carries a GitHubId input and no
        /// redirect URI field.
        /// </summary>
        internal class AddLoginWithGitHub : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserAddLoginWithGitHub;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => !string.IsNullOrEmpty(SessionKey);
            #endregion

            #region Properties
            public string UserName { get; set; }
            public string Password { get; set; }
            public string GitHubAuthCode { get; set; }
            public string GitHubToken { get; set; }
            public string GitHubId { get; set; }
            public string Source { get; set; }
            #endregion

            #region Properties.Result
            public string ResultGitHubId { get; set; }
            #endregion
        }

        /// <summary>
        /// The older Google linking shape: it takes an Email and a generic Token, and unlike
        /// AddLoginWithGoogleV2 it declares no result property, so the caller gets no Google
        /// identifier back.
        /// </summary>
        internal class AddLoginWithGoogle : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserAddLoginWithGoogle;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => !string.IsNullOrEmpty(SessionKey);
            #endregion

            #region Properties
            public string UserName { get; set; }
            public string Password { get; set; }
            public string Email { get; set; }
            public string Token { get; set; }
            #endregion
        }

        /// <summary>
        /// Mirrors AddLoginWithFacebook field for field, with Google auth code, token, redirect URI
        /// and a ResultGoogleId output, under its own Ident so it stays distinct from
        /// AddLoginWithGoogle.
        /// </summary>
        internal class AddLoginWithGoogleV2 : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserAddLoginWithGoogleV2;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => !string.IsNullOrEmpty(SessionKey);
            #endregion

            #region Properties
            public string UserName { get; set; }
            public string Password { get; set; }
            public string GoogleAuthCode { get; set; }
            public string GoogleToken { get; set; }
            public string GoogleRedirectUri { get; set; }
            public string Source { get; set; }
            #endregion

            #region Properties.Result
            public string ResultGoogleId { get; set; }
            #endregion
        }

        /// <summary>
        /// Takes no input and exposes only the boolean ResultValue, with IsAuthRequired false and a
        /// null Permissions value.
        /// </summary>
        internal class Any : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserAny;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties.Result
            public bool ResultValue { get; set; }
            #endregion
        }

        /// <summary>
        /// Needs the CommandProcessing permission set. Both UserKey and UserName are present for
        /// naming the account, and CurrentPassword is carried together with NewPassword.
        /// </summary>
        internal class ChangePassword : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserChangePassword;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Properties
            public string CurrentPassword { get; set; }
            public string NewPassword { get; set; }
            public string UserKey { get; set; }
            public string UserName { get; set; }
            #endregion
        }

        /// <summary>
        /// Implements IStiVersionCommand through its Version property and returns the user object
        /// as ResultUser.
        /// </summary>
        internal class Current : StiAccountCommand, IStiVersionCommand
        {
            #region Properties.override
            public override StiCommandIdent Ident => StiCommandIdent.UserCurrent;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion
            #region Properties.Version
            /// <summary>
            /// Satisfies IStiVersionCommand; Login and SignUp are the other classes here
            /// implementing that interface, each through a Version property of the same shape.
            /// </summary>
            public string Version { get; set; }
            #endregion
            #region Properties.Result
            public StiUser ResultUser { get; set; }
            #endregion
        }

        /// <summary>
        /// AdministratorOnly, and it names the user by UserKey or UserName, unlike Destroy, which
        /// needs only UserOrHigher and takes just a password.
        /// </summary>
        internal class Delete : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDelete;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            /// <summary>
            /// DefaultValue only records the default for tools and serializers that read the
            /// attribute and never assigns it, so the constructor must also set true; without it a
            /// new Delete would start with false.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowMoveToRecycleBin { get; set; }
            public string UserKey { get; set; }
            public string UserName { get; set; }
            #endregion

            public Delete()
            {
                // Keeps the runtime default equal to the attribute's declared true, so an object
                // that has just been built and one rebuilt from data that left the property out
                // both read true.
                AllowMoveToRecycleBin = true;
            }
        }

        /// <summary>
        /// One of three bulk cleanup commands, with DeleteAllExpiredActivations and
        /// DeleteAllNotActivated, that derive from StiCommand rather than StiAccountCommand, take
        /// no input and require SupervisorOnly.
        /// </summary>
        internal class DeleteAllAnonymous : StiCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDeleteAllAnonymous;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion
        }

        /// <summary>
        /// Same shape as DeleteAllAnonymous: no properties beyond its identifier and the
        /// SupervisorOnly permission set.
        /// </summary>
        internal class DeleteAllExpiredActivations : StiCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDeleteAllExpiredActivations;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion
        }

        /// <summary>
        /// Same shape as the other two bulk deletes; only Ident tells them apart.
        /// </summary>
        internal class DeleteAllNotActivated : StiCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDeleteAllNotActivated;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion
        }

        /// <summary>
        /// Removes one invitation by InviteKey, the same key type that InviteComplete takes, and
        /// requires AdministratorOnly.
        /// </summary>
        internal class DeleteInvite : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDeleteInvite;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public string InviteKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Addressed by UserParameterKey alone, with AdministratorOnly, matching the permission of
        /// FetchAllParameters and SaveParameter.
        /// </summary>
        internal class DeleteParameter : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDeleteParameter;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public string UserParameterKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Has no user key or name, only a Password, and requires UserOrHigher rather than
        /// AdministratorOnly.
        /// </summary>
        internal class Destroy : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserDestroy;
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties
            public string Password { get; set; }
            #endregion
        }

        /// <summary>
        /// Extends Login, so it inherits IsAuthRequired false, every Login request and result
        /// property, and the Login constructor, which means AuthType still starts as ServerAuth
        /// here unless the sender changes it.
        /// </summary>
        internal class FacebookLogin : StiUserCommands.Login
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFacebookLogin;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string FacebookAuthCode { get; set; }
            public string FacebookId { get; set; }
            public string FacebookToken { get; set; }
            public string FacebookRedirectUri { get; set; }
            #endregion

            #region Properties.Result
            /// <summary>
            /// Alongside the email itself, two separate flags report whether that address is
            /// already in use and whether it came back empty, so a caller can tell those cases
            /// apart.
            /// </summary>
            public string ResultFacebookEmail { get; set; }
            public bool ResultFacebookEmailIsUsed { get; set; }
            public bool ResultFacebookEmailIsEmpty { get; set; }
            public string ResultFacebookId { get; set; }
            public string ResultFacebookToken { get; set; }
            #endregion
        }

        /// <summary>
        /// AdministratorOnly and scoped by WorkspaceKey. Index and Count are nullable, so leaving
        /// them null is distinct from sending zero, unlike FetchAllRecipients, where they are plain
        /// ints that default to 0.
        /// </summary>
        internal class FetchAll : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFetchAll;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public bool AllowDeleted { get; set; }
            public string WorkspaceKey { get; set; }
            public int? Index { get; set; }
            public int? Count { get; set; }
            #endregion

            #region Properties.Result
            public System.Collections.Generic.List<StiUser> ResultUsers { get; set; }
            #endregion
        }

        /// <summary>
        /// Has no WorkspaceKey and requires SupervisorOnly rather than AdministratorOnly, keeping
        /// only the AllowDeleted filter from FetchAll.
        /// </summary>
        internal class FetchAllAtServer : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFetchAllAtServer;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion

            #region Properties
            public bool AllowDeleted { get; set; }
            #endregion

            #region Properties.Result
            public System.Collections.Generic.List<StiUser> ResultUsers { get; set; }
            #endregion
        }

        /// <summary>
        /// Takes no input and returns the invitations that DeleteInvite and InviteComplete address
        /// by key.
        /// </summary>
        internal class FetchAllInvite : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFetchAllInvite;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties.Result
            public System.Collections.Generic.List<StiUserInvite> ResultInvitations { get; set; }
            #endregion
        }

        /// <summary>
        /// Scoped by WorkspaceKey and returns StiUserParameter objects, the type SaveParameter
        /// writes.
        /// </summary>
        internal class FetchAllParameters : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFetchAllParameters;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public string WorkspaceKey { get; set; }
            #endregion

            #region Properties.Result
            public System.Collections.Generic.List<StiUserParameter> ResultUserParameters { get; set; }
            #endregion
        }

        /// <summary>
        /// Index and Count are non-nullable ints, so an unset request sends 0 for both; the result
        /// list holds StiUserData rather than StiUser.
        /// </summary>
        internal class FetchAllRecipients : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserFetchAllRecipients;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion

            #region Properties
            public int Index { get; set; }
            public int Count { get; set; }
            #endregion

            #region Properties.Result
            public System.Collections.Generic.List<StiUserData> ResultRecipients { get; set; }
            #endregion
        }

        /// <summary>
        /// Needs CommandProcessing and can name the user by key or by name. AllowDeleted is a plain
        /// bool, so it stays false unless the sender sets it.
        /// </summary>
        internal class Get : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGet;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Properties
            public bool AllowDeleted { get; set; }
            public string UserKey { get; set; }
            public string UserName { get; set; }
            #endregion

            #region Properties.Result
            public StiUser ResultUser { get; set; }
            #endregion
        }

        /// <summary>
        /// Results are nullable longs, so a result left null is distinct from a count of zero. The
        /// AllWorkspaces flag sits next to WorkspaceKey.
        /// </summary>
        internal class GetCount : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGetCount;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public bool AllowDeleted { get; set; }
            public bool AllWorkspaces { get; set; }
            public string WorkspaceKey { get; set; }
            #endregion

            #region Properties.Result
            public long? ResultCount { get; set; }
            public long? ResultToday { get; set; }
            #endregion
        }

        /// <summary>
        /// A Key goes in and a single string, ResultInfo, comes back; UserOrHigher is required.
        /// </summary>
        internal class GetInfo : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGetInfo;
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties
            public string Key { get; set; }
            #endregion

            #region Properties.Result
            public string ResultInfo { get; set; }
            #endregion
        }

        /// <summary>
        /// Key-addressed read of StiUserSettings, the same type SaveSettings carries and the
        /// activation, invite and login commands return.
        /// </summary>
        internal class GetSettings : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGetSettings;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Properties
            public string Key { get; set; }
            #endregion

            #region Properties.Result
            public StiUserSettings ResultSettings { get; set; }
            #endregion
        }

        /// <summary>
        /// The only class here that sets IsAuthRequired to false and still returns a non-null
        /// permission set, SupervisorOnly. Its ResultSubscriptionKey is the same kind of value
        /// Unsubscribe takes as input.
        /// </summary>
        internal class GetSubscription : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGetSubscription;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion

            #region Properties
            public string UserKey { get; set; }
            #endregion

            #region Properties.Result
            public string ResultSubscriptionKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Extends Login like FacebookLogin and inherits the same defaults, but has no redirect URI
        /// field, matching AddLoginWithGitHub.
        /// </summary>
        internal class GitHubLogin : StiUserCommands.Login
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGitHubLogin;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string GitHubAuthCode { get; set; }
            public string GitHubId { get; set; }
            public string GitHubToken { get; set; }
            #endregion

            #region Properties.Result
            public string ResultGitHubEmail { get; set; }
            public bool ResultGitHubEmailIsUsed { get; set; }
            public bool ResultGitHubEmailIsEmpty { get; set; }
            public string ResultGitHubId { get; set; }
            public string ResultGitHubToken { get; set; }
            #endregion
        }

        /// <summary>
        /// Extends Login and, like FacebookLogin, carries a redirect URI beside the auth code and
        /// token.
        /// </summary>
        internal class GoogleLogin : StiUserCommands.Login
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGoogleLogin;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string GoogleAuthCode { get; set; }
            public string GoogleId { get; set; }
            public string GoogleToken { get; set; }
            public string GoogleRedirectUri { get; set; }
            #endregion

            #region Properties.Result
            /// <summary>
            /// Same result layout as the other provider logins: the email, its in-use and empty
            /// flags, and the provider id and token.
            /// </summary>
            public string ResultGoogleEmail { get; set; }
            public bool ResultGoogleEmailIsUsed { get; set; }
            public bool ResultGoogleEmailIsEmpty { get; set; }
            public string ResultGoogleId { get; set; }
            public string ResultGoogleToken { get; set; }
            #endregion
        }

        /// <summary>
        /// Derives from StiCommand rather than StiAccountCommand and needs UserOrHigher; a Source
        /// string goes in and a single ResultBase string comes back.
        /// </summary>
        internal class GoogleSettings : StiCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserGoogleSettings;
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties
            public string Source { get; set; }
            #endregion

            #region Properties.Result
            public string ResultBase { get; set; }
            #endregion
        }

        /// <summary>
        /// Has no input or result properties; as with Sleep and WakeUp, only its identifier and the
        /// CommandProcessing permission set distinguish it.
        /// </summary>
        internal class Idle : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserIdle;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion
        }

        /// <summary>
        /// AdministratorOnly and names the invitee only by UserName; InviteComplete is the command
        /// that carries the resulting invite key.
        /// </summary>
        internal class Invite : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserInvite;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public string UserName { get; set; }
            #endregion
        }

        /// <summary>
        /// Needs no authentication and returns session, workspace and user keys plus settings, but
        /// unlike ActivationComplete and Login it declares no ResultRole.
        /// </summary>
        internal class InviteComplete : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserInviteComplete;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string InviteKey { get; set; }
            #endregion

            #region Properties.Result
            public string ResultSessionKey { get; set; }
            public string ResultWorkspaceKey { get; set; }
            public string ResultUserKey { get; set; }
            public StiUserSettings ResultSettings { get; set; }
            #endregion
        }

        /// <summary>
        /// Serves as the base for the three provider login commands, so any change to its
        /// properties, defaults or IsAuthRequired also reaches FacebookLogin, GitHubLogin and
        /// GoogleLogin.
        /// </summary>
        internal class Login : StiAccountCommand, IStiVersionCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserLogin;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => false;
            #endregion

            #region Properties
            /// <summary>
            /// The attribute only records ServerAuth as the default and does not assign it; the
            /// constructor does that assignment.
            /// </summary>
            [DefaultValue(StiServerAuthType.ServerAuth)]
            public StiServerAuthType AuthType { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string OAuthId { get; set; }
            public string Token { get; set; }
            public StiDevice Device { get; set; }
            public string MachineName { get; set; }
            public string WebDeviceId { get; set; }
            public string Source { get; set; }
            public string AdSource { get; set; }
            public string Localization { get; set; }
            /// <summary>
            /// Matches the value a bool field starts with, so no constructor assignment is needed,
            /// unlike AuthType.
            /// </summary>
            [DefaultValue(false)]
            public bool LoginAndActivateLicense { get; set; }
            #endregion

            #region Properties.Version
            public string Version { get; set; }
            #endregion

            #region Properties.Result
            /// <summary>
            /// The fullest result set in the file; ResultLicenseKey and ResultMaster appear only
            /// here and are therefore also available on the provider login commands.
            /// </summary>
            public string ResultSessionKey { get; set; }
            public string ResultWorkspaceKey { get; set; }
            public string ResultUserKey { get; set; }
            public StiRole ResultRole { get; set; }
            public StiUserSettings ResultSettings { get; set; }
            public string ResultLicenseKey { get; set; }
            public bool ResultSvr { get; set; }
            public bool ResultMaster { get; set; }
            #endregion

            public Login()
            {
                // Runs for Login and, through constructor chaining, for each derived provider
                // login, so all of them start with AuthType ServerAuth.
                AuthType = StiServerAuthType.ServerAuth;
            }
        }

        /// <summary>
        /// Sets Permissions to null but does not override IsAuthRequired, so it takes whatever
        /// StiAccountCommand returns.
        /// </summary>
        internal class Logout : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserLogout;
            public override StiCommandPermissions Permissions => null;
            #endregion
        }

        /// <summary>
        /// Requires UserOrHigher and returns only a new session key.
        /// </summary>
        internal class NewSession : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserNewSession;
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;
            #endregion

            #region Properties.Result
            public string ResultSessionKey { get; set; }
            #endregion
        }

        /// <summary>
        /// IsAuthRequired is always true here, unlike AddLoginWithFacebook, where it depends on
        /// SessionKey; the command declares no input of its own.
        /// </summary>
        internal class RemoveLoginWithFacebook : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserRemoveLoginWithFacebook;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => true;
            #endregion
        }

        /// <summary>
        /// Same fixed authentication rule and empty body as RemoveLoginWithFacebook, differing only
        /// in Ident.
        /// </summary>
        internal class RemoveLoginWithGitHub : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserRemoveLoginWithGitHub;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => true;
            #endregion
        }

        /// <summary>
        /// Same shape as the other two remove commands; there is a single remove command for Google
        /// although there are two add commands.
        /// </summary>
        internal class RemoveLoginWithGoogle : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserRemoveLoginWithGoogle;
            public override StiCommandPermissions Permissions => null;
            public override bool IsAuthRequired => true;
            #endregion
        }

        /// <summary>
        /// Needs no authentication and names the account only by UserName.
        /// </summary>
        internal class ResetPassword : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserResetPassword;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string UserName { get; set; }
            #endregion
        }

        /// <summary>
        /// Addressed by ResetKey with the NewPassword, and needs no authentication, so its result
        /// returns the user name that the key resolved to.
        /// </summary>
        internal class ResetPasswordComplete : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserResetPasswordComplete;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string ResetKey { get; set; }
            public string NewPassword { get; set; }
            #endregion

            #region Properties.Result
            public string ResultUserName { get; set; }
            #endregion
        }

        /// <summary>
        /// Takes only UserKey, not UserName as Delete also does, and returns the restored user as
        /// ResultUser.
        /// </summary>
        internal class Restore : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserRestore;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public string UserKey { get; set; }
            #endregion

            #region Properties.Result
            public StiUser ResultUser { get; set; }
            #endregion
        }

        /// <summary>
        /// Carries the full StiUser to store along with CurrentPassword, and returns the stored
        /// user as ResultUser, which may differ from the input object.
        /// </summary>
        internal class Save : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSave;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Properties
            public string CurrentPassword { get; set; }
            public StiUser User { get; set; }
            #endregion

            #region Properties.Result
            public StiUser ResultUser { get; set; }
            #endregion
        }

        /// <summary>
        /// Writes a single StiUserParameter; AdministratorOnly, like the other parameter commands.
        /// </summary>
        internal class SaveParameter : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSaveParameter;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Properties
            public StiUserParameter UserParameter { get; set; }
            #endregion
        }

        /// <summary>
        /// Carries only the settings object; the target user is not named by any property of this
        /// class.
        /// </summary>
        internal class SaveSettings : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSaveSettings;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Properties
            public StiUserSettings Settings { get; set; }
            #endregion
        }

        /// <summary>
        /// Needs no authentication and implements IStiVersionCommand. Its two boolean results
        /// report whether activation goes by email and whether a login is possible, so the caller
        /// can choose between ActivationComplete and Login next.
        /// </summary>
        internal class SignUp : StiAccountCommand, IStiVersionCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSignUp;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string Localization { get; set; }
            public string MachineName { get; set; }
            public string Source { get; set; }
            public string AdSource { get; set; }
            public string WebDeviceId { get; set; }
            #endregion

            #region Properties.Version
            public string Version { get; set; }
            #endregion

            #region Properties.Result
            public string ResultUserKey { get; set; }
            public bool ResultActivationByEmail { get; set; }
            public bool ResultLoginPossible { get; set; }
            #endregion
        }

        /// <summary>
        /// No input or result, only its identifier and CommandProcessing, as with Idle and WakeUp.
        /// </summary>
        internal class Sleep : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSleep;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion
        }

        /// <summary>
        /// Needs no authentication and carries name fields plus AdSource, but no password, unlike
        /// SignUp.
        /// </summary>
        internal class Subscribe : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserSubscribe;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string UserName { get; set; }
            public string AdSource { get; set; }
            #endregion
        }

        /// <summary>
        /// Addressed by SubscriptionKey alone with no authentication, the kind of key
        /// GetSubscription returns.
        /// </summary>
        internal class Unsubscribe : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserUnsubscribe;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public string SubscriptionKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Takes a list of user names instead of a single key and needs no authentication.
        /// </summary>
        internal class UnsubscribeSendPulse : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserUnsubscribeSendPulse;
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Properties
            public System.Collections.Generic.List<string> UserNames { get; set; }
            #endregion
        }

        /// <summary>
        /// Last of the three bodiless CommandProcessing commands, together with Idle and Sleep.
        /// </summary>
        internal class WakeUp : StiAccountCommand
        {
            #region Properties.Override
            public override StiCommandIdent Ident => StiCommandIdent.UserWakeUp;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion
        }
    }
    #endregion
}
