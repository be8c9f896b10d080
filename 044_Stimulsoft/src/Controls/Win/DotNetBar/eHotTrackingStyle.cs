namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how an item shows that the mouse is over it.
	/// </summary>
	public enum eHotTrackingStyle
	{
		None,
		Default,
		Image,
		Color
	}
}
