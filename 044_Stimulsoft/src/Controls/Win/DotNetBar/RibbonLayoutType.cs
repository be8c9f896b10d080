namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a RibbonControl shows its tabs and bars.
	/// </summary>
	public enum RibbonLayoutType
	{
		RibbonOffice2007,
		Ribbon2010,
		SingleLine
	}
}
