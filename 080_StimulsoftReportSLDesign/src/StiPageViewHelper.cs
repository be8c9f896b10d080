/*
 * Converts a page's size and margins from the page's own unit with ConvertToHInches into
 * rectangles and margins for the design view, optionally scaled by a zoom factor. The one-argument
 * overloads pass useZoom as false. A null page yields Rect.Empty or a default StiMargins rather
 * than an exception.
 */
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Units;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.SLDesign
{
    internal class StiPageViewHelper
    {
        internal static Rect GetPageViewLocation(StiPage page)
        {
            return GetPageViewLocation(page, false);
        }

        /// <summary>
        /// The page is drawn offset by 10 in both directions, and the offset is scaled along with
        /// the size. Example: a converted width of 850 at Report.Info.Zoom 0.5 gives X 5 and Width
        /// 425.
        /// </summary>
        internal static Rect GetPageViewLocation(StiPage page, bool useZoom)
        {
            if (page != null)
            {
                StiUnit unit = page.Unit;
                RectangleD rect = page.DisplayRectangle;
                double width = unit.ConvertToHInches(rect.Width);
                double height = unit.ConvertToHInches(rect.Height);

                if (useZoom)
                {
                    double zoom = page.Report.Info.Zoom;
                    return new Rect(10 * zoom, 10 * zoom, width * zoom, height * zoom);
                }

                return new Rect(10, 10, width, height);
            }

            return Rect.Empty;
        }

        /// <summary>
        /// This uses Width and Height rather than DisplayRectangle and places the rectangle at the
        /// origin, without the 10 offset of GetPageViewLocation.
        /// </summary>
        internal static Rect GetPageContentView(StiPage page, bool useZoom)
        {
            if (page != null)
            {
                StiUnit unit = page.Unit;
                double width = unit.ConvertToHInches(page.Width);
                double height = unit.ConvertToHInches(page.Height);

                if (useZoom)
                {
                    double zoom = page.Report.Info.Zoom;
                    return new Rect(0, 0, width * zoom, height * zoom);
                }

                return new Rect(0, 0, width, height);
            }

            return Rect.Empty;
        }

        internal static StiMargins GetPageViewMargins(StiPage page)
        {
            return GetPageViewMargins(page, false);
        }

        internal static StiMargins GetPageViewMargins(StiPage page, bool useZoom)
        {
            if (page != null)
            {
                StiUnit unit = page.Unit;
                double left = unit.ConvertToHInches(page.Margins.Left);
                double right = unit.ConvertToHInches(page.Margins.Right);
                double top = unit.ConvertToHInches(page.Margins.Top);
                double bottom = unit.ConvertToHInches(page.Margins.Bottom);

                if (useZoom)
                {
                    // The zoom here comes from page.Zoom, whereas the two Rect methods read
                    // page.Report.Info.Zoom.
                    double zoom = page.Zoom;
                    left *= zoom;
                    right *= zoom;
                    top *= zoom;
                    bottom *= zoom;
                }
                // The arguments go in the order left, right, top, bottom.
                return new StiMargins(left, right, top, bottom);
            }

            return new StiMargins();
        }
    }
}
