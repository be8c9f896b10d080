/*
 * Draws a bookmark marker in the report viewer: a rounded rectangle filled with white at alpha 150
 * of 255, so content behind it shows through, outlined with a 2-unit gray pen; everything else
 * comes from StiVisual.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Viewer
{
    public class StiBookmarkVisual : StiVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var color = Colors.White;
            color.A = 150;
            Brush brush = new SolidColorBrush(color);

            StiWpfDrawing.DrawRoundedRectangle(dc, brush, new Pen(Brushes.Gray, 2), rect, 2, 2);
        }

        public StiBookmarkVisual()
        {
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }
    }
}
