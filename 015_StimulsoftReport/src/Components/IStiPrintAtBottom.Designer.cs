namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the  property PrintAtBottom.
    /// </summary>
	public interface IStiPrintAtBottom
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value specifying how the bottom bound position printed.
        /// </summary>
        bool PrintAtBottom { get; set; }
        #endregion
	}
}
