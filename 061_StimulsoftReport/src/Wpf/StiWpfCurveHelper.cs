/*
 * Turns a list of points into the control points of a smooth curve through them, a cardinal spline
 * written as cubic Bezier segments. The result starts with the first point and then holds three
 * points per segment: a control point, a second control point and the segment's end point. Both
 * overloads follow the same steps and differ only in point type and tension, with CalcCurve and
 * CalcCurveEnd supplying the control points. At least two points are needed.
 */
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
	public static class StiWpfCurveHelper
	{
		public static PointCollection CardinalSpline(Point[] pts, bool closed)
		{
			int n, i;
			double tension = 0.16666666666666666;
			Point p1, p2;
			// Open curves have pts.Length - 1 segments and closed ones have pts.Length, so n is 1
			// plus 3 per segment. For example, 4 points give 10 when open or 13 when closed.
			if (closed)
				n = (pts.Length + 1) * 3 - 2;
			else
				n = pts.Length * 3 - 2;

			Point[] p = new Point[n];

			for (i = 0; i < n; i++) p[i] = new Point();

			if (!closed)
			{
				CalcCurveEnd(pts[0], pts[1], tension, out p1);
				p[0] = pts[0];
				p[1] = p1;
			}

			// For each interior point, the control point before it ends the previous segment and
			// the one after it starts the next. In the closed case, the index wraps to pts[0] for
			// the last point.
			for (i = 0; i < pts.Length - (closed ? 1 : 2); i++)
			{
				CalcCurve(new[] { pts[i], pts[i + 1], pts[(i + 2) % pts.Length] }, tension, out p1, out p2);
				p[3 * i + 2] = p1;
				p[3 * i + 3] = pts[i + 1];
				p[3 * i + 4] = p2;
			}

			if (closed)
			{
				// Closing uses the neighbours of pts[0]: its incoming control point goes just
				// before the final point, which repeats pts[0], and its outgoing one goes at index
				// 1.
				CalcCurve(new[] { pts[pts.Length - 1], pts[0], pts[1] }, tension, out p1, out p2);
				p[n - 2] = p1;
				p[0] = pts[0];
				p[1] = p2;
				p[n - 1] = p[0];
			}
			else
			{
				CalcCurveEnd(pts[pts.Length - 1], pts[pts.Length - 2], tension, out p1);
				p[n - 2] = p1;
				p[n - 1] = pts[pts.Length - 1];
			}
			return new PointCollection(p);
		}

		public static PointCollection CardinalSpline(System.Drawing.PointF[] pts, bool closed, float tension = 0.5f)
		{
			// Tension is scaled by a third, so the default 0.5 gives about 1/6, the fixed value
			// used by the other overload.
			tension *= 0.33333334f;
			int n, i;
			if (closed)
				n = (pts.Length + 1) * 3 - 2;
			else
				n = pts.Length * 3 - 2;

			Point p1, p2;
			Point[] p = new Point[n];

			for (i = 0; i < n; i++) p[i] = new Point();
			if (!closed)
			{
				Point start = new Point(pts[0].X, pts[0].Y);
				CalcCurveEnd(start, new Point(pts[1].X, pts[1].Y), tension, out p1);
				p[0] = start;
				p[1] = p1;
			}
			for (i = 0; i < pts.Length - (closed ? 1 : 2); i++)
			{
				Point mid = new Point(pts[i + 1].X, pts[i + 1].Y);
				CalcCurve(new[] { new Point(pts[i].X, pts[i].Y), mid, new Point(pts[(i + 2) % pts.Length].X, pts[(i + 2) % pts.Length].Y) }, tension, out p1, out p2);
				p[3 * i + 2] = p1;
				p[3 * i + 3] = mid;
				p[3 * i + 4] = p2;
			}
			if (closed)
			{
				Point end = new Point(pts[0].X, pts[0].Y);
				CalcCurve(new[] { new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y), end, new Point(pts[1].X, pts[1].Y) }, tension, out p1, out p2);
				p[n - 2] = p1;
				p[0] = end;
				p[1] = p2;
				p[n - 1] = p[0];
			}
			else
			{
				Point end = new Point(pts[pts.Length - 1].X, pts[pts.Length - 1].Y);
				CalcCurveEnd(end, new Point(pts[pts.Length - 2].X, pts[pts.Length - 2].Y), tension, out p1);
				p[n - 2] = p1;
				p[n - 1] = end;
			}
			return new PointCollection(p);
		}

		/// <summary>
		/// Places the end's control point a tension fraction of the way toward adj: end (0, 0), adj
		/// (6, 0) and tension 1/6 give (1, 0).
		/// </summary>
		private static void CalcCurveEnd(Point end, Point adj,
		  double tension, out Point p1)
		{
			p1 = new Point(tension * (adj.X - end.X) + end.X,
			  tension * (adj.Y - end.Y) + end.Y);
		}

		/// <summary>
		/// Puts the two control points on either side of pts[1], along the direction from pts[0] to
		/// pts[2], each offset by tension times that vector. Example: (0, 0), (3, 3), (6, 0) with
		/// tension 1/6 give (2, 3) and (4, 3).
		/// </summary>
		private static void CalcCurve(Point[] pts,
		  double tenstion, out Point p1, out Point p2)
		{
			double dx = pts[2].X - pts[0].X;
			double dy = pts[2].Y - pts[0].Y;

			p1 = new Point(pts[1].X - tenstion * dx,
			  pts[1].Y - tenstion * dy);
			p2 = new Point(pts[1].X + tenstion * dx,
			  pts[1].Y + tenstion * dy);
		}
	}
}
