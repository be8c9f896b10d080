using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;

namespace Stimulsoft.Dashboard.Export.Helpers
{
    /// <summary>
    /// Takes off the rectangle of an element's export what its padding and its rounded corners keep from the content.
    /// </summary>
    public static class StiLayoutExportHelper
    {
        #region Methods
        public static RectangleD ExcludePadding(IStiElement element, RectangleD rect, double zoom)
        {
            return StiPaddingHelper.ApplyPadding(element, rect, zoom);
        }

        /// <summary>
        /// Each side gives up the part of its larger corner radius that the curve takes in (the radius times 1 - 1/√2).
        /// </summary>
        public static RectangleD ExcludeCornerRadius(IStiElement element, RectangleD rect, double zoom)
        {
            var radius = (element as IStiCornerRadius)?.CornerRadius;
            if (radius == null || radius.IsDefault) return rect;

            var factor = (1 - Math.Sqrt(0.5)) * zoom;
            var left = Math.Max(radius.TopLeft, radius.BottomLeft) * factor;
            var right = Math.Max(radius.TopRight, radius.BottomRight) * factor;
            var top = Math.Max(radius.TopLeft, radius.TopRight) * factor;
            var bottom = Math.Max(radius.BottomLeft, radius.BottomRight) * factor;
            return new RectangleD(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
        }
        #endregion
    }
}
