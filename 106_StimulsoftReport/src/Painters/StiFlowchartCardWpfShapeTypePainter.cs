/*
 * Draws a flowchart card into a WPF DrawingContext: a rectangle with its top-left corner cut off
 * diagonally. It is filled with the shape's brush and outlined with a pen built from the shape's
 * border color, size and dash style. The outline is one PathFigure, so a single DrawGeometry call
 * both fills and strokes it.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartCardWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            // A null context or any other drawing surface fails this type test, so the method
            // throws before anything is drawn.
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var g = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);

            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            figure.StartPoint = new System.Windows.Point(wpfRect.Right, wpfRect.Y);
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));
            // The cut runs from a fifth of the height down the left edge to a fifth of the width
            // along the top; for a 100 by 50 rect at the origin that is (0,10) to (20,0).
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 5), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + wpfRect.Width / 5, wpfRect.Y), true));
            figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));

            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
