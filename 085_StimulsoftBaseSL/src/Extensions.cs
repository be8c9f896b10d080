/*
 * Fluent setters for Silverlight geometry, transform, text and gradient objects: each Get writes
 * its arguments onto the instance it is called on and returns that same instance, so a new object
 * can be created and configured inside one expression. Alongside them are small helpers that grow
 * a Rect, test a Size and cut a string into fixed-length pieces.
 */
using System;
using System.Windows.Media;
using System.Windows;
using System.Windows.Documents;

namespace Stimulsoft.Base.SL
{
    public static class Extensions
    {
        public static LineSegment Get(this LineSegment segment, Point p)
        {
            segment.Point = p;
            return segment;
        }

        public static RectangleGeometry Get(this RectangleGeometry geometry, Rect rect)
        {
            geometry.Rect = rect;
            return geometry;
        }

        public static Run Get(this Run run, string text)
        {
            run.Text = text;
            return run;
        }

        public static Bold Get(this Bold bold, Inline inline)
        {
            bold.Inlines.Add(inline);
            return bold;
        }

        public static ArcSegment Get(this ArcSegment arcSegment,
            Point point, Size size, double rotationAngle, bool isLargeArc, SweepDirection sweepDirection, bool isStroked)
        {
            arcSegment.Point = point;
            arcSegment.Size = size;
            arcSegment.RotationAngle = rotationAngle;
            arcSegment.IsLargeArc = isLargeArc;
            arcSegment.SweepDirection = sweepDirection;
            return arcSegment;

        }

        /// <summary>
        /// Rect is a struct, so this works on a copy and the caller's value is unchanged until the
        /// result is assigned. Each side moves out by the given amount, so width grows by twice
        /// width. Example: (10,10,4,4) with -3,-3 gives a new width of 4-6=-2, so Rect.Empty is
        /// returned instead of assigning a negative size.
        /// </summary>
        public static Rect Inflate(this Rect rect, double width, double height)
        {
            rect.X = rect.X - width;
            rect.Y = rect.Y - height;
            double newWidth = rect.Width + width + width;
            double newHeight = rect.Height + height + height;
            if (newWidth < 0 || newHeight < 0)
            {
                rect = Rect.Empty;
            }
            else
            {
                rect.Width = newWidth;
                rect.Height = newHeight;
            }
            return rect;
        }

        /// <summary>
        /// True only when both dimensions are zero or negative, so a 0x5 size returns false.
        /// </summary>
        public static bool IsEmtpyOrZero(this Size size)
        {
            return size.Width <= 0.0 && size.Height <= 0.0;
        }

        public static BezierSegment Get(this BezierSegment segment, Point p1, Point p2, Point p3)
        {
            segment.Point1 = p1;
            segment.Point2 = p2;
            segment.Point3 = p3;
            return segment;
        }

        /// <summary>
        /// Copies the array into a new PointCollection.
        /// </summary>
        public static PolyLineSegment Get(this PolyLineSegment segment, Point[] points)
        {
            PointCollection pc = new PointCollection();
            for (int i = 0; i < points.Length; i++)
                pc.Add(points[i]);

            segment.Points = pc;
            return segment;
        }

        public static PolyLineSegment Get(this PolyLineSegment segment, PointCollection pc)
        {
            segment.Points = pc;
            return segment;
        }

        /// <summary>
        /// Appends to whatever the collection already holds rather than replacing it, turning each
        /// System.Drawing.Point's integer X and Y into doubles.
        /// </summary>
        public static PointCollection Get(this PointCollection collection, System.Drawing.Point[] points)
        {
            for (int i = 0; i < points.Length; i++)
                collection.Add(new Point(points[i].X, points[i].Y));

            return collection;
        }

        public static GradientStop Get(this GradientStop gradientStop, Color color, double offset)
        {
            gradientStop.Color = color;
            gradientStop.Offset = offset;
            return gradientStop;
        }

        public static TranslateTransform Get(this TranslateTransform tt, double dx, double dy)
        {
            tt.X = dx;
            tt.Y = dy;
            return tt;
        }

        public static RotateTransform Get(this RotateTransform rt, double angle)
        {
            rt.Angle = angle;
            return rt;
        }

        public static RotateTransform Get(this RotateTransform rt, double angle, double centerX, double centerY)
        {
            rt.Angle = angle;
            rt.CenterX = centerX;
            rt.CenterY = centerY;
            return rt;
        }

        /// <summary>
        /// Returns only whole chunks of length size. Example: "abcdefg" with size 3 gives num 2, so
        /// "abc" and "def" are returned and the trailing "g" is not included. Null or empty input
        /// yields an empty array, and a size of zero throws DivideByZeroException at the division.
        /// </summary>
        public static string[] SplitBy(this string str, int size)
        {
            if (string.IsNullOrEmpty(str))
                return new string[0];

            int num = str.Length / size;
            string[] ret = new string[num];
            int pos = 0;
            for (int i = 0; i < num; i++)
            {
                ret[i] = str.Substring(pos, size);
                pos += size;
            }
            return ret;
        }
    }
}
