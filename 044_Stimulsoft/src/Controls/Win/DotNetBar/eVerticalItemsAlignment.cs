namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the vertical alignment of the items of a container.
	/// </summary>
	public enum eVerticalItemsAlignment
	{
		Top,
		Middle,
		Bottom
	}
}
