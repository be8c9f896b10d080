/*
 * Twelve QR body module shapes, numbered from 0 (Square) to 11 (DockedDiamonds).
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiQRCodeBodyShapeType
	{
		Square,

		RoundedSquare,

		Dot,

		Circle,

		Diamond,

		Star,

		ZebraHorizontal,

		ZebraVertical,

		ZebraCross1,

		ZebraCross2,

		Circular,

		DockedDiamonds
	}
}
