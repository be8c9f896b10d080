/*
 * Draws the flowchart preparation symbol, a hexagon with two pointed ends, as one Avalonia Path
 * added to the shape visual. Draw reads the direction from the shape's preparation type to choose
 * horizontal or vertical points. It joins seven points with six line segments and styles the path
 * from the shape's brush, border colour, size and style.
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
	internal sealed class StiFlowchartPreparationShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
            // A direct cast, so a shape whose ShapeType is not a preparation type throws
            // InvalidCastException here.
            var shapeType = (StiFlowchartPreparationShapeType)shape.ShapeType;
			var r = new Rect(0, 0, visual.Width, visual.Height);
            // h and w serve only the Left/Right branch, with h being the middle height. h5 and w2
            // serve only the other branch, with w2 being the middle width.
            var h = r.Height / 2;
            var w = r.Width / 5;
            var h5 = r.Height / 5;
            var w2 = r.Width / 2;

            Point p1, p2, p3, p4, p5, p6, p7;
            switch (shapeType.Direction)
            {
                // Left and Right give a hexagon with pointed left and right ends, each point one
                // fifth of the width deep; for a width of 100 the flat top runs from x = 20 to x =
                // 80.
                case StiShapeDirection.Left:
                case StiShapeDirection.Right:
                    p1 = new Point(r.X, r.Y + h);
                    p2 = new Point(r.X + w, r.Y);
                    p3 = new Point(r.Right - w, r.Y);
                    p4 = new Point(r.Right, r.Y + h);
                    p5 = new Point(r.Right - w, r.Bottom);
                    p6 = new Point(r.X + w, r.Bottom);
                    // p7 repeats p1, so the last segment closes the outline at the left tip.
                    p7 = new Point(r.X, r.Y + h);
                    break;

                // Up, Down and any other value give pointed top and bottom ends, each one fifth of
                // the height deep.
                default:
                    // For a 100 by 100 visual the sides run from y = 20 to y = 80, and the tips
                    // sit at (50,0) and (50,100).
                    p1 = new Point(r.X, r.Y + h5);
                    p2 = new Point(r.X + w2, r.Y);
                    p3 = new Point(r.Right, r.Y + h5);
                    p4 = new Point(r.Right, r.Bottom - h5);
                    p5 = new Point(r.X + w2, r.Bottom);
                    p6 = new Point(r.X, r.Bottom - h5);
                    p7 = new Point(r.X, r.Y + h5);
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
                    new LineSegment { Point = p6 },
                    new LineSegment { Point = p7 }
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
