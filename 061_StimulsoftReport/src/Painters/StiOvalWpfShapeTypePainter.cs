/*
 * Paints an ellipse that fits the shape's rectangle into a WPF DrawingContext, turning the shape's
 * brush and border into WPF objects and drawing both in one DrawEllipse call.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using System;
using System.Windows.Media;

namespace Stimulsoft.Report.Painters
{
    public class StiOvalWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // A context that is not a DrawingContext throws before drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // The center is the rectangle's midpoint and the radii are half its width and height;
            // e.g. a 100 by 40 rect at the origin gives center (50,20) and radii 50 and 20. A None
            // pen style passes a null pen, so only the fill is drawn.
            g.DrawEllipse(brush, shape.Style != StiPenStyle.None ? pen : null, 
                new System.Windows.Point(wpfRect.X + wpfRect.Width / 2.0, wpfRect.Y + wpfRect.Height / 2.0), 
                wpfRect.Width / 2.0, wpfRect.Height / 2.0);
        }

        #endregion
    }
}
