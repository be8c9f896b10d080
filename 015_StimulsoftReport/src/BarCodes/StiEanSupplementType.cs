/*
 * EAN supplement choices: none, two digits or five digits.
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiEanSupplementType
	{
		None,
		TwoDigit,
		FiveDigit
	}
}
