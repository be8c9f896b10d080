/*
 * Draws a minus sign into a WPF DrawingContext as a full-width band covering the middle third of
 * the bounds. The band is filled with the shape's brush and outlined with a pen from its border
 * color, size and style.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiMinusWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var context1 = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);



            // For a rect 30 units high at Y = 0, indent is 10, so the band runs from y 10 to y 20;
            // the parts above and below are neither filled nor stroked.
            double indent = wpfRect.Height / 3;

            var streamGeom2 = new PathGeometry();
            var figure2 = new PathFigure();
            streamGeom2.Figures.Add(figure2);

            figure2.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y + indent);
            figure2.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + indent), true));
            figure2.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom - indent), true));
            figure2.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom - indent), true));
            figure2.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + indent), true));

            // One DrawGeometry call fills the band and then strokes its four edges.
            context1.DrawGeometry(fillBrush, pen, streamGeom2);
        }
        #endregion
    }
}
