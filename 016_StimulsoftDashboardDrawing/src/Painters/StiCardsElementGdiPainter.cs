/*
 * Paints the empty-data placeholder for cards elements. It builds a cards visual over a clone of
 * the element and draws that visual's empty-data view in the rectangle. All other painting comes
 * from the atom base painter.
 */
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Visuals.Cards;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;

using System.Runtime.ConstrainedExecution;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public class StiCardsElementGdiPainter : StiAtomElementGdiPainter
    {
        public override void PaintEmptyData(System.Drawing.Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            // The visual is built over a copy rather than the live element.
            var cardsElement = ((StiCardsElement)element).Clone() as StiCardsElement;

            var visual = new StiCardsVisual(cardsElement, null);
            visual.DrawEmptyData(g, rect.ToRectangleF());
        }
    }
}
