/*
 * Builds account emails for users. Each method starts from the user token set, adds the URL or
 * values its template needs, and renders through StiEmailCreator with sender specification off.
 */
using System.Linq;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiUserEmailCreator
    {
        #region Methods
        /// <summary>
        /// Uses the same tokens as CreateSubscribeNewslettersEmail; only the template type differs,
        /// and the password goes into the email as a token.
        /// </summary>
        public static StiEmail CreateUsernamePasswordEmail(StiUser user, string password)
        {
            var tokens = StiEmailUserTokenHelper.GetTokens(user).ToList();
            tokens.Add(new StiEmailToken("LOGIN-URL", StiUserServerUrl.UserLogin()));
            tokens.Add(new StiEmailToken("PASSWORD", password));

            return StiEmailCreator.CreateEmail(StiEmailTemplateType.UserUsernamePassword, user, tokens, false);
        }

        /// <summary>
        /// The invitee may have no account, so tokens come from a null user and the user-name
        /// overload is used, which means En localization and a null workspace key for the template.
        /// A workspace with no name yields an empty WORKSPACE token and an empty name in the invite
        /// URL.
        /// </summary>
        public static StiEmail CreateInviteEmail(string userName, StiUserInvite invite)
        {
            var workspaceName = StiWorkspaces.Table.Get(invite.ToWorkspaceKey).Name ?? "";

            var tokens = StiEmailUserTokenHelper.GetTokens(null).ToList();
            tokens.Add(new StiEmailToken("INVITE-URL", StiUserServerUrl.UserInvite(invite, workspaceName)));
            tokens.Add(new StiEmailToken("WORKSPACE", workspaceName));

            return StiEmailCreator.CreateEmail(StiEmailTemplateType.UserInvite, userName, tokens, false);
        }

        public static StiEmail CreateResetPasswordEmail(StiUser user, StiUserResetPassword userResetPassword)
        {
            var tokens = StiEmailUserTokenHelper.GetTokens(user).ToList();
            tokens.Add(new StiEmailToken("RESET-PASSWORD-URL", StiUserServerUrl.UserResetPassword(userResetPassword)));

            return StiEmailCreator.CreateEmail(StiEmailTemplateType.UserResetPassword, user, tokens, false);
        }

        public static StiEmail CreateSubscribeNewslettersEmail(StiUser user, string password)
        {
            var tokens = StiEmailUserTokenHelper.GetTokens(user).ToList();
            tokens.Add(new StiEmailToken("LOGIN-URL", StiUserServerUrl.UserLogin()));
            tokens.Add(new StiEmailToken("PASSWORD", password));

            return StiEmailCreator.CreateEmail(StiEmailTemplateType.UserSubscribeNewsletters, user, tokens, false);
        }

        public static StiEmail CreateSignUpEmail(StiUser user, StiUserActivation userActivation)
        {
            var tokens = StiEmailUserTokenHelper.GetTokens(user).ToList();
            tokens.Add(new StiEmailToken("ACTIVATE-URL", StiUserServerUrl.UserActivation(userActivation)));

            return StiEmailCreator.CreateEmail(StiEmailTemplateType.UserSignUp, user, tokens, false);
        }
        #endregion
    }
}
