/*
 * Renders a dialog check box component into a WPF DrawingContext as a 15-unit square WPF CheckBox,
 * plus a label with the component's text when there is room for it. Both controls are built in
 * memory and painted through VisualBrushes. The Painting event can cancel the paint, and Painted
 * is raised at the end.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

#endregion

namespace Stimulsoft.Report.Painters
{
	#region StiCheckBoxControlPainter
	public class StiCheckBoxControlWpfPainter : StiComponentWpfPainter
	{
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if ((e.Context is DrawingContext) == false)
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dial = component as StiCheckBoxControl;
            dial.InvokePainting(dial, e);
            // If a Painting handler sets Cancel, nothing is drawn and Painted is not raised.
            if (e.Cancel) return;

            var dc = e.Context as DrawingContext;
            var rectd = dial.GetPaintRectangle(true, false);
            var rect = new Rect(rectd.X, rectd.Y, rectd.Width, rectd.Height);

            if ((rect.Width > 0) && (rect.Height > 0))
            {

                // Centers the 15-unit box vertically: for Y = 10 and Height = 25, the box starts
                // at 10 + (25 - 15) / 2 = 15. Heights under 15 give a box that starts above the
                // component's top.
                double dt = rect.Y + (rect.Height - 15) / 2;
                rect.Y = dt;
                rect.Width = 15;
                rect.Height = 15;

                var cb = new CheckBox();
                StiThemesHelper.LoadTheme(cb);
                cb.IsChecked = dial.Checked;
                // Width, MinWidth and MaxWidth (and the same for height) are all pinned so the
                // check box renders at exactly the 15-unit size.
                cb.Width = rect.Width;
                cb.MaxWidth = rect.Width;
                cb.MinWidth = rect.Width;
                cb.Height = rect.Height;
                cb.MaxHeight = rect.Height;
                cb.MinHeight= rect.Height;

                var bkBrush = new VisualBrush(cb);
                bkBrush.Stretch = Stretch.Fill;
                StiWpfDrawing.DrawRectangle(dc, bkBrush, null, rect);
                // The label is drawn only when the original width exceeds 18, the 15-unit box plus
                // a 3-unit gap. For a width of 100, the label starts at X + 18, is 82 wide and
                // keeps the 15-unit height set above.
                if (rectd.Width > 18)
                {
                    rect.Width = rectd.Width;
                    rect.X += 18;
                    rect.Width -= 18;
                    var lbl = new Label
                    {
                        Margin = new Thickness(-3),
                        Padding = new Thickness(-3),
                        HorizontalContentAlignment = HorizontalAlignment.Left,
                        VerticalContentAlignment = VerticalAlignment.Center,
                        Content = dial.Text,
                        Width = rect.Width,
                        MaxWidth = rect.Width,
                        MinWidth = rect.Width,
                        Height = rect.Height,
                        MaxHeight = rect.Height,
                        MinHeight = rect.Height,
                        Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(dial.ForeColor)),
                    };

                    bkBrush = new VisualBrush(lbl);
                    bkBrush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(dc, bkBrush, null, rect);
                }

                // At this point rect is the label area if a label was drawn, otherwise the 15-unit
                // box, not the full component rectangle.
                PaintEvents(dial, dc, rect);
            }

            e.Cancel = false;
            dial.InvokePainted(dial, e);
        }
	}
	#endregion
}
