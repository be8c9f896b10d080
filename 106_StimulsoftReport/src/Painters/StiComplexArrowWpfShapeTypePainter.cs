/*
 * Paints a double-headed arrow into a WPF DrawingContext. It is horizontal for the Right and Left
 * directions and vertical for Up and Down, so each pair draws the same outline. Paint converts the
 * shape's brush and border to WPF objects. It takes the head length from half the smaller side and
 * the shaft inset from a side divided by 3.8. It then traces one ten-vertex polygon and fills and
 * outlines it with a single DrawGeometry call.
 */
using System;
using System.Drawing;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;

using System.Windows;

using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiComplexArrowWpfShapeTypePainter
	
	public class StiComplexArrowWpfShapeTypePainter: StiWpfShapeTypePainter
	{
		#region Methods
		/// <summary>
		/// Paints a shape to context.
		/// </summary>
		public override void Paint(object context, StiShape shape, StiShapeTypeService shapeType, RectangleF rect, float zoom)
		{
			// Any context other than a WPF DrawingContext throws before drawing.
			if (!(context is System.Windows.Media.DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			System.Windows.Media.DrawingContext g = context as System.Windows.Media.DrawingContext;
			System.Windows.Rect r = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);
			System.Windows.Media.Brush brush = Stimulsoft.Report.Wpf.StiBrushHelper.BrushToWpfBrush(shape.Brush);
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(shape.BorderColor)), shape.Size);
			pen.DashStyle = Stimulsoft.Report.Wpf.StiPenHelper.GetPenStyle(shape.Style);

			// Another service type gives null here, and the Direction read below then throws a
			// NullReferenceException.
			var complexArrowShapeType = shapeType as StiComplexArrowShapeType;
			// This is the head length along the arrow: half the smaller side, truncated. When the
			// box is no longer than it is wide along the arrow's axis, the two heads meet in the
			// middle and the shaft has zero length.
			int perpendicSize = rect.Width < rect.Height ? (int)(rect.Width / 2) : (int)(rect.Height / 2);
			// The inset is a side divided by 3.8 and truncated, which leaves a shaft about 0.47 of
			// that side thick. For example, a 200 by 76 horizontal arrow gets perpendicSize 38 and
			// contourSize 20, so its shaft is 36 thick and runs from X + 38 to Right - 38.
			// heightSize is the width-based counterpart used for the vertical shaft.
			int contourSize = (int)(rect.Height / 3.8);
			int heightSize = (int)(rect.Width / 3.8);

			// This uses the same rule as perpendicSize, so the two values are always equal; only
			// the vertical case reads it.
			int halfSizePerpendic = rect.Height < rect.Width ? (int)(rect.Height / 2) : (int)(rect.Width / 2);

			System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

			// A Direction outside the four listed values adds no segments and leaves an empty
			// figure.
			switch (complexArrowShapeType.Direction)
			{
				case StiShapeDirection.Right:
				case StiShapeDirection.Left:
					// The path starts at the left tip, climbs to the left head's top, steps in to
					// the shaft's top edge, crosses to the right head and its tip, then returns
					// along the shaft's bottom edge. The last segment returns to the start because
					// IsClosed stays false.
					figure.StartPoint = new System.Windows.Point(r.X, r.Y + r.Height / 2);
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Y), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Y + contourSize), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Y + contourSize), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Y), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + r.Height / 2), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Bottom), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - perpendicSize, r.Bottom - contourSize), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Bottom - contourSize), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + perpendicSize, r.Bottom), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + r.Height / 2), true));
					break;

				case StiShapeDirection.Up:
				case StiShapeDirection.Down:
					// The vertical outline starts at the left corner of the upper head, goes over
					// the top-center tip, and then runs the shaft between X + heightSize and Right
					// - heightSize. It goes round the bottom-center tip and finishes back at the
					// start.
					figure.StartPoint = new System.Windows.Point(r.X, r.Y + halfSizePerpendic);
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Y), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Y + halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - heightSize, r.Y + halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right - heightSize, r.Bottom - halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.Right, r.Bottom - halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + r.Width / 2, r.Bottom), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Bottom - halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + heightSize, r.Bottom - halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X + heightSize, r.Y + halfSizePerpendic), true));
					figure.Segments.Add(new System.Windows.Media.LineSegment(new System.Windows.Point(r.X, r.Y + halfSizePerpendic), true));
					break;
			}

			geometry.Figures.Add(figure);
			g.DrawGeometry(brush, pen, geometry);
		}
		#endregion
	}
	#endregion
}
