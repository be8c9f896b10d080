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
        #endregion
    }
}
