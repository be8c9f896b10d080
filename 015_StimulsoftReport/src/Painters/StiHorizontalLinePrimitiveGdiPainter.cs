using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the horizontal line primitive: the line along the top of its rectangle, with
    /// its caps over the ends.
    /// </summary>
    public class StiHorizontalLinePrimitiveGdiPainter : StiLinePrimitiveGdiPainter
    {
        #region Methods
        protected override void PaintPrimitive(StiLinePrimitive primitive, Graphics g, RectangleF rect, float zoom)
        {
            if (rect.Width <= 0)
                return;

            var line = (StiHorizontalLinePrimitive)primitive;

            DrawLine(line, g, zoom, rect.Left, rect.Top, rect.Right, rect.Top);
            PaintCap(g, line.StartCap, new PointF(rect.Left, rect.Top), 0f, line.Size, zoom);
            PaintCap(g, line.EndCap, new PointF(rect.Right, rect.Top), 180f, line.Size, zoom);
        }
        #endregion
    }
}
