/*
 * Draws shapes on a WPF DrawingContext with pixel snapping. Most methods push a GuidelineSet built
 * from the shape's edges or points, draw, and then Pop, so the guidelines affect only that one
 * shape. Each coordinate is shifted by half the pen thickness, so a stroke centred on the edge
 * snaps to whole pixels instead of blurring across two. The polygon helpers build a StreamGeometry
 * and push no guidelines. Selection handles are small pen-less squares drawn through
 * DrawRectangle.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Controls.Wpf.Helpers
{
    public static class StiWpfDrawing
    {
        /// <summary>
        /// With a 2-unit pen, a rectangle spanning X 10 to 50 gets X guidelines at 11 and 51. With
        /// no pen, the guidelines sit on the edges themselves.
        /// </summary>
        public static void DrawRectangle(DrawingContext dc, Brush brush, Pen pen, Rect rect)
        {
            double delt = pen != null ? pen.Thickness / 2 : 0;
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(rect.Left + delt);
            ss.GuidelinesX.Add(rect.Right + delt);
            ss.GuidelinesY.Add(rect.Top + delt);
            ss.GuidelinesY.Add(rect.Bottom + delt);
            // Every PushGuidelineSet is matched by the Pop after the draw call; leaving it out
            // would apply these guidelines to everything drawn later on the same context.
            dc.PushGuidelineSet(ss);
            dc.DrawRectangle(brush, pen, rect);
            dc.Pop();
        }

        /// <summary>
        /// Draws eight handles: the four corners, then the midpoints of the bottom, left, top and
        /// right edges.
        /// </summary>
        public static void DrawSelectedRectangle(DrawingContext dc, int size, Brush brush, Rect rect)
        {
            DrawSelectedPoint(dc, size, brush, rect.Left, rect.Top);
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Top);
            DrawSelectedPoint(dc, size, brush, rect.Left, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Left + rect.Width / 2, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Left, rect.Top + rect.Height / 2);
            DrawSelectedPoint(dc, size, brush, rect.Left + rect.Width / 2, rect.Top);
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Top + rect.Height / 2);
        }

        public static void DrawSelectedPoint(DrawingContext dc, double size, Brush brush, double x, double y)
        {
            // Builds a square centred on (x, y) with side size * 2 + 1. For example, size 3 at
            // (10, 10) gives a rect at (7, 7) of 7x7, covering 7 to 14.
            DrawRectangle(dc, brush, null, new Rect(x - size, y - size, size * 2+1, size * 2+1 ));
        }

        public static void DrawEllipse(DrawingContext dc, Brush brush, Pen pen, Rect rect)
        {
            double delt = pen != null ? pen.Thickness / 2 : 0;
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(rect.Left + delt);
            ss.GuidelinesX.Add(rect.Right + delt);
            ss.GuidelinesY.Add(rect.Top + delt);
            ss.GuidelinesY.Add(rect.Bottom + delt);
            dc.PushGuidelineSet(ss);
            
            // Centre and radii come from the rect, so a rect at 0,0 of 40x20 gives centre (20, 10)
            // with radii 20 and 10.
            double radiusX = rect.Width / 2;
            double radiusY = rect.Height / 2;
            dc.DrawEllipse(brush, pen, new Point(rect.Left + radiusX, rect.Top + radiusY), radiusX, radiusY);
            dc.Pop();
        }

        public static void DrawRoundedRectangle(DrawingContext dc, Brush brush, Pen pen, Rect rect, double radiusX, double radiusY)
        {
            double delt = pen != null ? pen.Thickness / 2 : 0;
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(rect.Left + delt);
            ss.GuidelinesX.Add(rect.Right + delt);
            ss.GuidelinesY.Add(rect.Top + delt);
            ss.GuidelinesY.Add(rect.Bottom + delt);
            dc.PushGuidelineSet(ss);
            dc.DrawRoundedRectangle(brush, pen, rect, radiusX, radiusY);
            dc.Pop();
        }

        /// <summary>
        /// The three points only set the guidelines, while pathGeometry supplies the actual
        /// outline, so callers must pass points that match the geometry.
        /// </summary>
        public static void DrawTriangle(DrawingContext dc, Brush brush, Pen pen, PathGeometry pathGeometry, Point point1, Point point2, Point point3)
        {
            double delt = pen != null ? pen.Thickness / 2 : 0;
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(point1.X + delt);
            ss.GuidelinesY.Add(point1.Y + delt);
            ss.GuidelinesX.Add(point2.X + delt);
            ss.GuidelinesY.Add(point2.Y + delt);
            ss.GuidelinesX.Add(point3.X + delt);
            ss.GuidelinesY.Add(point3.Y + delt);
            dc.PushGuidelineSet(ss);
            dc.DrawGeometry(brush, pen, pathGeometry);
            dc.Pop();
        }

        /// <summary>
        /// points must hold at least one element, because points[0] starts the figure. PolyLineTo
        /// also receives that first point, so the first segment has zero length. With isClosed
        /// false, the outline stays an open polyline. No guidelines are pushed here.
        /// </summary>
        public static void DrawPolygon(DrawingContext dc, Brush brush, Pen pen, Point[] points, bool isClosed = true)
        {
            var wpfPoints = new PointCollection();
            foreach (var p in points)
            {
                wpfPoints.Add(p);
            }

            var streamGeometry = new StreamGeometry();
            using (StreamGeometryContext ctx = streamGeometry.Open())
            {
                ctx.BeginFigure(points[0], true, isClosed);
                ctx.PolyLineTo(wpfPoints, true, true);
            }

            dc.DrawGeometry(brush, pen, streamGeometry);
        }

        /// <summary>
        /// Each inner list becomes one closed figure in a single geometry. Overlaps are filled by
        /// the geometry's fill rule, which defaults to EvenOdd for StreamGeometry. Every inner list
        /// needs at least one point.
        /// </summary>
        public static void DrawPolygons(DrawingContext dc, Brush brush, Pen pen, List<List<Point>> points)
        {
            var streamGeometry = new StreamGeometry();
            using (StreamGeometryContext ctx = streamGeometry.Open())
            {
                foreach (var polygon in points)
                {
                    var wpfPoints = new PointCollection();
                    foreach (var p in polygon)
                    {
                        wpfPoints.Add(p);
                    }

                    ctx.BeginFigure(polygon[0], true, true);
                    ctx.PolyLineTo(wpfPoints, true, true);
                }
            }

            dc.DrawGeometry(brush, pen, streamGeometry);
        }

        /// <summary>
        /// Wraps the brush in a 1-unit pen and passes it on to the snapped Point overload.
        /// </summary>
        public static void DrawLine(DrawingContext dc, Brush brush, double x1, double y1, double x2, double y2)
        {
            DrawLine(dc, new Pen(brush, 1), new Point(x1, y1), new Point(x2, y2));
        }

        public static void DrawLine(DrawingContext dc, Pen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
        }

        /// <summary>
        /// Both endpoints contribute an X and a Y guideline, offset by half the pen thickness.
        /// </summary>
        public static void DrawLine(DrawingContext dc, Pen pen, Point point1, Point point2)
        {
            double delt = pen != null ? pen.Thickness / 2 : 0;
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(point1.X + delt);
            ss.GuidelinesY.Add(point1.Y + delt);
            ss.GuidelinesX.Add(point2.X + delt);
            ss.GuidelinesY.Add(point2.Y + delt);
            dc.PushGuidelineSet(ss);
            dc.DrawLine(pen, point1, point2);
            dc.Pop();
        }

        /// <summary>
        /// The guidelines sit directly on the rect's edges because an image has no stroke to
        /// offset.
        /// </summary>
        public static void DrawImage(DrawingContext dc, ImageSource imageSource, Rect rect)
        {
            var ss = new GuidelineSet();
            ss.GuidelinesX.Add(rect.Left);
            ss.GuidelinesX.Add(rect.Right);
            ss.GuidelinesY.Add(rect.Top);
            ss.GuidelinesY.Add(rect.Bottom);
            dc.PushGuidelineSet(ss);
            dc.DrawImage(imageSource, rect);
            dc.Pop();
        }
    }
}
