/*
 * PDF417 encoding modes Text, Numeric and Byte, numbered 0 to 2.
 */
#region using

using System;

#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiPdf417EncodingMode
	{
		Text,

		Numeric,

		Byte
	}
}
