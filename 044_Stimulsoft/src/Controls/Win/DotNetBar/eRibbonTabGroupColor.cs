namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the color of a group of ribbon tabs.
	/// </summary>
	public enum eRibbonTabGroupColor
	{
		Default,
		Magenta,
		Green,
		Orange,
		Blue
	}
}
