/*
 * Paints a dashboard text element: the shared title and background first, then the inherited text
 * drawing over them, and last a border around the rectangle left after the element margins are
 * applied at the page zoom.
 */
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters.Dashboard
{
    public class StiTextElementGdiPainter : StiTextGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            StiElementGdiPainterHelper.PaintTitle(component, e);

            // The base painter runs after the title, so the text is drawn over the title
            // background.
            base.Paint(component, e);

            var rect = component.GetPaintRectangle();
            var element = (IStiComponentElement)component;

            rect = StiComponentElementHelper.ConvertElementMargins(element, rect, component.Page.Zoom);
            this.PaintBorder(component, e.Graphics, rect.ToRectangleF(), (float)component.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
        }
    }
}
