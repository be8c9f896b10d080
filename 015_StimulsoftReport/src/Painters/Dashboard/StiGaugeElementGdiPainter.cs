/*
 * Paints a dashboard gauge element: the shared title and background first, then the inherited
 * gauge drawing over them, then two borders. One border follows the margin-adjusted rectangle, and
 * the second follows the rectangle that ConvertElementTitle derives from it, both at the page
 * zoom.
 */
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters.Dashboard
{
    public class StiGaugeElementGdiPainter : StiGaugeGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            StiElementGdiPainterHelper.PaintTitle(component, e);

            base.Paint(component, e);

            var rect = component.GetPaintRectangle();
            var element = (IStiComponentElement)component;

            rect = StiComponentElementHelper.ConvertElementMargins(element, rect, component.Page.Zoom);
            this.PaintBorder(component, e.Graphics, rect.ToRectangleF(), (float)component.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
           
            // This takes the margin rectangle computed above as its input, so it must run after
            // the first border is drawn.
            rect = StiComponentElementHelper.ConvertElementTitle(element, e.Graphics, rect, component.Page.Zoom);
            this.PaintBorder(component, e.Graphics, rect.ToRectangleF(), (float)component.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
        }
    }
}
