/*
 * Authentication outcome that adds user and session keys to the inherited success flag and notice.
 * Static factories build failed results from a notice, a notice identifier or a message, and build
 * successful results with or without a user key.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public class StiAuthResult : StiResult
    {
        #region Properties

        public string UserKey { get; set; }

        public string SessionKey { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the given notice as it is, while the other failure overloads build one through
        /// StiNotice.Create.
        /// </summary>
        public static StiAuthResult MakeWrong(StiNotice notice)
        {
            return new StiAuthResult
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }

        public static StiAuthResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiAuthResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(noticeIdent)
            };
        }

        public static StiAuthResult MakeWrong(string message)
        {
            return new StiAuthResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(message)
            };
        }

        public static StiAuthResult MakeFine()
        {
            return new StiAuthResult
            {
                ResultSuccess = true
            };
        }

        /// <summary>
        /// Only UserKey is filled in; SessionKey stays null in every factory here.
        /// </summary>
        public static StiAuthResult MakeFine(string userKey)
        {
            return new StiAuthResult
            {
                ResultSuccess = true,
                UserKey = userKey
            };
        }
        #endregion
    }
}
