namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the color scheme of a ButtonX.
	/// </summary>
	public enum eButtonColor
	{
		Flat,
		Orange,
		OrangeWithBackground,
		Blue,
		BlueWithBackground,
		Office2007WithBackground,
		OfficeMobile
	}
}
