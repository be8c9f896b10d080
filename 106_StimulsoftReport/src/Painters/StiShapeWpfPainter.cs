/*
 * Paints a shape component on a WPF DrawingContext by handing the drawing to the component's
 * ShapeType with the page zoom, then overlays markers and event and condition indicators; image
 * export goes to the GDI painter for StiShape.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Media;
using System.Windows;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
    public class StiShapeWpfPainter : StiComponentWpfPainter
    {
        #region methods
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiShape), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var shape = component as StiShape;

            shape.InvokePainting(shape, e);
            // A handler setting e.Cancel skips drawing; a disabled shape is still drawn in the
            // designer.
            if (!e.Cancel && (shape.Enabled || shape.IsDesigning))
            {
                DrawingContext g = e.Context as DrawingContext;
                RectangleD rect = shape.GetPaintRectangle(true, false);

                if ((rect.Width > 0) && (rect.Height > 0))
                {
                    System.Windows.Rect rect2 = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
                    // The shape type draws into the unclipped paint rectangle as a RectangleF,
                    // scaled by the page zoom.
                    shape.ShapeType.Paint(g, shape, rect.ToRectangleF(), (float)shape.Page.Zoom);

                    PaintMarkers(shape, g, rect2);
                    PaintEvents(shape, g, rect2);
                    PaintConditions(shape, g, rect2);
                }
            }

            // Cleared so the painted event always sees Cancel false.
            e.Cancel = false;
            shape.InvokePainted(shape, e);
        }
        #endregion
    }
}
