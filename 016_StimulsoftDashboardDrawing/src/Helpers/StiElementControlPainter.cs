/*
 * Computes the drawing areas of a dashboard element for GDI painting. Background and border are
 * painted over the full rectangle. GetContentRect then narrows that rectangle step by step: it
 * removes the border, then the measured title height, then clamps corner radii to the remaining
 * area, and finally applies the element padding. Title helpers parse the title text against the
 * element before measuring or drawing it. Each border inset has a Rectangle overload that converts
 * to RectangleD and back.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using System.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    internal static class StiElementControlPainter
    {
        internal static void PaintBackground(System.Drawing.Graphics g, Rectangle rect, IStiElement element)
        {
            StiDrawing.FillRectangle(g, StiDashboardStyleHelper.GetBackColor(element), rect);
        }

        internal static void PaintBorder(System.Drawing.Graphics g, Rectangle rect, StiSimpleBorder border, Color backColor)
        {
            // A null border draws nothing.
            if (border == null)
                return;

            StiBorderGdiPainter.PaintBorder(g, rect, border, backColor, true);
        }

        internal static RectangleD GetBorderContentRect(RectangleD rect, StiSimpleBorder border)
        {
            // The inset is scaled by the global scale factor, so thicker borders at higher DPI
            // take more room.
            return StiBorderElementHelper.GetBorderContentRect(rect, border, StiScale.Factor);
        }

        internal static Rectangle GetBorderContentRect(Rectangle rect, StiSimpleBorder border)
        {
            return GetBorderContentRect(RectangleD.CreateFromRectangle(rect), border).ToRectangle();
        }

        internal static RectangleD GetBorderContentRect(RectangleD rect, StiBorder border)
        {
            return StiBorderElementHelper.GetBorderContentRect(rect, border, StiScale.Factor);
        }

        internal static Rectangle GetBorderContentRect(Rectangle rect, StiBorder border)
        {
            return GetBorderContentRect(RectangleD.CreateFromRectangle(rect), border).ToRectangle();
        }

        /// <summary>
        /// Elements without a title interface yield an empty rectangle and nothing is drawn.
        /// </summary>
        internal static Rectangle PaintTitle(System.Drawing.Graphics g, StiElement element, Rectangle rect, StiTitle title)
        {
            var titleElement = element as IStiTitleElement;
            if (titleElement == null)
                return Rectangle.Empty;

            var titleText = StiReportParser.Parse(title?.Text, element, true);

            return StiElementGdiPainter.PaintTitle(g, RectangleD.CreateFromRectangle(rect), titleElement, titleText).ToRectangle();
        }

        internal static RectangleD GetTitleLocation(StiElement element, RectangleD rect, StiTitle title)
        {
            var titleString = StiReportParser.Parse(title?.Text, element, true);
            // Fit-to-width and fit-both titles may grow to half the rectangle height; other modes
            // pass 0 as the limit.
            double sizeMode = (title != null && (title.SizeMode == StiTextSizeMode.FitHorizontal || title.SizeMode == StiTextSizeMode.FitBoth)) ? rect.Height / 2 : 0;
            var size = StiTitleMeasureHelper.MeasureTitle(rect, title, titleString, maxHeight: sizeMode);

            // The title strip spans the full width at the top of the rectangle and takes the
            // measured height.
            if (!size.IsEmpty)
                return new RectangleD(rect.X, rect.Y, rect.Width, size.Height);

            return RectangleD.Empty;
        }

        internal static Rectangle GetContentRect(IStiElement element, Rectangle rect)
        {
            //border
            var stiSimpleBorder = element is IStiSimpleBorder ? ((IStiSimpleBorder)element).Border : null;
            // Elements without a simple border pass null, which leaves the border inset to the
            // helper.
            var contentRect = GetBorderContentRect(rect, stiSimpleBorder);

            //title
            var stiTitle = element is IStiTitleElement ? ((IStiTitleElement)element).Title as StiTitle : null;
            var titleString = StiReportParser.Parse(stiTitle?.Text, element as StiComponent, true);
            
            // The title is measured against the full rectangle, not the border-reduced one, and is
            // limited to half its height.
            int height = rect.Height / 2;
            var measureTitleSize = StiTitleMeasureHelper.MeasureTitle(RectangleD.CreateFromRectangle(rect), stiTitle, titleString, maxHeight: height);
            
            //corner radius
            var cornerRadius = (element as IStiCornerRadius)?.CornerRadius.Clone() as StiCornerRadius;

            // Title padding is added in element and global scale, so padding 4+4 at both factors
            // 1.5 adds 18 to the title height.
            var padding = ((IStiTitlePadding)stiTitle)?.Padding;
            if (padding != null)
                measureTitleSize.Height += (padding.Top + padding.Bottom) * StiElementScale.Factor(element) * StiScale.Factor;

            if (!measureTitleSize.IsEmpty)
            {
                // The title height is truncated to whole pixels before the content is shifted down
                // and shortened.
                contentRect.Y += (int)measureTitleSize.Height;
                contentRect.Height -= (int)measureTitleSize.Height;

                if (cornerRadius != null)
                {
                    // The title already covers the top corners, so their radii shrink by its
                    // height, never below zero. A radius of 10 under a 24-high title becomes 0;
                    // under a 6-high title it becomes 4.
                    float topLeftValue = cornerRadius.TopLeft - (float)measureTitleSize.Height;
                    float topRightValue = cornerRadius.TopRight - (float)measureTitleSize.Height;
                    cornerRadius.TopLeft = topLeftValue < 0f ? 0 : topLeftValue;
                    cornerRadius.TopRight = topRightValue < 0f ? 0 : topRightValue;
                }
            }

            //corner radius
            var contentRectD = RectangleD.CreateFromRectangle(contentRect);
            double scaleFactor = StiElementScale.Factor(element) * StiScale.Factor;
            // The remaining rounded corners may push the content further inward. Fixed-height
            // elements are passed through as a separate case.
            contentRectD = StiCornerRadiusHelper.FitRectIntoCornerRadius(contentRectD, cornerRadius, scaleFactor, element is IStiFixedHeightElement);

            //padding
            contentRect = StiPaddingHelper.ApplyPadding(element, contentRectD, StiScale.Factor).ToRectangle();
            return contentRect;
        }
    }
}
