using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws and measures text rotated around an anchor point. The rotation mode names the point of
    /// the text box (and of the rectangle) which is the anchor: the text box is laid so that its
    /// anchor point is on the anchor, then turned around it by the angle (degrees, counterclockwise).
    /// </summary>
    public static class StiRotatedTextDrawing
    {
        #region Methods.Draw
        public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleF rect, StringFormat sf, float angle, bool antialiasing)
        {
            DrawString(g, text, font, brush, rect, sf, StiRotationMode.CenterCenter, angle, antialiasing, 0);
        }

        public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleF rect, StringFormat sf, 
            StiRotationMode mode, float angle, bool antialiasing, int maximalWidth = 0)
        {
            DrawString(g, text, font, brush, GetAnchor(rect, mode), sf, mode, angle, antialiasing, maximalWidth);
        }

        /// <summary>
        /// Draws the text rotated around the point; a maximal width above 0 wraps the text at that width.
        /// </summary>
        public static void DrawString(Graphics g, string text, Font font, Brush brush, PointF pos, StringFormat sf, 
            StiRotationMode mode, float angle, bool antialiasing, int maximalWidth = 0)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var textRect = GetTextRect(g, text, font, sf, mode, maximalWidth);

            var state = g.Save();
            try
            {
                if (antialiasing)
                {
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                }

                g.TranslateTransform(pos.X, pos.Y);
                g.RotateTransform(-angle);

                g.DrawString(text, font, brush, textRect, sf);
            }
            finally
            {
                g.Restore(state);
            }
        }
        #endregion

        #region Methods.Measure
        public static RectangleF MeasureString(Graphics g, string text, Font font, RectangleF rect, StringFormat sf, StiRotationMode mode, float angle)
        {
            return MeasureString(g, text, font, GetAnchor(rect, mode), sf, mode, angle, 0);
        }

        /// <summary>
        /// Returns the bounds of the rotated text drawn at the point.
        /// </summary>
        public static RectangleF MeasureString(Graphics g, string text, Font font, PointF point, StringFormat sf, 
            StiRotationMode mode, float angle, int maximalWidth = 0)
        {
            var textRect = GetTextRect(g, text, font, sf, mode, maximalWidth);

            var points = new[]
            {
                new PointF(textRect.Left, textRect.Top),
                new PointF(textRect.Right, textRect.Top),
                new PointF(textRect.Right, textRect.Bottom),
                new PointF(textRect.Left, textRect.Bottom)
            };

            using (var matrix = new Matrix())
            {
                matrix.Translate(point.X, point.Y);
                matrix.Rotate(-angle);
                matrix.TransformPoints(points);
            }

            var left = Math.Min(Math.Min(points[0].X, points[1].X), Math.Min(points[2].X, points[3].X));
            var right = Math.Max(Math.Max(points[0].X, points[1].X), Math.Max(points[2].X, points[3].X));
            var top = Math.Min(Math.Min(points[0].Y, points[1].Y), Math.Min(points[2].Y, points[3].Y));
            var bottom = Math.Max(Math.Max(points[0].Y, points[1].Y), Math.Max(points[2].Y, points[3].Y));

            return new RectangleF(left, top, right - left, bottom - top);
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Returns the box of the unrotated text placed so that its anchor point is at (0, 0).
        /// </summary>
        private static RectangleF GetTextRect(Graphics g, string text, Font font, StringFormat sf, StiRotationMode mode, int maximalWidth)
        {
            var size = maximalWidth > 0
                ? g.MeasureString(text ?? string.Empty, font, maximalWidth, sf)
                : g.MeasureString(text ?? string.Empty, font, PointF.Empty, sf);

            var anchor = GetAnchor(new RectangleF(PointF.Empty, size), mode);
            return new RectangleF(-anchor.X, -anchor.Y, size.Width, size.Height);
        }

        /// <summary>
        /// Returns the point of the rectangle which the rotation mode names.
        /// </summary>
        private static PointF GetAnchor(RectangleF rect, StiRotationMode mode)
        {
            float x, y;

            switch (mode)
            {
                case StiRotationMode.LeftTop:
                case StiRotationMode.LeftCenter:
                case StiRotationMode.LeftBottom:
                    x = rect.Left;
                    break;

                case StiRotationMode.RightTop:
                case StiRotationMode.RightCenter:
                case StiRotationMode.RightBottom:
                    x = rect.Right;
                    break;

                default:
                    x = rect.Left + rect.Width / 2;
                    break;
            }

            switch (mode)
            {
                case StiRotationMode.LeftTop:
                case StiRotationMode.CenterTop:
                case StiRotationMode.RightTop:
                    y = rect.Top;
                    break;

                case StiRotationMode.LeftBottom:
                case StiRotationMode.CenterBottom:
                case StiRotationMode.RightBottom:
                    y = rect.Bottom;
                    break;

                default:
                    y = rect.Top + rect.Height / 2;
                    break;
            }

            return new PointF(x, y);
        }
        #endregion
    }
}
