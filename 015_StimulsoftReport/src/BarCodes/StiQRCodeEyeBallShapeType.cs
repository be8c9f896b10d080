/*
 * Nine QR eye ball shapes, numbered from 0 (Square) to 8.
 */
#region using


#endregion

namespace Stimulsoft.Report.BarCodes
{
    public enum StiQRCodeEyeBallShapeType
	{
		Square,

		Dots,

		Circle,

		Round,

		Round1,

		Round3,

		Star,

		ZebraHorizontal,

		ZebraVertical
	}
}
