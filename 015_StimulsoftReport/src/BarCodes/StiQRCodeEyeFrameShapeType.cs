/*
 * Six QR eye frame shapes, numbered from 0 (Square) to 5 (Round3).
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiQRCodeEyeFrameShapeType
	{
		Square,

		Dots,

		Circle,

		Round,

		Round1,

		Round3
	}
}
