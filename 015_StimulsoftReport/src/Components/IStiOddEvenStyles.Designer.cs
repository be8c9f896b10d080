namespace Stimulsoft.Report.Components
{
    public interface IStiOddEvenStyles
    {
        #region Properties
        /// <summary>
        /// Gets or sets a style name for even lines.
        /// </summary>
        /// <value>A style name for even lines.</value>
		string EvenStyle { get; set; }
		
        /// <summary>
        /// Gets or sets a style name for odd lines.
        /// </summary>
        /// <value>A style name for odd lines.</value>
		string OddStyle { get; set; }
        #endregion
    }
}
