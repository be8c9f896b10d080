/*
 * Draws eight 5-by-5 filled squares as sizing handles around a rectangle: one at each corner and
 * one at each edge midpoint.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using System.Windows;
using System.Windows.Media;

namespace ObtaFen.Visuals
{
    internal static class StiSelectionHelper
    {
        public static void DrawSelectedRectangle(DrawingContext dc, Brush brush, Rect rect)
        {
            // Each square starts 3 units before the point it marks and spans 5, so it covers that
            // point. For rect (10, 20, 100, 50): left 7, top 17, right 107, bottom 67, sizeX 57,
            // sizeY 42.
            var left = rect.Left - 3;
            var top = rect.Top - 3;
            var right = rect.Right - 3;
            var bottom = rect.Bottom - 3;
            var sizeX = rect.Left + (rect.Width / 2) - 3;
            var sizeY = rect.Top + (rect.Height / 2) - 3;

            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(left, top, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(right, top, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(left, bottom, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(right, bottom, 5, 5));

            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(sizeX, bottom, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(left, sizeY, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(sizeX, top, 5, 5));
            StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(right, sizeY, 5, 5));
        }
    }
}
