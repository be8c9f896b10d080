namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the side of its container where a Bar docks.
	/// </summary>
	public enum eDockSide
	{
		None,
		Left,
		Right,
		Top,
		Bottom,
		Document
	}
}
