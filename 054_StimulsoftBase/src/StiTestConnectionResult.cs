namespace Stimulsoft.Base
{
    /// <summary>
    /// The result of a connection test: success, or the notice that tells why it failed.
    /// </summary>
    public class StiTestConnectionResult
    {
        #region Properties
        public bool Success { get; }

        /// <summary>
        /// Null when the test succeeded.
        /// </summary>
        public StiNotice Notice { get; }
        #endregion

        #region Methods.static
        public static StiTestConnectionResult MakeFine()
        {
            return new StiTestConnectionResult(true, null);
        }

        public static StiTestConnectionResult MakeWrong(string message)
        {
            return new StiTestConnectionResult(false, StiNotice.Create(message));
        }
        #endregion

        #region Constructors
        public StiTestConnectionResult(bool success, StiNotice notice)
        {
            this.Success = success;
            this.Notice = notice;
        }
        #endregion
    }
}
