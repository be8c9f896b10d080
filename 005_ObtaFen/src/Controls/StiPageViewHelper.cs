/*
 * Computes where a report page and its margins appear in a page view, converting page units with
 * ConvertToHInches and optionally scaling by the report's zoom. For a null page both methods
 * return an empty result. Only when useZoom is true do they read page.Report.Info.Zoom.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using System.Windows;

namespace ObtaFen.Controls
{
    internal static class StiPageViewHelper
    {
        #region Methods.Static
        internal static Rect GetPageViewLocation(StiPage page, bool useZoom = false)
        {
            if (page == null)
                return Rect.Empty;

            var unit = page.Unit;

            var pageBounds = page.DisplayRectangle;

            var pageWidth = unit.ConvertToHInches(pageBounds.Width);
            var pageHeight = unit.ConvertToHInches(pageBounds.Height);

            // Negative sizes are clamped to zero because WPF's Rect throws on a negative width or
            // height.
            if (pageWidth < 0)
                pageWidth = 0;

            if (pageHeight < 0)
                pageHeight = 0;

            // The fixed 10-unit offset is scaled together with the size. At zoom 1.5, a page 850
            // wide sits at x 15 with width 1275.
            if (useZoom)
            {
                var zoom = page.Report.Info.Zoom;

                return new Rect(
                    x: 10 * zoom,
                    y: 10 * zoom,
                    width: pageWidth * zoom,
                    height: pageHeight * zoom);
            }

            return new Rect(
                x: 10,
                y: 10,
                width: pageWidth,
                height: pageHeight);
        }

        internal static StiMargins GetPageViewMargins(StiPage page, bool useZoom = false)
        {
            if (page == null)
                return new StiMargins();

            var unit = page.Unit;
            var pageMargins = page.Margins;

            // Margins are converted but, unlike the page size, not clamped, so negative values
            // pass through and are scaled the same way.
            var left = unit.ConvertToHInches(pageMargins.Left);
            var right = unit.ConvertToHInches(pageMargins.Right);
            var top = unit.ConvertToHInches(pageMargins.Top);
            var bottom = unit.ConvertToHInches(pageMargins.Bottom);

            if (useZoom)
            {
                var zoom = page.Report.Info.Zoom;

                left *= zoom;
                right *= zoom;
                top *= zoom;
                bottom *= zoom;
            }

            return new StiMargins(left, right, top, bottom);
        }
        #endregion
    }
}
