using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Builds the outline path of a rectangle with rounded corners.
    /// </summary>
    public static class StiRoundedRectangleCreator
    {
        #region Methods
        /// <summary>
        /// Returns the closed path of the rectangle whose corners have the radius multiplied by the
        /// scale; the radius is limited to half of the shorter side. A radius of 0 gives a plain rectangle.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect, float radius, float scale = 1f)
        {
            var path = new GraphicsPath();

            var r = Math.Max(0f, radius * scale);
            r = Math.Min(r, Math.Min(rect.Width / 2, rect.Height / 2));

            if (r <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }

            var d = r * 2;

            path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Returns the closed path of the rectangle whose four corners have their own radii,
        /// multiplied by the scale; each radius is limited to half of the shorter side. Corners
        /// with a radius of 0 stay square; no radius (null) gives a plain rectangle.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect, StiCornerRadius cornerRadius, float scale = 1f)
        {
            var path = new GraphicsPath();

            if (cornerRadius == null || cornerRadius.IsDefault)
            {
                path.AddRectangle(rect);
                return path;
            }

            var max = Math.Min(rect.Width / 2, rect.Height / 2);
            var topLeft = Math.Min(Math.Max(0f, cornerRadius.TopLeft * scale), max) * 2;
            var topRight = Math.Min(Math.Max(0f, cornerRadius.TopRight * scale), max) * 2;
            var bottomRight = Math.Min(Math.Max(0f, cornerRadius.BottomRight * scale), max) * 2;
            var bottomLeft = Math.Min(Math.Max(0f, cornerRadius.BottomLeft * scale), max) * 2;

            if (topLeft > 0)
                path.AddArc(rect.X, rect.Y, topLeft, topLeft, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);

            if (topRight > 0)
                path.AddArc(rect.Right - topRight, rect.Y, topRight, topRight, 270, 90);
            else
                path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);

            if (bottomRight > 0)
                path.AddArc(rect.Right - bottomRight, rect.Bottom - bottomRight, bottomRight, bottomRight, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);

            if (bottomLeft > 0)
                path.AddArc(rect.X, rect.Bottom - bottomLeft, bottomLeft, bottomLeft, 90, 90);
            else
                path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);

            path.CloseFigure();

            return path;
        }
        #endregion
    }
}
