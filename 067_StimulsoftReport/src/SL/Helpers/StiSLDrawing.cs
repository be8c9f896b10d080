/*
 * Static drawing entry points that take WPF brushes, pens, geometries and images together with a
 * target Rect or end points. The coordinate form of DrawLine builds two Points from its four
 * numbers and forwards to the Point form, so both overloads behave alike.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.SL.Helpers
{
    public class StiSLDrawing
    {
        #region Methods
        public static void DrawRectangle(System.Windows.Media.Brush brush, System.Windows.Media.Pen pen, System.Windows.Rect rect)
        {

        }

        public static void DrawRoundedRectangle(System.Windows.Media.Brush brush, System.Windows.Media.Pen pen, Rect rect, double radiusX, double radiusY)
        {

        }

        public static void DrawTriangle(System.Windows.Media.Brush brush, System.Windows.Media.Pen pen, System.Windows.Media.PathGeometry pathGeometry, System.Windows.Point point1, System.Windows.Point point2, System.Windows.Point point3)
        {

        }

        public static void DrawLine(System.Windows.Media.Pen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(pen, new Point(x1, y1), new Point(x2, y2));
        }

        public static void DrawLine(System.Windows.Media.Pen pen, Point point1, Point point2)
        {

        }

        public static void DrawImage(ImageSource imageSource, Rect rect)
        {

        }
        #endregion 
    }
}
