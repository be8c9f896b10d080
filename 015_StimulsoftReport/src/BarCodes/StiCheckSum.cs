/*
 * Checksum switch; Yes is 0, so a default value means Yes.
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiCheckSum
	{
		Yes,
		No
	}
}
