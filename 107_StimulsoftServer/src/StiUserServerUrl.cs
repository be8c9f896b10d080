/*
 * Builds user-facing links under the configured core web URL. Activation, invitation and
 * password-reset links append a path segment and the record's key, while the login link is the
 * base URL itself.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
	public static class StiUserServerUrl
	{
        public static string UserActivation(StiUserActivation activation)
		{
			return StiUrl.Combine(StiServerConfig.Web.CoreUrl, "activate", activation.Key);
        }

        public static string UserInvite(StiUserInvite invite, string workspaceName)
        {
            // The workspace name is added as an extra path segment after the invite key.
            return StiUrl.Combine(StiServerConfig.Web.CoreUrl, "invite", invite.Key, workspaceName);
        }

        public static string UserResetPassword(StiUserResetPassword userResetPassword)
        {
            return StiUrl.Combine(StiServerConfig.Web.CoreUrl, "resetpassword", userResetPassword.Key);
        }

        public static string UserLogin()
        {
            return StiServerConfig.Web.CoreUrl;
        }
	}
}
