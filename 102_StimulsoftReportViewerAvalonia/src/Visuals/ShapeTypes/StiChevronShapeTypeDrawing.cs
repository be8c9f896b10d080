/*
 * Draws a chevron, a band with a pointed end and a matching notch at the other end, as a
 * seven-point outline added to the shape's visual. Draw takes the depth of the point from the
 * shorter side and picks one of four layouts from the StiChevronShapeType direction. It joins the
 * points with straight segments from p1, and the last point repeats the first. Fill, border
 * colour, stroke thickness and pen style come from the StiShape.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Media;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
	internal sealed class StiChevronShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods.override
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var shapeType = (StiChevronShapeType)shape.ShapeType;
			var rect = new Rect(0d, 0d, visual.Width, visual.Height);
			Point p1;
			Point p2;
			Point p3;
			Point p4;
			Point p5;
			Point p6;
			Point p7;

			// Sets the depth of both the tip and the notch to half the shorter side. For a square
			// of 100, the notch point and the tip base both reach the centre line at 50.
			var width = rect.Width > rect.Height ? rect.Height / 2 : rect.Width / 2;

			switch (shapeType.Direction)
			{
				// For 200 by 100, width is 50 and the points are (0,0), notch (50,50), (0,100),
				// (150,100), tip (200,50), (150,0) and back to (0,0).
				case StiShapeDirection.Right:
					p1 = new Point(rect.X, rect.Y);
					p2 = new Point(rect.X + width, rect.Y + rect.Height / 2);
					p3 = new Point(rect.X, rect.Bottom);
					p4 = new Point(rect.Right - width, rect.Bottom);
					p5 = new Point(rect.Right, rect.Y + rect.Height / 2);
					p6 = new Point(rect.Right - width, rect.Y);
					p7 = new Point(rect.X, rect.Y);
					break;

				// Left mirrors Right, with the tip at (X, mid-height) and the notch pointing in
				// from the right edge to Right - width.
				case StiShapeDirection.Left:
					p1 = new Point(rect.Right, rect.Y);
					p2 = new Point(rect.X + width, rect.Y);
					p3 = new Point(rect.X, rect.Y + rect.Height / 2);
					p4 = new Point(rect.X + width, rect.Bottom);
					p5 = new Point(rect.Right, rect.Bottom);
					p6 = new Point(rect.Right - width, rect.Y + rect.Height / 2);
					p7 = new Point(rect.Right, rect.Y);
					break;

				// Up turns the layout, putting the tip at the top centre and raising the notch
				// from the bottom edge to Bottom - width.
				case StiShapeDirection.Up:
					p1 = new Point(rect.X, rect.Y + width);
					p2 = new Point(rect.X + rect.Width / 2, rect.Y);
					p3 = new Point(rect.Right, rect.Y + width);
					p4 = new Point(rect.Right, rect.Bottom);
					p5 = new Point(rect.X + rect.Width / 2, rect.Bottom - width);
					p6 = new Point(rect.X, rect.Bottom);
					p7 = new Point(rect.X, rect.Y + width);
					break;

				// Reached for Down and any direction not listed. The notch is at the top centre
				// and the tip at the bottom centre.
				default:
					p1 = new Point(rect.X, rect.Y);
					p2 = new Point(rect.X + rect.Width / 2, rect.Y + width);
					p3 = new Point(rect.Right, rect.Y);
					p4 = new Point(rect.Right, rect.Bottom - width);
					p5 = new Point(rect.X + rect.Width / 2, rect.Bottom);
					p6 = new Point(rect.X, rect.Bottom - width);
					p7 = new Point(rect.X, rect.Y);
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

			var pathGeometry = new PathGeometry();
			pathGeometry.Figures.Add(pathFigure);

            var path = new Path
            {
                Width = visual.Width,
                Height = visual.Height,
                Fill = StiBrushHelper.ToBrush(shape.Brush),
                Stroke = StiColorHelper.ToBrush(shape.BorderColor),
                StrokeThickness = shape.Size,
                Data = pathGeometry
            };

            StiAvaloniaPenStyleHelper.Init(path, shape.Style);
            visual.Children.Add(path);
		}
		#endregion
	}
}
