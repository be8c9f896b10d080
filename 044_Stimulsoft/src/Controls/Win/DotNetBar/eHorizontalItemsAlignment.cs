namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the horizontal alignment of the items of a container.
	/// </summary>
	public enum eHorizontalItemsAlignment
	{
		Left,
		Center,
		Right
	}
}
