/*
 * Builds a closed WPF outline of a rectangle whose corners can each be rounded by a separate
 * radius. The outline starts on the left edge below the top-left corner and runs clockwise, with a
 * straight line along each edge. Any corner with a non-zero radius gets a quadratic Bezier curve
 * that uses the rectangle's corner point as its control point, while a radius of zero leaves that
 * corner square.
 */
using System.Drawing;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
	public static class StiWpfDrawingHelper
	{
		/// <summary>
		/// Radii are in the rectangle's units and are used as given. Example: rect (0, 0, 100, 50)
		/// with leftTop 10 and the other radii 0 starts at (0, 10), curves through control (0, 0)
		/// to (10, 0), then runs straight to (100, 0), (100, 50), (0, 50) and back to (0, 10).
		/// </summary>
		public static PathGeometry GetRoundedPath(RectangleF rect, int leftTop, int rightTop, int rightBottom, int leftBottom)
		{
			var path = new PathGeometry();
			
			var pathFigure = new PathFigure();
			
			System.Windows.Point startPoint = leftTop != 0 ? new System.Windows.Point(rect.Left, rect.Top + leftTop) : new System.Windows.Point(rect.Left, rect.Top);
			pathFigure.StartPoint = startPoint;

			if (leftTop != 0)
				pathFigure.Segments.Add(new QuadraticBezierSegment(new System.Windows.Point(rect.Left, rect.Top), new System.Windows.Point(rect.Left + leftTop, rect.Top), true));

			startPoint = rightTop != 0 ? new System.Windows.Point(rect.Right - rightTop, rect.Top) : new System.Windows.Point(rect.Right, rect.Top);
			pathFigure.Segments.Add(new LineSegment(startPoint, true));

			if (rightTop != 0)
				pathFigure.Segments.Add(new QuadraticBezierSegment(new System.Windows.Point(rect.Right, rect.Y), new System.Windows.Point(rect.Right, rect.Top + rightTop), true));

			startPoint = rightBottom != 0 ? new System.Windows.Point(rect.Right, rect.Bottom - rightBottom) : new System.Windows.Point(rect.Right, rect.Bottom);
			pathFigure.Segments.Add(new LineSegment(startPoint, true));

			if (rightBottom != 0)
				pathFigure.Segments.Add(new QuadraticBezierSegment(new System.Windows.Point(rect.Right, rect.Bottom), new System.Windows.Point(rect.Right - rightBottom, rect.Bottom), true));

			startPoint = leftBottom != 0 ? new System.Windows.Point(rect.Left + leftBottom, rect.Bottom) : new System.Windows.Point(rect.Left, rect.Bottom);
			pathFigure.Segments.Add(new LineSegment(startPoint, true));

			if (leftBottom != 0)
				pathFigure.Segments.Add(new QuadraticBezierSegment(new System.Windows.Point(rect.Left, rect.Bottom), new System.Windows.Point(rect.Left, rect.Bottom - leftBottom), true));

			// This line returns to the start point, so the left edge is drawn as an explicit
			// segment before the figure is marked closed.
			startPoint = leftTop != 0 ? new System.Windows.Point(rect.Left, rect.Top + leftTop) : new System.Windows.Point(rect.Left, rect.Top);
			pathFigure.Segments.Add(new LineSegment(startPoint, true));

			pathFigure.IsClosed = true;
			path.Figures.Add(pathFigure);

			return path;
		}
	}
}
