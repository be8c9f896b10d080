/*
 * Converts a report page's display rectangle and margins from the page's own unit, through the
 * unit's ConvertToHInches, into values for drawing the page in a viewer, optionally multiplied by
 * the report's zoom. Both methods only read the page and return an empty result when it is null.
 */
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Viewer;
using Key = System.Windows.Input.Key;

namespace ObtaFen.Controls
{
    internal static class StiCloudPageViewHelper
    {
        /// <summary>
        /// The rectangle is offset 10 from the origin, and with useZoom the offset is scaled too:
        /// for zoom 2 and a converted 100 by 50 page the result is (20, 20, 200, 100).
        /// </summary>
        internal static System.Windows.Rect GetPageViewLocation(StiPage page, bool useZoom = false)
        {
            if (page == null)
                return System.Windows.Rect.Empty;

            StiUnit unit = page.Unit;
            RectangleD pageRect = page.DisplayRectangle;
            double width = unit.ConvertToHInches(pageRect.Width);
            double height = unit.ConvertToHInches(pageRect.Height);

            // Negative sizes are clamped to zero because a WPF Rect rejects a negative width or
            // height.
            if (width < 0) width = 0;
            if (height < 0) height = 0;

            if (useZoom)
            {
                // Zoom is read through page.Report, so with useZoom the page must belong to a
                // report.
                var zoom = page.Report.Info.Zoom;
                return new System.Windows.Rect(10 * zoom, 10 * zoom, width * zoom, height * zoom);
            }
            else
            {
                return new System.Windows.Rect(10, 10, width, height);
            }
        }

        /// <summary>
        /// Each side is converted on its own and, with useZoom, multiplied by the same zoom; unlike
        /// the location, no offset is added and no clamping is done.
        /// </summary>
        internal static StiMargins GetPageViewMargins(StiPage page, bool useZoom = false)
        {
            if (page == null)
                return new StiMargins();

            StiUnit unit = page.Unit;
            StiMargins margins = page.Margins;

            double left = unit.ConvertToHInches(margins.Left);
            double right = unit.ConvertToHInches(margins.Right);
            double top = unit.ConvertToHInches(margins.Top);
            double bottom = unit.ConvertToHInches(margins.Bottom);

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

    }
}
