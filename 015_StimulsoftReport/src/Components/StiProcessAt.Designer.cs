namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Specifies the way to launch subreports.
	/// </summary>
	public enum StiProcessAt
	{
        #region Fields
		/// <summary>
		/// Use the default mode.
		/// </summary>
		None,

        /// <summary>
        /// Launch a subreport at the end of all the reports only.
        /// </summary>
		EndOfReport,

        /// <summary>
        /// Launch a subreport at the end of every page.
        /// </summary>
		EndOfPage
        #endregion
	}
}
