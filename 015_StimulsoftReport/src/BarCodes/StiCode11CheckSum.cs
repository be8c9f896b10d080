/*
 * Code 11 checksum choices, None (0) through Auto (3).
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiCode11CheckSum
	{
		None,

		OneDigit,

		TwoDigits,

		Auto
	}
}
