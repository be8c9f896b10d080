namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies what a ButtonItem shows: its image, its text or both.
	/// </summary>
	public enum eButtonStyle
	{
		Default,
		TextOnlyAlways,
		ImageAndText
	}
}
