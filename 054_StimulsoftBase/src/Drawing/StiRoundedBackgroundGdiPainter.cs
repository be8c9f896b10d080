using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Fills the background of buttons, panels and tooltips: a rectangle with rounded corners, or
    /// the circle inside the rectangle. StiRoundedBorderGdiPainter draws the border around it.
    /// </summary>
    public static class StiRoundedBackgroundGdiPainter
    {
        #region Methods
        /// <summary>
        /// Fills the shape with the color; a disabled background is grey.
        /// </summary>
        public static void PaintBackground(Graphics g, RectangleF rect, StiSimpleBorder border, StiCornerRadius cornerRadius, Color color,
            StiButtonShapeType shapeType = StiButtonShapeType.Rectangle, bool isEnabled = true, float scale = 1f)
        {
            PaintBackground(g, rect, border, cornerRadius, new StiSolidBrush(color), shapeType, isEnabled, scale);
        }

        /// <summary>
        /// Fills the shape with the brush: the rectangle whose corner radii (multiplied by the scale)
        /// are rounded, or the circle inside it; a disabled background is the grey of the brush
        /// color. The border does not change the filled area: it is drawn over its edge.
        /// </summary>
        public static void PaintBackground(Graphics g, RectangleF rect, StiSimpleBorder border, StiCornerRadius cornerRadius, StiBrush brush,
            StiButtonShapeType shapeType = StiButtonShapeType.Rectangle, bool isEnabled = true, float scale = 1f)
        {
            if (StiBrush.IsTransparent(brush) || rect.Width <= 0 || rect.Height <= 0)
                return;

            if (!isEnabled)
                brush = new StiSolidBrush(ToGray(StiBrush.ToColor(brush)));

            var isRounded = shapeType == StiButtonShapeType.Circle || (cornerRadius != null && !cornerRadius.IsDefault);
            if (!isRounded)
            {
                using (var gdiBrush = StiBrush.GetBrush(brush, rect))
                    g.FillRectangle(gdiBrush, rect);

                return;
            }

            var smoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                using (var path = CreatePath(rect, cornerRadius, shapeType, scale))
                using (var gdiBrush = StiBrush.GetBrush(brush, rect))
                {
                    g.FillPath(gdiBrush, path);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>
        /// Returns the outline of the shape: the circle centred in the rectangle, with the shorter
        /// side as its diameter, or the rectangle with rounded corners.
        /// </summary>
        internal static GraphicsPath CreatePath(RectangleF rect, StiCornerRadius cornerRadius, StiButtonShapeType shapeType, float scale)
        {
            if (shapeType == StiButtonShapeType.Circle)
            {
                var path = new GraphicsPath();
                path.AddEllipse(GetCircleRect(rect));
                return path;
            }

            return StiRoundedRectangleCreator.Create(rect, cornerRadius, scale);
        }

        /// <summary>
        /// Returns the square centred in the rectangle with the shorter side as its side.
        /// </summary>
        internal static RectangleF GetCircleRect(RectangleF rect)
        {
            var diameter = Math.Min(rect.Width, rect.Height);
            return new RectangleF(rect.X + (rect.Width - diameter) / 2, rect.Y + (rect.Height - diameter) / 2, diameter, diameter);
        }

        private static Color ToGray(Color color)
        {
            var gray = (int)Math.Round(color.R * 0.299 + color.G * 0.587 + color.B * 0.114);
            return Color.FromArgb(color.A, gray, gray, gray);
        }
        #endregion
    }
}
