using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the rectangle primitive: each side that is switched on.
    /// </summary>
    public class StiRectanglePrimitiveGdiPainter : StiLinePrimitiveGdiPainter
    {
        #region Methods
        protected override void PaintPrimitive(StiLinePrimitive primitive, Graphics g, RectangleF rect, float zoom)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            var rectangle = (StiRectanglePrimitive)primitive;

            if (rectangle.TopSide)
                DrawLine(rectangle, g, zoom, rect.Left, rect.Top, rect.Right, rect.Top);

            if (rectangle.BottomSide)
                DrawLine(rectangle, g, zoom, rect.Left, rect.Bottom, rect.Right, rect.Bottom);

            if (rectangle.LeftSide)
                DrawLine(rectangle, g, zoom, rect.Left, rect.Top, rect.Left, rect.Bottom);

            if (rectangle.RightSide)
                DrawLine(rectangle, g, zoom, rect.Right, rect.Top, rect.Right, rect.Bottom);
        }
        #endregion
    }
}
