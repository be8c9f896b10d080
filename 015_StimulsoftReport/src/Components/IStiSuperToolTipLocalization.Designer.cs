namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// The interface defines parameters of localization for the SuperTooltip component.
	/// </summary>
    public interface IStiSuperToolTipLocalization
	{
        #region Properties
		string SuperTooltipText { get; }

        /// <summary>
        /// The picture of the tooltip.
        /// </summary>
		System.Drawing.Image SuperTooltipImage { get; }
        #endregion
	}
}
