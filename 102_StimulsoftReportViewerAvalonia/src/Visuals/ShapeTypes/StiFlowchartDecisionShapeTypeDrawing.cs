/*
 * Draws the flowchart decision symbol as one Avalonia Path added to the shape visual: a diamond
 * touching the middle of each edge of the visual, filled and stroked from the shape's brush,
 * border colour and size.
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
	internal sealed class StiFlowchartDecisionShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var r = new Rect(0, 0, visual.Width, visual.Height);

            // The vertices run clockwise from the left middle. For a 100 by 60 visual they are
            // (0,30), (50,0), (100,30) and (50,60), and p5 repeats p1 so the last segment returns
            // to the start.
            var p1 = new Point(r.X, r.Y + r.Height / 2);
            var p2 = new Point(r.X + r.Width / 2, r.Y);
            var p3 = new Point(r.Right, r.Y + r.Height / 2);
            var p4 = new Point(r.X + r.Width / 2, r.Bottom);
            var p5 = new Point(r.X, r.Y + r.Height / 2);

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
            // Style is applied after the other path properties are set and before the path joins
            // the visual's children.
            path.Init(shape.Style);
			visual.Children.Add(path);
		}
        #endregion
	}
}
