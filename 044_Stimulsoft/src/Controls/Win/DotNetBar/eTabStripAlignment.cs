namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the side of the content on which a TabStrip shows its tabs.
	/// </summary>
	public enum eTabStripAlignment
	{
		Top,
		Bottom,
		Left,
		Right
	}
}
