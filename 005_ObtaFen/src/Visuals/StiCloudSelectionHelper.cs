/*
 * Draws eight filled 5 by 5 handles around a selected rectangle: one at each corner and one at the
 * middle of each side. Each handle is offset by -3 from its anchor. For rect (10,10,100,50), the
 * top-left handle covers 7 to 12 on both axes and the right-middle handle starts at (107,32).
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Visuals
{
    static class StiCloudSelectionHelper
    {
        public static void DrawSelectedRectangle(DrawingContext dc, Brush brush, Rect rect)
        {
            double x1 = rect.Left - 3;
            double y1 = rect.Top - 3;
            double x2 = rect.Right - 3;
            double y2 = rect.Bottom - 3;
            double x = rect.Left + rect.Width / 2 - 3;
            double y = rect.Top + rect.Height / 2 - 3;

            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x1, y1, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x2, y1, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x1, y2, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x2, y2, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x, y2, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x1, y, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x, y1, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(x2, y, 5, 5));
        }
    }
}
