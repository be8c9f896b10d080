namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines parameters of the object, which allow storing two names, including globalized.
    /// </summary> 
	public interface IStiGlobalizedName
	{
        #region Properties
        /// <summary>
        /// Gets or sets the globalized name of the object.
        /// </summary>
        /// <value>The globalized name of the object.</value>
		string GlobalizedName { get; set; }
        #endregion
	}
}
