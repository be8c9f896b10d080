/*
 * Wraps a cards dashboard element for drawing. Render builds a cards visual from the element and
 * its data table. Paint and GetContentRectangle then hand their work to that visual, so Render has
 * to run before either of them.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Visuals.Cards;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    public class StiCardsAtom : StiElementAtom
    {
        StiCardsVisual visual;

        protected StiCardsElement CardsElement => Element as StiCardsElement;

        public override void Paint(System.Drawing.Graphics g)
        {
            visual.Draw(g, Location.ToRectangleF());
        }
        
        public override void Render()
        {
            // A new visual is built on each call, so changes to the element or its data show up
            // only after the next Render.
            visual = new StiCardsVisual(CardsElement, DataTable);
        }

        public RectangleF GetContentRectangle(RectangleD rect)
        {
            return visual.GetContentRectangle(rect.ToRectangleF());
        }
        
        public StiCardsAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
