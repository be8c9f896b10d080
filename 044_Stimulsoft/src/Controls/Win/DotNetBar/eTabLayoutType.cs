namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies how a TabStrip lays out its tabs.
	/// </summary>
	public enum eTabLayoutType
	{
		/// <summary>One line; the tabs shrink when they do not fit.</summary>
		SingleLineFit,
		/// <summary>One line stretched across the whole strip.</summary>
		FixedText,
		/// <summary>One line at natural size; the navigation box scrolls the overflow.</summary>
		FixedWithNavigationBox,
		/// <summary>Several lines, no navigation box.</summary>
		MultilineNoNavigationBox,
		/// <summary>Several lines with the navigation box.</summary>
		MultilineWithNavigationBox
	}
}
