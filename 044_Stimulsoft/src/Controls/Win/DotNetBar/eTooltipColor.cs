namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the color scheme of a super tooltip.
	/// </summary>
	public enum eTooltipColor
	{
		System,
		Gray,
		Blue,
		Yellow,
		Lime
	}
}
