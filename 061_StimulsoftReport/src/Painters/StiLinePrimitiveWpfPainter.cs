using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Base of the WPF painters of the line primitives (horizontal and vertical lines, rectangles);
    /// each draws its primitive itself, with the handles of a selected primitive drawn here.
    /// </summary>
    public abstract class StiLinePrimitiveWpfPainter : StiComponentWpfPainter
    {
        #region Methods
        /// <summary>
        /// Draws a square handle of the half size around the point, white inside, outlined by the pen.
        /// </summary>
        protected static void DrawDot(DrawingContext dc, Pen pen, double x, double y, double size)
        {
            dc.DrawRectangle(Brushes.White, pen, new Rect(x - size, y - size, size * 2, size * 2));
        }

        /// <summary>
        /// Draws the handle of a selected primitive at the point.
        /// </summary>
        protected static void DrawSelectedDot(DrawingContext dc, double x, double y, double size)
        {
            DrawDot(dc, Wpf.Pens.DimGray, x, y, size);
        }
        #endregion
    }
}
