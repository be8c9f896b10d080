namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines properties, which allow affecting changeability of the object format.
    /// </summary>
	public interface IStiOnlyText
	{
        #region Methods
        /// <summary>
        /// Gets or sets value, which defines, which can be change format or cannot.
        /// </summary>
		bool OnlyText { get; set; }
        #endregion
	}
}
