/*
 * Draws a flowchart off-page connector into a WPF DrawingContext: a pentagon made from a rectangle
 * with one side drawn out to a point at the middle of that side. The shape type's Direction
 * chooses which side carries the point. The point's depth is a fifth of the bounds along that
 * axis. Each branch builds one PathFigure that ends where it started, filled with the shape's
 * brush and stroked with a pen from its border color, size and style.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartOffPageConnectorWpfShapeTypePainter : StiWpfShapeTypePainter
    {
        #region StiWpfShapeTypePainter override
        public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            var g = context as DrawingContext;
            var penColor = StiColorHelper.ColorToWpfColor(shape.BorderColor);

            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
            var fillBrush = StiBrushHelper.BrushToWpfBrush(shape.Brush);
            var pen = new System.Windows.Media.Pen(new SolidColorBrush(penColor), shape.Size);
            pen.DashStyle = StiPenHelper.GetPenStyle(shape.Style);

            // The as-cast yields null for any other shape type, so reading Direction in the switch
            // would throw; a Direction value with no case adds no segments.
            var shapeType2 = (shapeType as StiFlowchartOffPageConnectorShapeType);
            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            // These are the point depths: for a 100 by 50 rect, stepY is 10 and stepX is 20.
            double stepY = wpfRect.Height / 5;
            double stepX = wpfRect.Width / 5;

            switch (shapeType2.Direction)
            {
                case StiShapeDirection.Down:
                    {
                        // The point is at the bottom centre, and the sides end stepY above the
                        // bottom, giving (0,0), (100,0), (100,40), (50,50) and (0,40) for the 100
                        // by 50 example.
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom - stepY), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom - stepY), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y), true));
                    }
                    break;

                case StiShapeDirection.Up:
                    {
                        // Mirror of Down: the sides stop stepY below the top and the point sits at
                        // the top centre, (50,0) in the example.
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Bottom);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + stepY), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + wpfRect.Width / 2, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + stepY), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));
                    }
                    break;

                case StiShapeDirection.Left:
                    {
                        // The point is at the left middle: the top and bottom edges begin stepX in
                        // from the left, so the example runs from (20,0) to (100,0), (100,50),
                        // (20,50) and out to (0,25).
                        figure.StartPoint = new System.Windows.Point(wpfRect.X + stepX, wpfRect.Y);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + stepX, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + wpfRect.Height / 2), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + stepX, wpfRect.Y), true));
                    }
                    break;

                case StiShapeDirection.Right:
                    {
                        // The point is at the right middle: the top and bottom edges end stepX
                        // short of the right edge, at x 80 in the example, and meet at (100,25).
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right - stepX, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + wpfRect.Height / 2), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right - stepX, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y), true));
                    }
                    break;
            }

            // One DrawGeometry call fills the pentagon and strokes its outline.
            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
