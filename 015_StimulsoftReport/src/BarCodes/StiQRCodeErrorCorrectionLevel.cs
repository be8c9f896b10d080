/*
 * QR error correction levels; Level1 is 0, so each name runs one above its value.
 */
using System.Xml.Serialization;

namespace Stimulsoft.Report.BarCodes
{
	public enum StiQRCodeErrorCorrectionLevel
	{
		Level1 = 0,

		Level2 = 1,

		Level3 = 2,

		Level4 = 3
	}
}
