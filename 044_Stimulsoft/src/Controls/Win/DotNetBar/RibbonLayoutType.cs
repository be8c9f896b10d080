namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a RibbonControl shows its tabs and bars.
	/// </summary>
	public enum RibbonLayoutType
	{
		/// <summary>
		/// Bars of large buttons with their titles under the tabs.
		/// </summary>
		Classic,

		/// <summary>
		/// One line of small buttons under the tabs.
		/// </summary>
		SingleLine,

		Ribbon2010,

		RibbonOffice2007 = Classic
	}
}
