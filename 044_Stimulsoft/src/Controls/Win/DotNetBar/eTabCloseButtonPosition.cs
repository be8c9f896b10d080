namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the side of a tab on which its close button stands.
	/// </summary>
	public enum eTabCloseButtonPosition
	{
		Left,
		Right
	}
}
