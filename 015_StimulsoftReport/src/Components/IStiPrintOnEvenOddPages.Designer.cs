namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the  property PrintOnEvenOddPages.
    /// </summary>
	public interface IStiPrintOnEvenOddPages
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value that determines the cell output. 
        /// </summary>
        StiPrintOnEvenOddPagesType PrintOnEvenOddPages { get; set; }
        #endregion
	}
}
