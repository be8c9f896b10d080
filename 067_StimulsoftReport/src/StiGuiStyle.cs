/*
 * Declares three separate GUI style enums. StiGuiStyle lists Office2007 once for each ribbon
 * colour, so its Office2003 is 4 while StiGuiStandardStyle.Office2003 is 2, and casting between
 * them by number does not line up.
 */
namespace Stimulsoft.Report
{
	#region enum StiGuiStandardStyle
	public enum StiGuiStandardStyle
	{
		Default,
		Office2007,
		Office2003,
		OfficeXP
	}
	#endregion

	#region enum StiGuiRibbonStyle
	public enum StiGuiRibbonStyle
	{
		Blue,
		Silver,
		Black
	}
	#endregion

	#region enum StiGuiStyle
	public enum StiGuiStyle
	{
		Default,
		Office2007Blue,
		Office2007Black,
		Office2007Silver,
		Office2003,
		OfficeXP
	}
	#endregion
}
