namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Interface describes an object that supports the  property PrintIfEmpty.
    /// </summary>
	public interface IStiPrintIfEmpty
	{
        #region Methods
        /// <summary>
        /// Gets or sets a value indicating whether the object is printed if it is empty.
        /// </summary>
        bool PrintIfEmpty { get; set; }
        #endregion
	}
}
