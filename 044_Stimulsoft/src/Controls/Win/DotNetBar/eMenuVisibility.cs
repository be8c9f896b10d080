namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies when an item is shown on a menu.
	/// </summary>
	public enum eMenuVisibility
	{
		VisibleAlways,
		VisibleIfRecentlyUsed
	}
}
