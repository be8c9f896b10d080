/*
 * Renders a dialog button component into a WPF DrawingContext by building a real WPF Button in
 * memory and painting it through a VisualBrush. The component's text alignment, optional image and
 * text become the button's content. The Painting event is raised first and can cancel the whole
 * paint; the Painted event is raised at the end even when nothing was drawn because the rectangle
 * was empty.
 */
#region Using directives

using System;
using System.Drawing;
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
	#region StiButtonControlWpfPainter
	public class StiButtonControlWpfPainter : StiComponentWpfPainter
	{
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			// Only a WPF DrawingContext can be drawn into, so any other context fails at once,
			// before the Painting event is raised.
			if ((e.Context is DrawingContext) == false)
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

			var dial = component as StiButtonControl;
			// Painting handlers run before anything is drawn; if they set Cancel, the method
			// returns here and Painted is never raised.
			dial.InvokePainting(dial, e);
			if (e.Cancel) return;

            var dc = e.Context as DrawingContext;
            var rectd = dial.GetPaintRectangle(true, false);
            var rect = new Rect(rectd.X, rectd.Y, rectd.Width, rectd.Height);

            // A zero or negative width or height skips all drawing, but Painted is still raised
            // below.
            if ((rect.Width > 0) && (rect.Height > 0))
            {
                // The button is sized from rectd after Inflate(4, 4), while the brush below is
                // drawn into rect, which was taken before inflating, so Stretch.Fill scales the
                // larger button into the original area.
                rectd.Inflate(4, 4);

                var btn = new Button();
                StiThemesHelper.LoadTheme(btn);
                btn.Width = rectd.Width;
                btn.Height = rectd.Height;

                // Maps each of the nine ContentAlignment values to a horizontal and a vertical WPF
                // content alignment; any other value leaves the Button's defaults.
                switch (dial.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Left;
                        btn.VerticalContentAlignment = VerticalAlignment.Top;
                        break;

                    case ContentAlignment.TopCenter:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Top;
                        break;

                    case ContentAlignment.TopRight:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Right;
                        btn.VerticalContentAlignment = VerticalAlignment.Top;
                        break;

                    case ContentAlignment.MiddleLeft:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Left;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        break;

                    case ContentAlignment.MiddleCenter:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        break;

                    case ContentAlignment.MiddleRight:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Right;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;
                        break;

                    case ContentAlignment.BottomLeft:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Left;
                        btn.VerticalContentAlignment = VerticalAlignment.Bottom;
                        break;

                    case ContentAlignment.BottomCenter:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Bottom;
                        break;

                    case ContentAlignment.BottomRight:
                        btn.HorizontalContentAlignment = HorizontalAlignment.Right;
                        btn.VerticalContentAlignment = VerticalAlignment.Bottom;
                        break;
                }

                // A horizontal panel puts the image, when there is one, to the left of the text.
                var st = new StackPanel();
                st.Orientation = Orientation.Horizontal;

                if (dial.Image != null)
                {
                    st.Children.Add(StiImageHelper.GetPixelBitmapFromImage(dial.Image));
                }

                var tb = new TextBlock();
                tb.Text = dial.Text;
                // The font size is fixed at 15 and does not come from the component.
                tb.FontSize = 15;
                st.Children.Add(tb);
                                        
                btn.Content = st;
                
                // The button is never added to a visual tree; the VisualBrush renders it and the
                // fill stretches it over rect.
                var bkBrush = new VisualBrush(btn);
                bkBrush.Stretch = Stretch.Fill;
                StiWpfDrawing.DrawRectangle(dc, bkBrush, null, rect);

                PaintEvents(dial, dc, rect);
            }

			// Cancel is reset so handlers of Painted receive a cleared flag.
			e.Cancel = false;
			dial.InvokePainted(dial, e);
		}
	}
	#endregion
}
