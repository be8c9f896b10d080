using System;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    /// <summary>
    /// Keeps the content of an element clear of its rounded corners: the rectangle is narrowed on each side by the part of
    /// the larger radius of its two corners that the arc takes in (the radius less its 45-degree point, 0.3 of it).
    /// </summary>
    public static class StiCornerRadiusHelper
    {
        public static RectangleD FitRectIntoCornerRadius(RectangleD rect, StiCornerRadius cornerRadius, double scale, bool isFixedHeight)
        {
            if (cornerRadius == null) return rect;

            const double arcPart = 1 - 0.7071;
            var left = Math.Max(cornerRadius.TopLeft, cornerRadius.BottomLeft) * scale * arcPart;
            var right = Math.Max(cornerRadius.TopRight, cornerRadius.BottomRight) * scale * arcPart;
            var top = isFixedHeight ? 0 : Math.Max(cornerRadius.TopLeft, cornerRadius.TopRight) * scale * arcPart;
            var bottom = isFixedHeight ? 0 : Math.Max(cornerRadius.BottomLeft, cornerRadius.BottomRight) * scale * arcPart;

            var width = Math.Max(0, rect.Width - left - right);
            var height = Math.Max(0, rect.Height - top - bottom);
            return new RectangleD(rect.X + left, rect.Y + top, width, height);
        }
    }
}
