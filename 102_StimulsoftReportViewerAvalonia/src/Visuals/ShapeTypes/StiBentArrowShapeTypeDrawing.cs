/*
 * Draws a bent arrow, an L-shaped shaft ending in a triangular head, as a ten-point outline added
 * to the shape's visual. Draw sizes every part from a quarter of the visual's shorter side and
 * chooses a layout from the StiBentArrowShapeType direction. It joins the points with straight
 * segments from p1, and in each layout the last point equals the first. Fill, border colour,
 * stroke thickness and pen style come from the StiShape.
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
	internal sealed class StiBentArrowShapeTypeDrawing : StiShapeTypeDrawing
	{
		#region Methods.override
		public override void Draw(StiShapeVisual visual, StiShape shape)
		{
			var shapeType = (StiBentArrowShapeType)shape.ShapeType;
			var rect = new Rect(0d, 0d, visual.Width, visual.Height);
			Point p1;
			Point p2;
			Point p3;
			Point p4;
			Point p5;
			Point p6;
			Point p7;
			Point p8;
			Point p9;
			Point p10;

			double cornerSize;
			double arrowSize;

			// Both sizes are a quarter of the shorter side, so the head and the bend scale with
			// the narrow dimension. A square takes the else branch and gets the same result.
			if (rect.Height > rect.Width)
			{
				arrowSize = rect.Width / 4;
				cornerSize = arrowSize;
			}
			else
			{
				cornerSize = rect.Height / 4;
				arrowSize = cornerSize;
			}

			// Half the head size. It is the gap between each shaft edge and the nearer head
			// corner, and also the margin the shaft keeps from the outer edge it runs along.
			double width = arrowSize / 2;

			switch (shapeType.Direction)
			{
				// Up: the leg runs along the bottom, and the shaft climbs near the right side to a
				// head whose tip sits arrowSize in from the right edge.
				case StiShapeDirection.Up:
                    p1 = new Point(rect.X, rect.Bottom);
                    p2 = new Point(rect.X, rect.Bottom - cornerSize);
                    p3 = new Point(rect.Right - (width + cornerSize), rect.Bottom - cornerSize);
                    p4 = new Point(rect.Right - (width + cornerSize), rect.Y + arrowSize);
                    p5 = new Point(rect.Right - arrowSize * 2, rect.Y + arrowSize);
                    p6 = new Point(rect.Right - arrowSize, rect.Y);
                    p7 = new Point(rect.Right, rect.Y + arrowSize);
                    p8 = new Point(rect.Right - width, rect.Y + arrowSize);
                    p9 = new Point(rect.Right - width, rect.Bottom);
					p10 = new Point(rect.X, rect.Bottom);
					break;

				// Left: the stem runs down the right edge, and the shaft crosses near the top to a
				// head whose tip is at (X, Y + arrowSize).
				case StiShapeDirection.Left:
					p1 = new Point(rect.Right, rect.Bottom);
					p2 = new Point(rect.Right, rect.Y + width);
					p3 = new Point(rect.X + arrowSize, rect.Y + width);
					p4 = new Point(rect.X + arrowSize, rect.Y);
					p5 = new Point(rect.X, rect.Y + arrowSize);
					p6 = new Point(rect.X + arrowSize, rect.Y + arrowSize * 2);
					p7 = new Point(rect.X + arrowSize, rect.Y + arrowSize + width);
					p8 = new Point(rect.Right - cornerSize, rect.Y + arrowSize + width);
					p9 = new Point(rect.Right - cornerSize, rect.Bottom);
					p10 = new Point(rect.Right, rect.Bottom);
					break;

				// Down: the stem lies along the top edge, and the shaft drops near the left side
				// to a tip at (X + arrowSize, Bottom).
				case StiShapeDirection.Down:
					p1 = new Point(rect.Right, rect.Y);
					p2 = new Point(rect.X + width, rect.Y);
					p3 = new Point(rect.X + width, rect.Bottom - arrowSize);
					p4 = new Point(rect.X, rect.Bottom - arrowSize);
					p5 = new Point(rect.X + arrowSize, rect.Bottom);
					p6 = new Point(rect.X + arrowSize * 2, rect.Bottom - arrowSize);
					p7 = new Point(rect.X + arrowSize + width, rect.Bottom - arrowSize);
					p8 = new Point(rect.X + arrowSize + width, rect.Y + cornerSize);
					p9 = new Point(rect.Right, rect.Y + cornerSize);
					p10 = new Point(rect.Right, rect.Y);
					break;

				// Reached for Right and for any direction not listed above. For 200 by 100 the
				// sizes are 25, 25 and 12.5. The stem runs down the left edge from x 0 to 25 and
				// bends into a shaft from y 62.5 to 87.5. The head spans y 50 to 100, with its tip
				// at (200, 75).
				default:
					p1 = new Point(rect.X, rect.Y);
					p2 = new Point(rect.X, rect.Bottom - width);
					p3 = new Point(rect.Right - arrowSize, rect.Bottom - width);
					p4 = new Point(rect.Right - arrowSize, rect.Bottom);
					p5 = new Point(rect.Right, rect.Bottom - arrowSize);
					p6 = new Point(rect.Right - arrowSize, rect.Bottom - arrowSize * 2);
					p7 = new Point(rect.Right - arrowSize, rect.Bottom - arrowSize - width);
					p8 = new Point(rect.X + cornerSize, rect.Bottom - arrowSize - width);
					p9 = new Point(rect.X + cornerSize, rect.Y);
					p10 = new Point(rect.X, rect.Y);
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
					new LineSegment { Point = p7 },
					new LineSegment { Point = p8 },
					new LineSegment { Point = p9 },
					new LineSegment { Point = p10 }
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

            // The pen style is set from the shape before the path is added, the same order the
            // other shape drawings follow.
            StiAvaloniaPenStyleHelper.Init(path, shape.Style);
            visual.Children.Add(path);
		}
		#endregion
	}
}
