using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for using methods of email sender.
    /// </summary>
    public interface IStiEmailAccess
    {
        /// <summary>
        /// Sends a invitation by email.
        /// </summary>
        /// <param name="userName">The user name of the recipient.</param>
        /// <param name="invite">An object of the invitation.</param>
        StiTaskResult SendInvite(string userName, StiUserInvite invite);

        /// <summary>
        /// Sends a email for resettting user's password.
        /// </summary>
        /// <param name="user">An object of the User.</param>
        /// <param name="resetPassword">An object of the reset password.</param>
        StiTaskResult SendResetPassword(StiUser user, StiUserResetPassword resetPassword);

        /// <summary>
        /// Sends email for subscription to newsletters.
        /// </summary>
        /// <param name="user">An object of the User.</param>
        /// <param name="password">The password of the user.</param>
        /// <returns></returns>
        StiTaskResult SendSubscribeNewsletters(StiUser user, string password);

        /// <summary>
        /// Sends the email with a user name and password.
        /// </summary>
        /// <param name="userName">An object of the User.</param>
        /// <param name="password">The password of the user.</param>
        StiTaskResult SendUserNamePassword(StiUser userName, string password);

        /// <summary>
        /// Sends the email on a sign-up.
        /// </summary>
        /// <param name="user">An object of the User.</param>
        /// <param name="activateUserKey">The sign-up notification.</param>
        /// <returns></returns>
        StiTaskResult SendSignUp(StiUser user, StiUserActivation activateUserKey);
    }
}
