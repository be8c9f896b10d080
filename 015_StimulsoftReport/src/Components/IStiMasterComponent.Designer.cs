namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines a master component of the subreport.
	/// </summary>
	public interface IStiMasterComponent
	{
        #region Methods
        /// <summary>
        /// Gets or sets a master component of the subreport.
        /// </summary>
        /// <value>A master component of the subreport.</value>
		StiComponent MasterComponent { get; set; }
        #endregion
	}
}
