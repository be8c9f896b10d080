namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the property PrintOnAllPages.
    /// </summary>
    public interface IStiPrintOnAllPages
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value that determines the cell output. 
        /// </summary>
        bool PrintOnAllPages { get; set; }

        #endregion
	}
}
