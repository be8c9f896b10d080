namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines parameters of the component, which allow affecting its displacement on the page.
	/// </summary>
	public interface IStiShift
	{
        #region Properties
        /// <summary>
        /// Gets or sets a displacement mode.
        /// </summary>
        /// <value>A displacement mode.</value>
		StiShiftMode ShiftMode { get; set; }

        /// <summary>
        /// Gets or sets a value, which defines the mode of subreport displacement.
        /// </summary>
        /// <value>A value, which defines the mode of subreport displacement.</value>
		bool Shift { get; set; }
        #endregion
    }
}
