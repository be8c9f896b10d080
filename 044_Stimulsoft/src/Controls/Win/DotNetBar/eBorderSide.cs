namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the sides of a panel that have a border.
	/// </summary>
	public enum eBorderSide
	{
		None,
		Left,
		Right,
		Top,
		Bottom,
		All
	}
}
