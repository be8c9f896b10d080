namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the property PrintOn.
    /// </summary>
    public interface IStiPrintOn
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value that determines the cell output. 
        /// </summary>
        StiPrintOnType PrintOn { get; set; }
        #endregion
	}
}
