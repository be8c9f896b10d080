/*
 * Draws the flowchart off-page connector, a rectangle with one side drawn out to a point, as one
 * Avalonia Path added to the shape visual. Draw reads the direction from the shape's off-page
 * connector type and picks six points in the visual's own coordinates. It joins them with five
 * line segments and styles the path from the shape's brush, border colour, size and style.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
	internal sealed class StiFlowchartOffPageConnectorShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
            // A direct cast, so a shape whose ShapeType is not an off-page connector type throws
            // InvalidCastException here.
            var shapeType = (StiFlowchartOffPageConnectorShapeType)shape.ShapeType;
			var r = new Rect(0, 0, visual.Width, visual.Height);
            // h is the depth of the point for Up and Down, and w is the depth for Left and the
            // default branch. For a 100 by 50 visual, h = 10 and w = 20.
            var h = r.Height / 5;
            var w = r.Width / 5;

            Point p1, p2, p3, p4, p5, p6;
            switch (shapeType.Direction)
            {
                // Down points the tip down at the bottom centre and Up points it up at the top
                // centre, both using h.
                case StiShapeDirection.Down:
                    p1 = new Point(r.X, r.Y);
                    p2 = new Point(r.Right, r.Y);
                    // For a height of 50 the sides stop at y = 40, and the tip sits at half the
                    // width on y = 50.
                    p3 = new Point(r.Right, r.Bottom - h);
                    p4 = new Point(r.X + r.Width / 2, r.Bottom);
                    p5 = new Point(r.X, r.Bottom - h);
                    p6 = new Point(r.X, r.Y);
                    break;

                case StiShapeDirection.Up:
                    p1 = new Point(r.X, r.Bottom);
                    p2 = new Point(r.X, r.Y + h);
                    p3 = new Point(r.X + r.Width / 2, r.Y);
                    p4 = new Point(r.Right, r.Y + h);
                    p5 = new Point(r.Right, r.Bottom);
                    p6 = new Point(r.X, r.Bottom);
                    break;

                // Left places the point on the left, with its tip at the left middle, using w.
                case StiShapeDirection.Left:
                    p1 = new Point(r.X + w, r.Y);
                    p2 = new Point(r.Right, r.Y);
                    p3 = new Point(r.Right, r.Bottom);
                    p4 = new Point(r.X + w, r.Bottom);
                    // p5 is the tip. p6 repeats p1, which lies w in from the left edge, because
                    // the rectangular part starts there rather than at the corner.
                    p5 = new Point(r.X, r.Y + r.Height / 2);
                    p6 = new Point(r.X + w, r.Y);
                    break;

                // Right and any other value put the tip at the right middle. For a width of 100
                // the top and bottom edges end at x = 80 and slope to the tip at x = 100.
                default:
                    p1 = new Point(r.X, r.Y);
                    p2 = new Point(r.Right - w, r.Y);
                    p3 = new Point(r.Right, r.Y + r.Height / 2);
                    p4 = new Point(r.Right - w, r.Bottom);
                    p5 = new Point(r.X, r.Bottom);
                    p6 = new Point(r.X, r.Y);
                    break;
            }

            var pathFigure = new PathFigure
            {
                StartPoint = p1,
                Segments = new PathSegments
                {
                    new LineSegment { Point = p2 },
                    new LineSegment { Point = p3 },
                    new LineSegment { Point = p4 },
                    new LineSegment { Point = p5 },
                    new LineSegment { Point = p6 }
                }
            };
            var geometry = new PathGeometry();
            geometry.Figures.Add(pathFigure);

            var path = new Path
            {
                Width = visual.Width,
                Height = visual.Height,
                Fill = shape.Brush.ToBrush(false),
                Stroke = shape.BorderColor.ToBrush(),
                StrokeThickness = shape.Size,
                Data = geometry
            };
            path.Init(shape.Style);
			visual.Children.Add(path);
		}
        #endregion
	}
}
