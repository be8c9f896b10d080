namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The outcome of logging an error of an expression.
    /// </summary>
    public sealed class StiExpressionLogResult
    {
        #region Properties
        /// <summary>
        /// Gets a value which, when true, means that all errors are passed on, so the caller
        /// throws the error again after logging it.
        /// </summary>
        public bool IsAll { get; }
        #endregion

        #region Constructors
        public StiExpressionLogResult(bool isAll)
        {
            this.IsAll = isAll;
        }
        #endregion
    }
}
