/*
 * Paints a vertical dimension marker: short blue ticks across the top and bottom of rect and a
 * blue line down its middle, broken around the title, which is drawn rotated to read bottom to top
 * on a translucent white patch. Drawing is offset by the page's left and top margins, and the
 * final Pop undoes that shift.
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Painters;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiWpfDimensionRightVisual : StiWpfDimensionVisual
    {
        #region Methods.override
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            
            StiPage page = PageView.Page;

            var e = new StiPaintEventArgs(dc, RectangleD.Empty);
            double left = page.Unit.ConvertToHInches(page.Margins.Left);
            double top = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(left, top));

            Color color = Colors.White;
            color.A = 160;
            var brush = new SolidColorBrush(color);

            FormattedText ft = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture, 
                FlowDirection.LeftToRight, new Typeface("Arial"), 9, Brushes.Blue, StiScaleUI.Factor);

            // Ticks start 3 units in from the left edge and stop 5 short of the right edge.
            StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.X + 3, rect.Y), new Point(rect.Right - 5, rect.Top));
            StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.X + 3, rect.Bottom), new Point(rect.Right - 5, rect.Bottom));

            var c1 = rect.X + rect.Width / 2;
            var c2 = rect.Y + rect.Height / 2;
            var w = ft.Width + 4;
            bool drawText = true;
            // Rotated text runs along the height, so the gap needs a height greater than the text
            // width plus 4; e.g. height 80 and text width 30 give w = 34 and a gap from c2 - 17 to
            // c2 + 17. Otherwise the line is drawn whole and the title is dropped.
            if (rect.Height > w)
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(c1, rect.Y), new Point(c1, c2 - w / 2));
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(c1, c2 + w / 2), new Point(c1, rect.Bottom));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(c1, rect.Y), new Point(c1, rect.Bottom));
                drawText = false;
            }

            if (string.IsNullOrEmpty(Title)) drawText = false;

            if (drawText)
            {
                // The patch is the text's height wide and w tall, centred on c1 and starting half
                // a text width above c2.
                StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(c1 - ft.Height / 2, c2 - ft.Width / 2, ft.Height, w));
                
                // Moving the origin to the centre before rotating 270 degrees makes the text spin
                // about that point; these two pushes are matched by the two Pops just after
                // DrawText.
                dc.PushTransform(new TranslateTransform(c1, c2));
                dc.PushTransform(new RotateTransform(270));
                Point pt = new Point(-ft.Width / 2, -ft.Height / 2);
                dc.DrawText(ft, pt);
                dc.Pop();
                dc.Pop();
            }
            dc.Pop();
        }
        #endregion
    }
}
