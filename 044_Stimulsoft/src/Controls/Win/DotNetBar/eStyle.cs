namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the style that the StyleManager sets on all controls.
	/// </summary>
	public enum eStyle
	{
		Office2007Blue,
		Office2010Blue,
		Metro,
		Office2016
	}
}
