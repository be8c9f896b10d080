/*
 * Paints a dashboard chart element in three steps: the title, then the inherited chart painting,
 * then a border drawn inside the element margins scaled by the page zoom.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters.Dashboard
{
    public class StiChartElementGdiPainter : StiChartGdiPainter
    {
        #region StiChartGdiPainter override
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            StiElementGdiPainterHelper.PaintTitle(component, e);
            base.Paint(component, e);

            var rect = component.GetPaintRectangle();
            // The cast requires the component to implement IStiComponentElement, and the paint
            // rectangle is shrunk by its element margins at the page zoom before the border is
            // drawn.
            rect = StiComponentElementHelper.ConvertElementMargins((IStiComponentElement)component, rect, component.Page.Zoom);

            PaintBorder(component, e.Graphics, rect.ToRectangleF(), (float)component.Page.Zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
        }
        #endregion
    }
}
