/*
 * Paints a vertical-line shape type into a WPF DrawingContext. It fills the shape's bounds with
 * the shape's brush, then draws a line down the middle in the shape's border colour, size and dash
 * style. A context of any other type is rejected with an exception.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public class StiVerticalLineWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region Methods
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, System.Drawing.RectangleF rect, float zoom)
        {
            if (!(context is System.Windows.Media.DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            System.Windows.Media.DrawingContext dc = context as System.Windows.Media.DrawingContext;

            System.Windows.Rect rectD = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            
            System.Windows.Media.Brush fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            Pen borderPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
            
            borderPen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);

            // The fill is drawn first and with no pen, so the line drawn next is painted over it
            // instead of being hidden by it.
            StiWpfDrawing.DrawRectangle(dc, fillBrush, null, rectD);

            // The line sits at the horizontal centre and runs from top to bottom; for a rect with
            // X 10 and width 20 it runs along x = 20.
            StiWpfDrawing.DrawLine(dc, borderPen, new System.Windows.Point(rectD.X + rectD.Width / 2, rectD.Y),
                new System.Windows.Point(rectD.X + rectD.Width / 2, rectD.Bottom));
        }
        #endregion
    }
}
