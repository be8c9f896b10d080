/*
 * Paints a progress dashboard element with GDI. It adds a sort button to the checkbox title, and
 * it draws an empty-data placeholder from a single zero-valued iteration.
 */
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Dashboard.Visuals.Progress.Helpers;
using System.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiProgressElementGdiPainter : StiAtomElementGdiPainter
    {
        #region Methods.Paint

        public override void PaintCheckBoxTitle(Graphics g, RectangleD rect, IStiElement element)
        {
            // The base title is drawn first, so the sort button painted into the same rectangle
            // lies on top.
            base.PaintCheckBoxTitle(g, rect, element);
            StiSortElementGdiPainter.PaintSortButton(g, rect, element);
        }

        public override void PaintEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            // The visual is built from a clone, so the element itself is not handed to it.
            var newElement = ((StiProgressElement)element).Clone() as StiProgressElement;

            var data = new List<StiProgressIteration>();
            var iteration = new StiProgressIteration { Value = decimal.Zero  };
            // The localized "Blank" series name is set only when blanks are shown.
            if (element is IStiShowBlanks showBlanks && showBlanks.ShowBlanks)
                iteration.Series = StiLocalization.Get("Dashboard", "Blank");
            data.Add(iteration);

            var visual = StiProgressVisualCreator.CreateProgressVisual(newElement, data);
            // The zoom argument is not used.
            visual.Draw(g, rect.ToRectangleF());
        }

        #endregion
    }
}
