namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how the text of a button is aligned.
	/// </summary>
	public enum eButtonTextAlignment
	{
		Left,
		Center,
		Right
	}
}
