/*
 * Paints an image element's states: a translucent green default background, nothing for a
 * no-result state, and a localized image-not-specified status when the element is not defined.
 */
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiImageElementWpfPainter : StiAtomElementWpfPainter
    {
        /// <summary>
        /// An alpha of 50 out of 255 keeps the green fill mostly transparent.
        /// </summary>
        public override System.Windows.Media.Color DefaultBackgroundColor => System.Windows.Media.Color.FromArgb(50, 0, 255, 0);

        /// <summary>
        /// The body is empty, so a no-result state adds nothing to dc.
        /// </summary>
        public override void PaintNoResult(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {

        }

        public override void PaintNotDefined(DrawingContext dc, System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
            PaintNotDefinedStatus(dc, rect, element, Loc.Get("Dashboard", "ImageNotSpecified"), GetElementIdent(element));
        }
    }
}
