/*
 * Draws selection handles as filled circles outlined in dim gray. DrawSelectedRectangle places
 * eight handles on a rectangle's corners and edge midpoints. DrawFormSelectedRectangle places a
 * smaller set, and both go through DrawSelectedPoint.
 */
using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Wpf
{
    public class StiSelectionHelper
    {
        public static void DrawSelectedPoint(DrawingContext dc, float size, Brush brush, double x, double y)
        {
            // Both radii are size × 1.5, so a size of 4 draws a circle 12 units across.
            dc.DrawEllipse(brush, Pens.DimGray, new Point(x, y), size * 1.5, size * 1.5);
        }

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

        /// <summary>
        /// Five handles: top-right, bottom-left, bottom-right, bottom-middle, and a right-side
        /// handle placed 10 units below the vertical midpoint. The top-left corner, top-middle and
        /// left-middle get none.
        /// </summary>
        public static void DrawFormSelectedRectangle(DrawingContext dc, int size, Brush brush, Rect rect)
        {            
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Top);
            DrawSelectedPoint(dc, size, brush, rect.Left, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Left + rect.Width / 2, rect.Bottom);
            DrawSelectedPoint(dc, size, brush, rect.Right, rect.Top + rect.Height / 2 + 10);
        }
    }
}
