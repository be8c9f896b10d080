/*
 * Paints a plain rectangle for a report shape into a WPF DrawingContext by handing the converted
 * brush and border pen to StiWpfDrawing.DrawRectangle.
 */
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using System.Windows.Media;

namespace Stimulsoft.Report.Painters
{
    public class StiRectangleWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods

        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            // Any other context type throws before drawing.
            if (!(context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var g = context as DrawingContext;
            var wpfRect = GetRect(shape, rect);
            var brush = shape.Brush.ToWpfBrush();
            var pen = new Pen(shape.BorderColor.ToWpfBrush(), shape.Size)
            {
                DashStyle = Wpf.StiPenHelper.GetPenStyle(shape.Style)
            };

            // A None pen style passes a null pen, so only the fill is drawn; the converted brush
            // is passed as it is.
            StiWpfDrawing.DrawRectangle(g, brush, shape.Style != StiPenStyle.None ? pen : null, wpfRect);
        }

        #endregion
    }
}
