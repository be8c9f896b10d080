/*
 * Paints an indicator element that has no data by building a clone with a light grey glyph and a
 * single zero-valued iteration, then drawing it through the indicator visual.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Visuals.Indicator;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiIndicatorElementWpfPainter : StiAtomElementWpfPainter
    {
        public override void PaintEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            // element must be a StiIndicatorElement. The glyph colour is changed on the object
            // returned by Clone, not on element.
            StiIndicatorElement indicator = ((StiIndicatorElement)element).Clone() as StiIndicatorElement;

            indicator.GlyphColor = System.Drawing.Color.FromArgb(240, 240, 240);

            StiIndicatorIteration iteration = new StiIndicatorIteration
            {
                Value = decimal.Zero
            };

            // Series gets the localized Blank text only when the element implements IStiShowBlanks
            // with ShowBlanks on; otherwise it stays unset.
            var si = element as IStiShowBlanks;
            if (si != null && si.ShowBlanks)
            {
                iteration.Series = Loc.Get("Dashboard", "Blank");
            }

            List<StiIndicatorIteration> iterations = new List<StiIndicatorIteration>
            {
                iteration
            };

            // The one-item list is the visual's only data; the visual is drawn into rect converted
            // to RectangleF.
            StiIndicatorVisual indicatorVisual = new StiIndicatorVisual(indicator, iterations);
            StiWpfVisualHelper.Draw(indicatorVisual, dc, rect.ToRectangleF());
        }
    }
}
