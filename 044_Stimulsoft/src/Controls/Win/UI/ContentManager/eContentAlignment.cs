namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Specifies the horizontal alignment of the laid out content inside its container.
	/// </summary>
	public enum eContentAlignment
	{
		Left,
		Right,
		Center
	}
}
