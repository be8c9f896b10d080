/*
 * Paints a horizontal dimension marker: short blue ticks at the left and right ends of rect and a
 * blue line across its middle, broken around the title, which sits on a translucent white patch.
 * Drawing is offset by the page's left and top margins and undone by the final Pop.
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
    public class StiWpfDimensionTopVisual : StiWpfDimensionVisual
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

            // Ticks start 3 units below the top edge and stop 5 above the bottom edge.
            StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.X, rect.Y + 3), new Point(rect.X, rect.Bottom - 5));
            StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.Right, rect.Y + 3), new Point(rect.Right, rect.Bottom - 5));

            var c1 = rect.X + rect.Width / 2;
            var c2 = rect.Y + rect.Height / 2;
            var w = ft.Width + 4;
            bool drawText = true;
            // A gap is left only when rect is wider than the text width plus 4; e.g. width 100 and
            // text width 30 give w = 34, so the line stops at c1 - 17 and resumes at c1 + 17. A
            // narrower rect gets one full line and no title.
            if (rect.Width > w)
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.X, c2), new Point(c1 - w / 2, c2));
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(c1 + w / 2, c2), new Point(rect.Right, c2));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue, new Point(rect.X, c2), new Point(rect.Right, c2));
                drawText = false;
            }

            if (string.IsNullOrEmpty(Title)) drawText = false;

            if (drawText)
            {
                // The patch starts at the text's left edge and is w wide, so it covers the text
                // plus 4 units to its right.
                Point pt = new Point(c1 - ft.Width / 2, rect.Y + (rect.Height - ft.Height) / 2);

                StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(pt.X, pt.Y, w, ft.Height));
                dc.DrawText(ft, pt);
            }
            dc.Pop();
        }
        #endregion
    }
}
