namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Specifies the vertical alignment of the laid out content inside its container, or of a block inside its line.
	/// </summary>
	public enum eContentVerticalAlignment
	{
		Top,
		Middle,
		Bottom
	}
}
