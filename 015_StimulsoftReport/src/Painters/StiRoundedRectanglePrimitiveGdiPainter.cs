using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the rounded rectangle primitive: each side that is switched on, joined to the
    /// next side (clockwise) by a rounded corner when that side is on as well.
    /// </summary>
    public class StiRoundedRectanglePrimitiveGdiPainter : StiLinePrimitiveGdiPainter
    {
        #region Methods
        protected override void PaintPrimitive(StiLinePrimitive primitive, Graphics g, RectangleF rect, float zoom)
        {
            var rounded = (StiRoundedRectanglePrimitive)primitive;
            if (rect.Width <= 0 || rect.Height <= 0 || rounded.Style == StiPenStyle.None)
                return;

            var state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (rounded.Style == StiPenStyle.Double)
            {
                // Two thin outlines, one inside and one outside the rectangle.
                float offset = Math.Max(1f, zoom);
                using (var pen = new Pen(rounded.Color, 1f))
                {
                    DrawSides(rounded, g, pen, RectangleF.Inflate(rect, -offset, -offset), zoom);
                    DrawSides(rounded, g, pen, RectangleF.Inflate(rect, offset, offset), zoom);
                }
            }
            else
            {
                using (var pen = rounded.GetPen(zoom))
                    DrawSides(rounded, g, pen, rect, zoom);
            }

            g.Restore(state);
        }

        /// <summary>
        /// The radius is Round times the shorter side (at most an inch), taken at the zoom.
        /// </summary>
        private static void DrawSides(StiRoundedRectanglePrimitive rounded, Graphics g, Pen pen, RectangleF rect, float zoom)
        {
            float r = Math.Min(Math.Min(rect.Width, rect.Height) / zoom, 100f) * rounded.Round * zoom;
            r = Math.Max(0.01f, Math.Min(r, Math.Min(rect.Width, rect.Height) / 2));
            float d = 2 * r;

            bool top = rounded.TopSide;
            bool right = rounded.RightSide;
            bool bottom = rounded.BottomSide;
            bool left = rounded.LeftSide;

            using (var path = new GraphicsPath())
            {
                if (top)
                {
                    path.StartFigure();
                    path.AddLine(rect.Left + (left ? r : 0), rect.Top, rect.Right - (right ? r : 0), rect.Top);
                    if (right) path.AddArc(rect.Right - d, rect.Top, d, d, 270, 90);
                }

                if (right)
                {
                    path.StartFigure();
                    path.AddLine(rect.Right, rect.Top + (top ? r : 0), rect.Right, rect.Bottom - (bottom ? r : 0));
                    if (bottom) path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
                }

                if (bottom)
                {
                    path.StartFigure();
                    path.AddLine(rect.Right - (right ? r : 0), rect.Bottom, rect.Left + (left ? r : 0), rect.Bottom);
                    if (left) path.AddArc(rect.Left, rect.Bottom - d, d, d, 90, 90);
                }

                if (left)
                {
                    path.StartFigure();
                    path.AddLine(rect.Left, rect.Bottom - (bottom ? r : 0), rect.Left, rect.Top + (top ? r : 0));
                    if (top) path.AddArc(rect.Left, rect.Top, d, d, 180, 90);
                }

                if (path.PointCount > 0)
                    g.DrawPath(pen, path);
            }
        }
        #endregion
    }
}
