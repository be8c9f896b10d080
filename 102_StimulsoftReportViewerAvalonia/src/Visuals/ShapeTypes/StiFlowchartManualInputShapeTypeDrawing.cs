/*
 * Draws the flowchart manual input symbol as one Avalonia Path added to the shape visual. The
 * shape is a quadrilateral whose top edge slopes up from the left side to the top-right corner,
 * and it has no direction variants.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
	internal sealed class StiFlowchartManualInputShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var r = new Rect(0, 0, visual.Width, visual.Height);

            var p1 = new Point(r.X, r.Bottom);
            // The left edge stops one fifth of the height below the top. For a height of 50 the
            // slope starts at y = 10 and rises to the top-right corner at y = 0.
            var p2 = new Point(r.X, r.Y + r.Height / 5);
            var p3 = new Point(r.Right, r.Y);
            var p4 = new Point(r.Right, r.Bottom);
            // p5 repeats the bottom-left start, so the outline returns along the bottom edge.
            var p5 = new Point(r.X, r.Bottom);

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
