/*
 * Draws the flowchart sort symbol as one Avalonia Path added to the shape visual: a diamond split
 * by a horizontal line through its middle, styled from the shape's brush, border colour, size and
 * style.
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
	internal sealed class StiFlowchartSortShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var r = new Rect(0, 0, visual.Width, visual.Height);
            var h = r.Height / 2;
            var w = r.Width / 2;

            // The first four segments trace the diamond clockwise back to the left middle, then p6
            // draws the dividing line straight across to the right middle. For an 80 by 40 visual
            // the points are (0,20), (40,0), (80,20), (40,40), (0,20) and (80,20).
            var p1 = new Point(r.X, r.Y + h);
            var p2 = new Point(r.X + w, r.Y);
            var p3 = new Point(r.Right, r.Y + h);
            var p4 = new Point(r.X + w, r.Bottom);
            var p5 = new Point(r.X, r.Y + h);
            // The dividing segment lies along the diamond's middle and encloses no area of its
            // own, so it adds a stroked line but no extra fill.
            var p6 = new Point(r.Right, r.Y + h);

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
