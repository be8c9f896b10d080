using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The rectangle inside an element's border: each side that the border draws takes its line's width
    /// off the rectangle, so the content (a button's text, the designer's in-place editor) does not cover it.
    /// </summary>
    public static class StiBorderElementHelper
    {
        /// <summary>
        /// The content rectangle of an element with a simple border (the dashboards' elements) or a border
        /// (the report's components); any other element keeps its rectangle.
        /// </summary>
        public static RectangleD GetBorderContentRect(RectangleD rect, IStiElement element, bool round = true, double scale = 1d)
        {
            if (element is IStiSimpleBorder simpleBorder)
                return GetBorderContentRect(rect, simpleBorder.Border, scale, round);

            if (element is IStiBorder border)
                return GetBorderContentRect(rect, border.Border, scale, round);

            return rect;
        }

        /// <summary>
        /// The rectangle less the simple border's width (times the scale) on each side it draws. Round gives
        /// whole pixels, as GDI+ draws them.
        /// </summary>
        public static RectangleD GetBorderContentRect(RectangleD rect, StiSimpleBorder border, double scale, bool round = true)
        {
            if (border == null || border.Style == StiPenStyle.None) return rect;

            var size = border.Style == StiPenStyle.Double ? 3d : border.Size;

            return Deflate(rect,
                border.IsLeftBorderSidePresent ? size : 0,
                border.IsTopBorderSidePresent ? size : 0,
                border.IsRightBorderSidePresent ? size : 0,
                border.IsBottomBorderSidePresent ? size : 0,
                scale, round);
        }

        /// <summary>
        /// The rectangle less the border's width (times the scale) on each side it draws; an advanced border
        /// takes each side's own width.
        /// </summary>
        public static RectangleD GetBorderContentRect(RectangleD rect, StiBorder border, double scale, bool round = true)
        {
            if (border == null) return rect;

            if (border is StiAdvancedBorder advanced)
                return Deflate(rect,
                    advanced.IsLeftBorderSidePresent ? advanced.LeftSide.GetSizeOffset() : 0,
                    advanced.IsTopBorderSidePresent ? advanced.TopSide.GetSizeOffset() : 0,
                    advanced.IsRightBorderSidePresent ? advanced.RightSide.GetSizeOffset() : 0,
                    advanced.IsBottomBorderSidePresent ? advanced.BottomSide.GetSizeOffset() : 0,
                    scale, round);

            if (border.Style == StiPenStyle.None) return rect;

            var size = border.Style == StiPenStyle.Double ? 3d : border.Size;

            return Deflate(rect,
                border.IsLeftBorderSidePresent ? size : 0,
                border.IsTopBorderSidePresent ? size : 0,
                border.IsRightBorderSidePresent ? size : 0,
                border.IsBottomBorderSidePresent ? size : 0,
                scale, round);
        }

        private static RectangleD Deflate(RectangleD rect, double left, double top, double right, double bottom, double scale, bool round)
        {
            left *= scale;
            top *= scale;
            right *= scale;
            bottom *= scale;

            if (round)
            {
                left = Math.Ceiling(left);
                top = Math.Ceiling(top);
                right = Math.Ceiling(right);
                bottom = Math.Ceiling(bottom);
            }

            return new RectangleD(rect.X + left, rect.Y + top,
                Math.Max(0, rect.Width - left - right), Math.Max(0, rect.Height - top - bottom));
        }
    }
}
