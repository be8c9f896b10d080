namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the orientation of items and bars.
	/// </summary>
	public enum eOrientation
	{
		Horizontal,
		Vertical
	}
}
