/*
 * Paints a dimension marker as a translucent white box with blue lines on its bottom and right
 * edges, and puts the title at the box's right end, with rect measured from the page's margin
 * corner.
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
    public class StiWpfDimensionLocationVisual : StiWpfDimensionVisual
    {
        #region Methods.override
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;

            StiPage page = PageView.Page;

            var e = new StiPaintEventArgs(dc, RectangleD.Empty);
            double left = page.Unit.ConvertToHInches(page.Margins.Left);
            double top = page.Unit.ConvertToHInches(page.Margins.Top);
            // The drawing space is shifted by the page's left and top margins; both exit paths
            // below Pop this once, so the context stays balanced.
            dc.PushTransform(new TranslateTransform(left, top));

            Color color = Colors.White;
            // Alpha 160 of 255 keeps the fill partly see-through, so page content under the marker
            // stays visible.
            color.A = 160;
            var brush = new SolidColorBrush(color);

            StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
            StiWpfDrawing.DrawLine(dc, Pens.Blue, rect.BottomLeft, rect.BottomRight);
            StiWpfDrawing.DrawLine(dc, Pens.Blue, rect.BottomRight, rect.TopRight);

            if (string.IsNullOrEmpty(Title))
            {
                dc.Pop();
                return;
            }

            FormattedText ft = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 9, Brushes.Blue, StiScaleUI.Factor);
            // Right-aligned 2 units in from the right edge and centred vertically; e.g. Y=10,
            // height 20, text height 12 gives pt.Y = 14.
            Point pt = new Point(rect.Right - ft.Width - 2, rect.Y + (rect.Height - ft.Height) / 2);            

            dc.DrawText(ft, pt);
            dc.Pop();
        }
        #endregion
    }
}
