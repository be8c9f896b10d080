/*
 * Defines result objects for linking external accounts and for signing in through them. Each class
 * offers static factories. The MakeWrong variants set ResultSuccess to false and attach a notice,
 * given directly, built from a message, or, for the sign-in results, built from a notice ident.
 * MakeFine sets ResultSuccess to true with the account id or a user key. Properties that no
 * factory sets, such as the e-mail flags and tokens, stay at their defaults until assigned.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Services;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region AccountResults
    #region StiAddFacebookResult
    /// <summary>
    /// Result of adding a Facebook link; FacebookId is the one property it adds.
    /// </summary>
    public class StiAddFacebookResult : StiResult
    {
        #region Properties
        public string FacebookId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Failure with a ready notice; FacebookId stays null.
        /// </summary>
        public static StiAddFacebookResult MakeWrong(StiNotice notice)
        {
            return new StiAddFacebookResult { ResultSuccess = false, ResultNotice = notice };
        }

        /// <summary>
        /// This overload keeps the id next to the failure notice.
        /// </summary>
        public static StiAddFacebookResult MakeWrong(StiNotice notice, string facebookId)
        {
            return new StiAddFacebookResult { ResultSuccess = false, ResultNotice = notice, FacebookId = facebookId };
        }

        /// <summary>
        /// Wraps a plain message in a notice through StiNotice.Create.
        /// </summary>
        public static StiAddFacebookResult MakeWrong(string message)
        {
            return new StiAddFacebookResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        /// <summary>
        /// No notice is set on success, so ResultNotice keeps its default.
        /// </summary>
        public static StiAddFacebookResult MakeFine(string facebookId)
        {
            return new StiAddFacebookResult { ResultSuccess = true, FacebookId = facebookId };
        }
        #endregion
    }
    #endregion

    #region StiAddGitHubResult
    /// <summary>
    /// Same shape as the Facebook result, keyed by GitHubId.
    /// </summary>
    public class StiAddGitHubResult : StiResult
    {
        #region Properties
        public string GitHubId { get; set; }
        #endregion

        #region Methods
        public static StiAddGitHubResult MakeWrong(StiNotice notice)
        {
            return new StiAddGitHubResult { ResultSuccess = false, ResultNotice = notice };
        }

        /// <summary>
        /// Failure that carries the GitHub id along with the notice.
        /// </summary>
        public static StiAddGitHubResult MakeWrong(StiNotice notice, string gitHubId)
        {
            return new StiAddGitHubResult { ResultSuccess = false, ResultNotice = notice, GitHubId = gitHubId };
        }

        public static StiAddGitHubResult MakeWrong(string message)
        {
            return new StiAddGitHubResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        /// <summary>
        /// Success result whose only added value is the GitHub id.
        /// </summary>
        public static StiAddGitHubResult MakeFine(string gitHubId)
        {
            return new StiAddGitHubResult { ResultSuccess = true, GitHubId = gitHubId };
        }
        #endregion
    }
    #endregion

    #region StiAddGoogleResult
    /// <summary>
    /// Google counterpart with the same four factories, keyed by GoogleId.
    /// </summary>
    public class StiAddGoogleResult : StiResult
    {
        #region Properties
        public string GoogleId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Failure with a ready notice; GoogleId stays null.
        /// </summary>
        public static StiAddGoogleResult MakeWrong(StiNotice notice)
        {
            return new StiAddGoogleResult { ResultSuccess = false, ResultNotice = notice };
        }

        public static StiAddGoogleResult MakeWrong(StiNotice notice, string googleId)
        {
            return new StiAddGoogleResult { ResultSuccess = false, ResultNotice = notice, GoogleId = googleId };
        }

        public static StiAddGoogleResult MakeWrong(string message)
        {
            return new StiAddGoogleResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        public static StiAddGoogleResult MakeFine(string googleId)
        {
            return new StiAddGoogleResult { ResultSuccess = true, GoogleId = googleId };
        }
        #endregion
    }
    #endregion

    #region StiFacebookAuthResult
    /// <summary>
    /// Sign-in result with no access modifier, so it is internal to its assembly. Beside the
    /// Facebook id, e-mail and token it holds the FacebookEmailIsUsed and FacebookEmailIsEmpty
    /// flags and the user and session keys.
    /// </summary>
    class StiFacebookAuthResult : StiResult
    {
        #region Properties
        public string FacebookEmail { get; set; }

        public bool FacebookEmailIsUsed { get; set; }

        public bool FacebookEmailIsEmpty { get; set; }

        public string FacebookId { get; set; }

        public string FacebookToken { get; set; }

        public string UserKey { get; set; }

        public string SessionKey { get; set; }
        #endregion

        #region Methods
        public static StiFacebookAuthResult MakeWrong(StiNotice notice)
        {
            return new StiFacebookAuthResult { ResultSuccess = false, ResultNotice = notice };
        }

        /// <summary>
        /// Builds the notice from a StiNoticeIdent instead of a message.
        /// </summary>
        public static StiFacebookAuthResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiFacebookAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(noticeIdent) };
        }

        public static StiFacebookAuthResult MakeWrong(string message)
        {
            return new StiFacebookAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        /// <summary>
        /// Success with no user key; UserKey stays null until assigned.
        /// </summary>
        public static StiFacebookAuthResult MakeFine()
        {
            return new StiFacebookAuthResult { ResultSuccess = true };
        }

        /// <summary>
        /// Success carrying the user key.
        /// </summary>
        public static StiFacebookAuthResult MakeFine(string userKey)
        {
            return new StiFacebookAuthResult { ResultSuccess = true, UserKey = userKey };
        }
        #endregion
    }
    #endregion

    #region StiGitHubAuthResult
    /// <summary>
    /// GitHub sign-in result, internal like the Facebook one, with the matching e-mail flags and
    /// keys.
    /// </summary>
    class StiGitHubAuthResult : StiResult
    {
        #region Properties
        public string GitHubEmail { get; set; }

        public bool GitHubEmailIsUsed { get; set; }

        public bool GitHubEmailIsEmpty { get; set; }

        public string GitHubId { get; set; }

        public string GitHubToken { get; set; }

        public string UserKey { get; set; }

        public string SessionKey { get; set; }
        #endregion


        #region Methods
        public static StiGitHubAuthResult MakeWrong(StiNotice notice)
        {
            return new StiGitHubAuthResult { ResultSuccess = false, ResultNotice = notice };
        }

        /// <summary>
        /// Notice created from an ident, as in the Facebook sign-in result.
        /// </summary>
        public static StiGitHubAuthResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiGitHubAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(noticeIdent) };
        }

        public static StiGitHubAuthResult MakeWrong(string message)
        {
            return new StiGitHubAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        public static StiGitHubAuthResult MakeFine()
        {
            return new StiGitHubAuthResult { ResultSuccess = true };
        }

        public static StiGitHubAuthResult MakeFine(string userKey)
        {
            return new StiGitHubAuthResult { ResultSuccess = true, UserKey = userKey };
        }
        #endregion
    }
    #endregion

    #region StiGoogleAuthResult
    /// <summary>
    /// Google sign-in result; unlike the other two sign-in results it has no EmailIsUsed flag, only
    /// GoogleEmailIsEmpty.
    /// </summary>
    class StiGoogleAuthResult : StiResult
    {
        #region Properties
        public string GoogleEmail { get; set; }

        public bool GoogleEmailIsEmpty { get; set; }

        public string GoogleId { get; set; }

        public string GoogleToken { get; set; }

        public string UserKey { get; set; }

        public string SessionKey { get; set; }
        #endregion

        #region Methods
        public static StiGoogleAuthResult MakeWrong(StiNotice notice)
        {
            return new StiGoogleAuthResult { ResultSuccess = false, ResultNotice = notice };
        }

        public static StiGoogleAuthResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiGoogleAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(noticeIdent) };
        }

        public static StiGoogleAuthResult MakeWrong(string message)
        {
            return new StiGoogleAuthResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        /// <summary>
        /// Success with every added property left unset.
        /// </summary>
        public static StiGoogleAuthResult MakeFine()
        {
            return new StiGoogleAuthResult { ResultSuccess = true };
        }

        public static StiGoogleAuthResult MakeFine(string userKey)
        {
            return new StiGoogleAuthResult { ResultSuccess = true, UserKey = userKey };
        }
        #endregion
    }
    #endregion
    #endregion
}
