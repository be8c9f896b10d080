using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws the soft shadow that lies to the right of and below a rectangle: the shadow strips
    /// fade from a translucent black at the rectangle to nothing at their outer edge.
    /// </summary>
    public static class StiShadow
    {
        #region Consts
        /// <summary>
        /// The width of the shadow in pixels.
        /// </summary>
        public const int DefaultShadowSize = 5;

        private const int ShadowAlpha = 90;
        #endregion

        #region Methods
        /// <summary>
        /// Draws the shadow on all its sides.
        /// </summary>
        public static void DrawShadow(Graphics g, Rectangle rect)
        {
            DrawCachedShadow(g, (RectangleF)rect, StiShadowSides.All, false);
        }

        public static void DrawShadow(Graphics g, RectangleF rect)
        {
            DrawCachedShadow(g, rect, StiShadowSides.All, false);
        }

        public static void DrawCachedShadow(Graphics g, Rectangle rect, StiShadowSides sides, bool isPrinting)
        {
            DrawCachedShadow(g, (RectangleF)rect, sides, isPrinting);
        }

        /// <summary>
        /// Draws the shadow on the sides asked: Top is the upper end of the right strip, Right its
        /// rest, Edge the lower right corner, Bottom the bottom strip and Left its left end. When
        /// printing, the strips are filled with a plain light gray, as printers render translucent
        /// gradients poorly.
        /// </summary>
        public static void DrawCachedShadow(Graphics g, RectangleF rect, StiShadowSides sides, bool isPrinting)
        {
            float size = DefaultShadowSize;
            if (rect.Width <= size || rect.Height <= size)
                return;

            if ((sides & StiShadowSides.Top) > 0)
                FillStrip(g, new RectangleF(rect.Right, rect.Top + size, size, size), LinearGradientMode.Horizontal, isPrinting);

            if ((sides & StiShadowSides.Right) > 0)
                FillStrip(g, new RectangleF(rect.Right, rect.Top + size * 2, size, rect.Height - size * 2), LinearGradientMode.Horizontal, isPrinting);

            if ((sides & StiShadowSides.Left) > 0)
                FillStrip(g, new RectangleF(rect.Left + size, rect.Bottom, size, size), LinearGradientMode.Vertical, isPrinting);

            if ((sides & StiShadowSides.Bottom) > 0)
                FillStrip(g, new RectangleF(rect.Left + size * 2, rect.Bottom, rect.Width - size * 2, size), LinearGradientMode.Vertical, isPrinting);

            if ((sides & StiShadowSides.Edge) > 0)
                FillCorner(g, new RectangleF(rect.Right, rect.Bottom, size, size), isPrinting);
        }

        private static void FillStrip(Graphics g, RectangleF rect, LinearGradientMode mode, bool isPrinting)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            if (isPrinting)
            {
                StiDrawing.FillRectangle(g, Color.LightGray, rect);
                return;
            }

            // The brush rectangle is one pixel larger, so the gradient does not wrap at the edge.
            var brushRect = new RectangleF(rect.X, rect.Y, rect.Width + 1, rect.Height + 1);
            using (var brush = new LinearGradientBrush(brushRect, Color.FromArgb(ShadowAlpha, Color.Black), Color.FromArgb(0, Color.Black), mode))
                g.FillRectangle(brush, rect);
        }

        private static void FillCorner(Graphics g, RectangleF rect, bool isPrinting)
        {
            if (isPrinting)
            {
                StiDrawing.FillRectangle(g, Color.LightGray, rect);
                return;
            }

            // A quarter of a circle centered at the corner of the rectangle, fading outwards.
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(rect.X - rect.Width, rect.Y - rect.Height, rect.Width * 2, rect.Height * 2);
                using (var brush = new PathGradientBrush(path))
                {
                    brush.CenterPoint = new PointF(rect.X, rect.Y);
                    brush.CenterColor = Color.FromArgb(ShadowAlpha, Color.Black);
                    brush.SurroundColors = new[] { Color.FromArgb(0, Color.Black) };

                    var state = g.Save();
                    g.SetClip(rect, CombineMode.Intersect);
                    g.FillPath(brush, path);
                    g.Restore(state);
                }
            }
        }
        #endregion
    }
}
