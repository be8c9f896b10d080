/*
 * Wraps WPF DrawingContext calls so each shape, line or image is drawn inside a pushed
 * GuidelineSet, which makes WPF snap its edges to device pixels and keeps thin strokes crisp. Each
 * method builds guidelines from the shape's bounds or points, pushes them, draws, then pops, so
 * the caller's context stack is left as it was. The guidelines are shifted by half the pen
 * thickness, or not at all when the pen is null.
 */
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Accounts.Wpf
{
    public static class StiWpfDrawing
    {
        #region Methods
        public static void DrawRectangle(DrawingContext dc, Brush brush, Pen pen, Rect rect)
        {
            // Half the stroke width, because WPF centers a stroke on the geometry edge; with a
            // 1-unit pen and rect.Left of 10, the X guideline lands at 10.5.
            double num = pen != null ? pen.Thickness / 2 : 0d;

            var guideLines = new GuidelineSet();
            guideLines.GuidelinesX.Add(rect.Left + num);
            guideLines.GuidelinesX.Add(rect.Right + num);
            guideLines.GuidelinesY.Add(rect.Top + num);
            guideLines.GuidelinesY.Add(rect.Bottom + num);

            dc.PushGuidelineSet(guideLines);
            dc.DrawRectangle(brush, pen, rect);
            // This pop must follow the push; without it, later drawing on the same context would
            // stay under these guidelines.
            dc.Pop();
        }

        public static void DrawEllipse(DrawingContext dc, Brush brush, Pen pen, Rect rect)
        {
            double num = pen != null ? pen.Thickness / 2 : 0d;

            var guideLines = new GuidelineSet();
            guideLines.GuidelinesX.Add(rect.Left + num);
            guideLines.GuidelinesX.Add(rect.Right + num);
            guideLines.GuidelinesY.Add(rect.Top + num);
            guideLines.GuidelinesY.Add(rect.Bottom + num);

            dc.PushGuidelineSet(guideLines);

            // The center and radii come from the bounding rect: a rect at (0,0) sized 20 by 10
            // gives center (10,5), rx 10 and ry 5.
            var rx = rect.Width / 2;
            var ry = rect.Height / 2;
            dc.DrawEllipse(brush, pen, new Point(rect.Left + rx, rect.Top + ry), rx, ry);

            dc.Pop();
        }

        public static void DrawRoundedRectangle(DrawingContext dc, Brush brush, Pen pen, Rect rect, double radiusX, double radiusY)
        {
            double pensize = pen == null ? 0 : pen.Thickness / 2;

            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(rect.Left + pensize);
            guidelines.GuidelinesX.Add(rect.Right + pensize);
            guidelines.GuidelinesY.Add(rect.Top + pensize);
            guidelines.GuidelinesY.Add(rect.Bottom + pensize);

            dc.PushGuidelineSet(guidelines);
            dc.DrawRoundedRectangle(brush, pen, rect, radiusX, radiusY);
            dc.Pop();
        }

        /// <summary>
        /// The guidelines come only from the three points and not from pathGeometry, so the
        /// snapping matches the drawn shape only when the points are its corners.
        /// </summary>
        public static void DrawTriangle(DrawingContext dc, Brush brush, Pen pen, PathGeometry pathGeometry, Point point1, Point point2, Point point3)
        {
            double pensize = pen == null ? 0 : pen.Thickness / 2;

            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(point1.X + pensize);
            guidelines.GuidelinesY.Add(point1.Y + pensize);
            guidelines.GuidelinesX.Add(point2.X + pensize);
            guidelines.GuidelinesY.Add(point2.Y + pensize);
            guidelines.GuidelinesX.Add(point3.X + pensize);
            guidelines.GuidelinesY.Add(point3.Y + pensize);

            dc.PushGuidelineSet(guidelines);
            dc.DrawGeometry(brush, pen, pathGeometry);
            dc.Pop();
        }

        /// <summary>
        /// Forwards to the Point overload so that both overloads share one guideline setup.
        /// </summary>
        public static void DrawLine(DrawingContext dc, Pen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(dc, pen, new Point(x1, y1), new Point(x2, y2));
        }

        public static void DrawLine(DrawingContext dc, Pen pen, Point point1, Point point2) 
        {
            double pensize = pen == null ? 0 : pen.Thickness / 2;

            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(point1.X + pensize);
            guidelines.GuidelinesY.Add(point1.Y + pensize);
            guidelines.GuidelinesX.Add(point2.X + pensize);
            guidelines.GuidelinesY.Add(point2.Y + pensize);

            dc.PushGuidelineSet(guidelines);
            dc.DrawLine(pen, point1, point2);
            dc.Pop();
        }

        /// <summary>
        /// There is no pen here, so the guidelines sit exactly on the image bounds with no
        /// half-thickness shift.
        /// </summary>
        public static void DrawImage(DrawingContext dc, ImageSource imageSource, Rect rect)
        {
            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(rect.Left);
            guidelines.GuidelinesX.Add(rect.Right);
            guidelines.GuidelinesY.Add(rect.Top);
            guidelines.GuidelinesY.Add(rect.Bottom);

            dc.PushGuidelineSet(guidelines);
            dc.DrawImage(imageSource, rect);
            dc.Pop();
        }
        #endregion
    }
}
