/*
 * Micro QR symbol sizes: Automatic (0), then M1 to M4.
 */
using System.Xml.Serialization;

namespace Stimulsoft.Report.BarCodes
{
	public enum StiMicroQRCodeSize
	{
		Automatic,

		M1,

		M2,

		M3,

		M4
	}
}
