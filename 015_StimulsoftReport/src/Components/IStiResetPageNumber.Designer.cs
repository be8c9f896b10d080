namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines the index of page reset after printing every container.
	/// </summary>
	public interface IStiResetPageNumber
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value, allowing discovering index of page reset after printing every container.
        /// </summary>
        bool ResetPageNumber { get; set; }
        #endregion
	}
}
