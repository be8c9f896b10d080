namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Interface describes an object that supports the  property ProcessAt.
	/// </summary>
	public interface IStiProcessAt
	{
        #region Methods
        /// <summary>
        /// Receives or sets a value of the expression, which shows during what time a subreport should be executed.
        /// </summary>
		StiProcessAt ProcessAt { get; set; }
        #endregion
	}
}
