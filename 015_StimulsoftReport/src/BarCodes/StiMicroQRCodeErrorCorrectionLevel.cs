/*
 * Micro QR error correction levels, with Automatic (0) followed by Level0 to Level3.
 */
using System.Xml.Serialization;

namespace Stimulsoft.Report.BarCodes
{
	public enum StiMicroQRCodeErrorCorrectionLevel
	{
		Automatic,

		Level0,

		Level1,

		Level2,

		Level3
	}
}
