/*
 * Draws the flowchart collate symbol, two triangles meeting at their tips in the centre, as one
 * Avalonia Path added to the shape visual. Draw reads the direction from the shape's collate shape
 * type and builds a five-point outline in the visual's own coordinates, starting at (0,0). It then
 * styles the path from the shape's brush, border colour, size and style.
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
	internal sealed class StiFlowchartCollateShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			// A direct cast, so a shape whose ShapeType is not a collate type throws
			// InvalidCastException here.
			var shapeType = (StiFlowchartCollateShapeType)shape.ShapeType;
			var r = new Rect(0, 0, visual.Width, visual.Height);

            Point p1, p2, p3, p4, p5;
            // Left and Right draw the triangles pointing at each other side-to-side; Up, Down and
            // any other value use the mirrored crossing.
            switch (shapeType.Direction)
            {
                case StiShapeDirection.Left:
                case StiShapeDirection.Right:
                    // The outline runs top-left to bottom-right, up the right edge, across to
                    // bottom-left, then up the left edge. The two diagonals cross at the centre,
                    // so the triangles have vertical outer edges.
                    p1 = new Point(r.X, r.Y);
                    p2 = new Point(r.Right, r.Bottom);
                    p3 = new Point(r.Right, r.Y);
                    p4 = new Point(r.X, r.Bottom);
                    p5 = new Point(r.X, r.Y);
                    break;

                default:
                    // Same crossing, but the closing edges run along the bottom and the top, so
                    // the triangles sit above and below the centre.
                    p1 = new Point(r.X, r.Y);
                    p2 = new Point(r.Right, r.Bottom);
                    p3 = new Point(r.X, r.Bottom);
                    p4 = new Point(r.Right, r.Y);
                    p5 = new Point(r.X, r.Y);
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
                    new LineSegment { Point = p5 }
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
