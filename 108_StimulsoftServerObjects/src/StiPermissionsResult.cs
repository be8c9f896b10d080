/*
 * Carries the outcome of a permission check as an StiResult with added user and session keys,
 * built through the static factories: MakeFine sets ResultSuccess to true, and each MakeWrong
 * overload sets it to false and attaches a notice.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiPermissionsResult : StiResult
    {
        #region Properties       

        // UserKey
        public string UserKey { get; set; }

        // SessionKey
        public string SessionKey { get; set; }

        #endregion

        #region Static Methods

        public static StiPermissionsResult MakeWrong(StiNotice notice)
        {
            return new StiPermissionsResult { ResultSuccess = false, ResultNotice = notice };
        }

        /// <summary>
        /// The notice ident and message overloads both build their notice with StiNotice.Create,
        /// and no factory fills UserKey or SessionKey.
        /// </summary>
        public static StiPermissionsResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiPermissionsResult { ResultSuccess = false, ResultNotice = StiNotice.Create(noticeIdent) };
        }
        
        public static StiPermissionsResult MakeWrong(string message)
        {
            return new StiPermissionsResult { ResultSuccess = false, ResultNotice = StiNotice.Create(message) };
        }

        public static StiPermissionsResult MakeFine()
        {
            return new StiPermissionsResult { ResultSuccess = true };
        }

        #endregion
    }
}
