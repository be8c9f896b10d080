namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies where the image of a button stands relative to its text.
	/// </summary>
	public enum eImagePosition
	{
		Left,
		Right,
		Top,
		Bottom
	}
}
