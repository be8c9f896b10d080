/*
 * Builds a seven-point block arrow outline for a report shape and adds it to the shape's visual as
 * a filled, stroked Avalonia Path. Draw reads the direction and proportions from the shape's
 * StiArrowShapeType and works out a shaft inset and a head length in the visual's own coordinates.
 * It then picks one of four point layouts and joins the points with straight segments from p1.
 * Fill, border colour, stroke thickness and pen style all come from the StiShape.
 */
using System;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Media;
using Avalonia.Controls.Shapes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
	internal sealed class StiArrowShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods.override
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var shapeType = (StiArrowShapeType)shape.ShapeType;
			// Uses local coordinates with the origin at the visual's top-left, so X and Y are 0
			// and the path matches the visual's size.
			var rect = new Rect(0d, 0d, visual.Width, visual.Height);
			double offset;
			double arrowHeight;
			Point p1;
			Point p2;
			Point p3;
			Point p4;
			Point p5;
			Point p6;
			Point p7;

			if (shapeType.Direction == StiShapeDirection.Up || shapeType.Direction == StiShapeDirection.Down)
			{
				// ArrowWidth is a fraction of the cross axis. With width 100 and ArrowWidth 0.25,
				// offset is 25 and the shaft runs from x 25 to x 75, while the head spans the full
				// width.
				offset = rect.Width * shapeType.ArrowWidth;

				// A zero ArrowHeight means a default head length of half the shorter side. For 100
				// by 200 that is min(50, 100) = 50, so an Up arrow has its tip at (50, 0) and its
				// head base at y 50. Any other value is taken as a fraction of the height.
				if (shapeType.ArrowHeight == 0)
					arrowHeight = Math.Min(rect.Width / 2, rect.Height / 2);
				else
					arrowHeight = rect.Height * shapeType.ArrowHeight;

				if (shapeType.Direction == StiShapeDirection.Up)
				{
					// The points go round the outline: shaft base p1 and p2, up the shaft to p3,
					// out to head corner p4, tip p5 at the centre, the other head corner p6, and
					// back in to p7.
					p1 = new Point(rect.X + offset, rect.Y + rect.Height);
					p2 = new Point(rect.X + rect.Width - offset, rect.Y + rect.Height);
					p3 = new Point(rect.X + rect.Width - offset, rect.Y + arrowHeight);
					p4 = new Point(rect.X + rect.Width, rect.Y + arrowHeight);
					p5 = new Point(rect.X + rect.Width / 2, rect.Y);
					p6 = new Point(rect.X, rect.Y + arrowHeight);
					p7 = new Point(rect.X + offset, rect.Y + arrowHeight);
				}
				else
				{
					p1 = new Point(rect.X + offset, rect.Y);
					p2 = new Point(rect.X + rect.Width - offset, rect.Y);
					p3 = new Point(rect.X + rect.Width - offset, rect.Y + rect.Height - arrowHeight);
					p4 = new Point(rect.X + rect.Width, rect.Y + rect.Height - arrowHeight);
					p5 = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height);
					p6 = new Point(rect.X, rect.Y + rect.Height - arrowHeight);
					p7 = new Point(rect.X + offset, rect.Y + rect.Height - arrowHeight);
				}
			}
			else
			{
				// Horizontal arrows swap the axes, so the shaft inset is a fraction of the height
				// and the head length a fraction of the width, with the same default for zero.
				offset = rect.Height * shapeType.ArrowWidth;

				if (shapeType.ArrowHeight == 0)
					arrowHeight = Math.Min(rect.Width / 2, rect.Height / 2);
				else
					arrowHeight = rect.Width * shapeType.ArrowHeight;

				if (shapeType.Direction == StiShapeDirection.Left)
				{
					p1 = new Point(rect.X + rect.Width, rect.Y + offset);
					p2 = new Point(rect.X + rect.Width, rect.Y + rect.Height - offset);
					p3 = new Point(rect.X + arrowHeight, rect.Y + rect.Height - offset);
					p4 = new Point(rect.X + arrowHeight, rect.Y + rect.Height);
					p5 = new Point(rect.X, rect.Y + rect.Height / 2);
					p6 = new Point(rect.X + arrowHeight, rect.Y);
					p7 = new Point(rect.X + arrowHeight, rect.Y + offset);
				}
				else
				{
					// Reached for Right and for any direction other than Up, Down or Left.
					p1 = new Point(rect.X, rect.Y + offset);
					p2 = new Point(rect.X, rect.Y + rect.Height - offset);
					p3 = new Point(rect.X + rect.Width - arrowHeight, rect.Y + rect.Height - offset);
					p4 = new Point(rect.X + rect.Width - arrowHeight, rect.Y + rect.Height);
					p5 = new Point(rect.X + rect.Width, rect.Y + rect.Height / 2);
					p6 = new Point(rect.X + rect.Width - arrowHeight, rect.Y);
					p7 = new Point(rect.X + rect.Width - arrowHeight, rect.Y + offset);
				}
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

            // The pen style is applied once the stroke brush and thickness are set, and before the
            // path joins the visual's children.
            StiAvaloniaPenStyleHelper.Init(path, shape.Style);
            visual.Children.Add(path);
		}
		#endregion
	}
}
