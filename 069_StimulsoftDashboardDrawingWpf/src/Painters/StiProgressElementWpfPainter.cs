/*
 * Draws the empty-data picture for a progress element by building a progress visual from a clone
 * of the element and a single zero-valued iteration, then rendering it into the element rect.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Dashboard.Visuals.Progress.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using SWM = System.Windows.Media;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    public class StiProgressElementWpfPainter : StiAtomElementWpfPainter
    {
        #region Methods
        public override void PaintEmptyData(SWM.DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            StiProgressElement progressElement = (element as StiProgressElement).Clone() as StiProgressElement;

            List<StiProgressIteration> items = new List<StiProgressIteration>();
            StiProgressIteration item = new StiProgressIteration
            {
                Value = 0
            };
            // When the element shows blanks, the lone item gets the localized Blank series name;
            // otherwise its series stays unset.
            var showBlanksComp = element as IStiShowBlanks;
            if (showBlanksComp != null && showBlanksComp.ShowBlanks)
                item.Series = StiLocalization.Get("Dashboard", "Blank");

            items.Add(item);

            // The visual always receives exactly one item, so the empty state looks like a single
            // progress entry at zero.
            var visual = StiProgressVisualCreator.CreateProgressVisual(progressElement, items);

            StiWpfVisualHelper.Draw(visual, dc, rect.ToRectangleF());
        }
        #endregion
    }
}
