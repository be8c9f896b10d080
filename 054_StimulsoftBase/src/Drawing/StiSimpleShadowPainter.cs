using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws the simple shadow of a dashboard element with GDI: a bitmap of the element's shape (its
    /// rounded rectangle, or an ellipse for a round button) in the shadow's color, blurred over the
    /// shadow's size, placed at the shadow's offset from the element.
    /// </summary>
    public static class StiSimpleShadowPainter
    {
        #region Methods
        /// <summary>
        /// The shadow bitmap of an element of the rect's size; it is the size of the element plus the
        /// blur on each side.
        /// </summary>
        public static Bitmap GetShadowBitmap(RectangleD rect, StiSimpleShadow shadow, StiCornerRadius cornerRadius, bool isCircle, float scale)
        {
            var blur = Math.Max(0, (int)Math.Round(shadow.Size * scale));
            var width = Math.Max(1, (int)Math.Round(rect.Width) + blur * 2);
            var height = Math.Max(1, (int)Math.Round(rect.Height) + blur * 2);

            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // The blur is drawn as shapes shrinking from the outer edge inwards, each adding a
                // share of the color's alpha, so the shadow is solid inside and fades at its edge.
                var steps = Math.Max(1, blur);
                var alpha = Math.Max(1, shadow.Color.A / steps);
                for (var step = 0; step < steps; step++)
                {
                    var inset = step;
                    var shapeRect = new RectangleF(inset, inset, width - inset * 2, height - inset * 2);
                    if (shapeRect.Width <= 0 || shapeRect.Height <= 0) break;

                    using (var brush = new SolidBrush(Color.FromArgb(alpha, shadow.Color)))
                    using (var path = GetShapePath(shapeRect, cornerRadius, isCircle, scale))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Where the shadow bitmap is drawn: the element's place moved by the shadow's offset, less the blur.
        /// </summary>
        public static Point GetShadowLocation(RectangleD rect, StiSimpleShadow shadow, bool isCircle, float scale)
        {
            var blur = (int)Math.Round(shadow.Size * scale);
            return new Point(
                (int)Math.Round(rect.X + shadow.Location.X * scale) - blur,
                (int)Math.Round(rect.Y + shadow.Location.Y * scale) - blur);
        }

        private static GraphicsPath GetShapePath(RectangleF rect, StiCornerRadius cornerRadius, bool isCircle, float scale)
        {
            var path = new GraphicsPath();
            if (isCircle)
            {
                path.AddEllipse(rect);
                return path;
            }

            if (cornerRadius == null || cornerRadius.IsDefault)
            {
                path.AddRectangle(rect);
                return path;
            }

            var max = Math.Min(rect.Width, rect.Height) / 2;
            var tl = Math.Min(max, cornerRadius.TopLeft * scale) * 2;
            var tr = Math.Min(max, cornerRadius.TopRight * scale) * 2;
            var br = Math.Min(max, cornerRadius.BottomRight * scale) * 2;
            var bl = Math.Min(max, cornerRadius.BottomLeft * scale) * 2;

            if (tl > 0) path.AddArc(rect.X, rect.Y, tl, tl, 180, 90); else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (tr > 0) path.AddArc(rect.Right - tr, rect.Y, tr, tr, 270, 90); else path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);
            if (br > 0) path.AddArc(rect.Right - br, rect.Bottom - br, br, br, 0, 90); else path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            if (bl > 0) path.AddArc(rect.X, rect.Bottom - bl, bl, bl, 90, 90); else path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);
            path.CloseFigure();

            return path;
        }
        #endregion
    }
}
