namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the part of the color scheme a color is taken from.
	/// </summary>
	public enum eColorSchemePart
	{
		None,
		BarBackground,
		BarDockedBorder,
		ItemCheckedBackground,
		ItemPressedBackground,
		ItemPressedBackground2,
		ItemPressedBorder,
		ItemText,
		PanelBackground,
		PanelBackground2,
		PanelBorder,
		PanelText
	}
}
