/*
 * Plessey checksum choices: none, modulo 10 or modulo 11.
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiPlesseyCheckSum
	{
		None,

		Modulo10,

		Modulo11
	}
}
