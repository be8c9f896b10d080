/*
 * Measures the size a dashboard title needs, in the same units as the rectangle passed in. The
 * short overloads fill in zoom 1, a null rectangle and the title's own text, then create a
 * throwaway 1×1 bitmap to get a Graphics for measuring. The main overload enforces a minimum
 * height of 30 scaled units and clamps the result to the optional maximum height and rectangle
 * height.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using System.Drawing;
using Stimulsoft.Report.Dashboard;
using SDrawing = System.Drawing;

namespace Stimulsoft.Dashboard.Helpers
{
    public class StiTitleMeasureHelper
    {
        public static SizeD MeasureTitle(IStiTitle title)
        {
            // A call with only a title binds here rather than to the overload with an optional
            // zoom, and both end up at zoom 1.
            return MeasureTitle(title, 1);
        }

        public static SizeD MeasureTitle(IStiTitle title, double zoom = 1)
        {
            return MeasureTitle(null, title, title?.Text, zoom);
        }

        public static SizeD MeasureTitle(RectangleD? rect, IStiTitle title, string titleText, double zoom = 1, double maxHeight = 0)
        {
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
                return MeasureTitle(g, rect, title, titleText, zoom, maxHeight);
        }

        public static SizeD MeasureTitle(SDrawing.Graphics g, RectangleD? rect, IStiTitle title, string titleText, double zoom = 1, double maxHeight = 0)
        {
            // A null or hidden title takes no space at all.
            if (title == null || !title.Visible)
                return SizeD.Empty;

            double heightD = StiScale.I(30) * zoom;
            double widthD = rect?.Width ?? 0;

            // Blank text still reserves the minimum height, with the rectangle's width, or 0 when
            // there is no rectangle.
            if (string.IsNullOrWhiteSpace(titleText))
                return new SizeD(widthD, heightD);

            // The font size is scaled by zoom, and the new font is disposed after measuring.
            using (var font = StiFontUtils.ChangeFontSize(title.Font, (float)(title.Font.Size * zoom)))
            {
                // In the auto-height and auto-width modes the text is measured against the
                // available width; in other modes it is measured without a width limit.
                var titleSize = title.SizeMode == StiTextSizeMode.AutoHeight || title.SizeMode == StiTextSizeMode.AutoWidth
                    ? StiAutoSizeTextHelper.Measure(g, titleText, font, widthD)
                    : StiAutoSizeTextHelper.Measure(g, titleText, font);

                heightD = System.Math.Max(heightD, titleSize.Height);
                // maxHeight is given at zoom 1, so it is scaled too; e.g. maxHeight 20 at zoom 2
                // caps the height at 40.
                if (maxHeight > 0)
                    heightD = System.Math.Min(heightD, maxHeight * zoom);

                if (rect != null)
                {
                    heightD = System.Math.Min(heightD, rect.Value.Height);
                }

                return new SizeD(titleSize.Width, heightD);
            }
        }

        /// <summary>
        /// Takes a ready-made font with no zoom and no visibility check, and uses StiScale.YY for
        /// the minimum height.
        /// </summary>
        public static SizeD MeasureTitle(SDrawing.Graphics g, RectangleD? rect, SDrawing.Font font, string titleText)
        {
            double heightD = StiScale.YY(30);

            if (string.IsNullOrWhiteSpace(titleText))
                return new SizeD(rect?.Width ?? 0, heightD);

            var titleSize = StiAutoSizeTextHelper.Measure(g, titleText, font);

            heightD = System.Math.Max(heightD, titleSize.Height);
            if (rect != null)
            {
                heightD = System.Math.Min(heightD, rect.Value.Height);
            }

            return new SizeD(titleSize.Width, heightD);
        }
    }
}
