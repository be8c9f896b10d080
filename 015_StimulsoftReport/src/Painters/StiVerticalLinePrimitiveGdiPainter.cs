using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the vertical line primitive: the line along the left of its rectangle, with
    /// its caps over the ends.
    /// </summary>
    public class StiVerticalLinePrimitiveGdiPainter : StiLinePrimitiveGdiPainter
    {
        #region Methods
        protected override void PaintPrimitive(StiLinePrimitive primitive, Graphics g, RectangleF rect, float zoom)
        {
            if (rect.Height <= 0)
                return;

            var line = (StiVerticalLinePrimitive)primitive;

            DrawLine(line, g, zoom, rect.Left, rect.Top, rect.Left, rect.Bottom);
            PaintCap(g, line.StartCap, new PointF(rect.Left, rect.Top), 90f, line.Size, zoom);
            PaintCap(g, line.EndCap, new PointF(rect.Left, rect.Bottom), 270f, line.Size, zoom);
        }
        #endregion
    }
}
