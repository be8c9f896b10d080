namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the side of its button on which a popup opens.
	/// </summary>
	public enum ePopupSide
	{
		Default,
		Left,
		Right,
		Top,
		Bottom
	}
}
