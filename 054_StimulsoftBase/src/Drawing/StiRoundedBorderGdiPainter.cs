using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws the border of buttons, panels and tooltips whose background
    /// StiRoundedBackgroundGdiPainter fills: along the rounded corners or the circle, else side by
    /// side as StiBorderGdiPainter does.
    /// </summary>
    public static class StiRoundedBorderGdiPainter
    {
        #region Methods
        /// <summary>
        /// Draws the border inside the rectangle, its width multiplied by the scale. A rounded or
        /// circular shape is outlined whole when the border has all sides; a plain rectangle, or a
        /// border with only some sides, is drawn side by side. While designing, a shape without a
        /// visible border gets a dashed grey outline, so that it can be seen and picked.
        /// </summary>
        public static void PaintBorder(Graphics g, RectangleF rect, StiSimpleBorder border, StiCornerRadius cornerRadius,
            StiButtonShapeType shapeType, float scale, bool isDesigning, bool antiAlias = true)
        {
            var isVisible = border != null && border.Style != StiPenStyle.None && border.Side != StiBorderSides.None && border.Color.A > 0;
            if (!isVisible)
            {
                if (isDesigning)
                    PaintDesignBorder(g, rect, cornerRadius, shapeType, scale, antiAlias);

                return;
            }

            var isRounded = shapeType == StiButtonShapeType.Circle || (cornerRadius != null && !cornerRadius.IsDefault);
            if (!isRounded || !border.IsAllBorderSidesPresent)
            {
                StiBorderGdiPainter.PaintBorder(g, rect, border, Color.Transparent, scale);
                return;
            }

            var smoothingMode = g.SmoothingMode;
            try
            {
                if (antiAlias)
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                if (border.Style == StiPenStyle.Double)
                {
                    // Two lines of one pixel, the inner one two pixels (scaled) inside the outer one.
                    using (var pen = new Pen(border.Color, 1))
                    {
                        DrawOutline(g, pen, rect, cornerRadius, shapeType, scale);

                        var inner = rect;
                        inner.Inflate(-2 * scale, -2 * scale);
                        DrawOutline(g, pen, inner, cornerRadius, shapeType, scale);
                    }
                }
                else
                {
                    using (var pen = new Pen(border.Color, Math.Max(1f, (float)border.Size * scale)))
                    {
                        pen.DashStyle = StiPenUtils.GetPenStyle(border.Style);
                        DrawOutline(g, pen, rect, cornerRadius, shapeType, scale);
                    }
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>
        /// Returns the largest rectangle inside the circle which the circular shape draws in the
        /// rectangle, so that text placed there stays within the circle.
        /// </summary>
        public static RectangleF FitRectangleInCircle(RectangleF rect)
        {
            var circle = StiRoundedBackgroundGdiPainter.GetCircleRect(rect);
            var side = circle.Width / (float)Math.Sqrt(2);

            return new RectangleF(circle.X + (circle.Width - side) / 2, circle.Y + (circle.Height - side) / 2, side, side);
        }

        /// <summary>
        /// Strokes the outline of the shape with the pen, moved inside the rectangle by half of the
        /// pen width.
        /// </summary>
        private static void DrawOutline(Graphics g, Pen pen, RectangleF rect, StiCornerRadius cornerRadius, StiButtonShapeType shapeType, float scale)
        {
            rect.Inflate(-pen.Width / 2, -pen.Width / 2);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            using (var path = StiRoundedBackgroundGdiPainter.CreatePath(rect, cornerRadius, shapeType, scale))
                g.DrawPath(pen, path);
        }

        private static void PaintDesignBorder(Graphics g, RectangleF rect, StiCornerRadius cornerRadius, StiButtonShapeType shapeType, float scale, bool antiAlias)
        {
            var smoothingMode = g.SmoothingMode;
            try
            {
                if (antiAlias)
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                using (var pen = new Pen(Color.LightGray, 1))
                {
                    pen.DashStyle = DashStyle.Dash;
                    DrawOutline(g, pen, rect, cornerRadius, shapeType, scale);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }
        #endregion
    }
}
