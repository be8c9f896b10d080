namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the corners of an element.
	/// </summary>
	public enum eCornerType
	{
		Inherit,
		Square,
		Rounded,
		Diagonal
	}
}
