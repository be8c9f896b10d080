namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the visual style of items and bars.
	/// </summary>
	public enum eDotNetBarStyle
	{
		OfficeXP,
		Office2003,
		VS2005,
		Office2007,
		Office2010,
		Windows7,
		Metro,
		Office2016,
		Office2019,
		StyleManagerControlled,
		Office2000,
		Office2010BackstageBlue,
		Custom
	}
}
