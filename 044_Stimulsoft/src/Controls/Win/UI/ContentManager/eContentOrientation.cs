namespace Stimulsoft.Controls.Win.UI.ContentManager
{
	/// <summary>
	/// Specifies the direction in which the blocks follow each other.
	/// </summary>
	public enum eContentOrientation
	{
		Horizontal,
		Vertical
	}
}
