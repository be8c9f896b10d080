/*
 * Draws a flowchart preparation hexagon into a WPF DrawingContext, filled with the shape's brush
 * and outlined with a pen from its border color, size and dash style. The shape type's Direction
 * picks between two layouts. For Left and Right the two points sit at the middle of the left and
 * right edges; for Up and Down they sit at the middle of the top and bottom edges. Each layout is
 * one PathFigure that ends where it started.
 */
using System;
using Stimulsoft.Report.Wpf;
using System.Windows.Media;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components;
using System.Drawing;

namespace Stimulsoft.Report.Painters
{
    public class StiFlowchartPreparationWpfShapeTypePainter : StiWpfShapeTypePainter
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

            // The as-cast yields null for other shape types, so the switch would throw on
            // Direction; directions without a case leave the figure without segments.
            StiFlowchartPreparationShapeType flowchartPreparationShape = (shapeType as StiFlowchartPreparationShapeType);

            double middleHeight = wpfRect.Height / 2;
            // quarterWidth holds a fifth of the width and is the horizontal inset of the left and
            // right points; fifthHeight is the matching vertical inset for the Up and Down layout.
            double quarterWidth = wpfRect.Width / 5;
            double fifthHeight = wpfRect.Height / 5;
            double middleWidth = wpfRect.Width / 2;

            var streamGeom = new PathGeometry();
            var figure = new PathFigure();
            streamGeom.Figures.Add(figure);

            switch (flowchartPreparationShape.Direction)
            {
                case StiShapeDirection.Left:
                case StiShapeDirection.Right:
                    {
                        // For a 100 by 50 rect at the origin the vertices are (0,25), (20,0),
                        // (80,0), (100,25), (80,50) and (20,50).
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y + middleHeight);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + quarterWidth, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right - quarterWidth, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + middleHeight), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right - quarterWidth, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + quarterWidth, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + middleHeight), true));
                    }
                    break;

                case StiShapeDirection.Up:
                case StiShapeDirection.Down:
                    {
                        // For a 50 by 100 rect at the origin the vertices are (0,20), (25,0),
                        // (50,20), (50,80), (25,100) and (0,80), so the vertical sides span the
                        // middle three fifths.
                        figure.StartPoint = new System.Windows.Point(wpfRect.X, wpfRect.Y + fifthHeight);
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + middleWidth, wpfRect.Y), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Y + fifthHeight), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.Right, wpfRect.Bottom - fifthHeight), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X + middleWidth, wpfRect.Bottom), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Bottom - fifthHeight), true));
                        figure.Segments.Add(new LineSegment(new System.Windows.Point(wpfRect.X, wpfRect.Y + fifthHeight), true));
                    }
                    break;
            }

            g.DrawGeometry(fillBrush, pen, streamGeom);
        }
        #endregion
    }
}
