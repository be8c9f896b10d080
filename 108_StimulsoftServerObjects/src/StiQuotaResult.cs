using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{

    /// <summary>
    /// Containts information about the result of the quota. >
    /// </summary>
    public class StiQuotaResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets value that indicates successful operation.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets notice that contains information about operation.
        /// </summary>
        public StiNotice Notice { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// A wrong result always carries a notice, built from the one given or from the identifier.
        /// </summary>
        public static StiQuotaResult MakeWrong(StiNotice notice)
        {
            return new StiQuotaResult { Success = false, Notice = notice };
        }

        public static StiQuotaResult MakeWrong(StiNoticeIdent noticeIdent)
        {
            return new StiQuotaResult { Success = false, Notice = StiNotice.Create(noticeIdent) };
        }
        
        /// <summary>
        /// A fine result leaves Notice null, so callers should check Success before reading it.
        /// </summary>
        public static StiQuotaResult MakeFine()
        {
            return new StiQuotaResult { Success = true };
        }

        #endregion
    }
}
