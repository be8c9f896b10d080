namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Interface describes an object that supports the  property ProcessAtEnd.
	/// </summary>
	public interface IStiProcessAtEnd
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value, which shows that the object should be processed at the end of the report.
        /// </summary>
		bool ProcessAtEnd { get; set; }
        #endregion
	}
}
