/*
 * Draws a design-time image of a text label. It builds a themed WPF Label whose content alignment
 * is translated from the component's System.Drawing TextAlign. The Label holds a TextBlock
 * carrying the component's text and ForeColor. The label is filled into the component rectangle
 * through a VisualBrush. Painting can cancel the drawing, and Painted is raised afterwards with
 * Cancel reset.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
	public class StiLabelControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var label = component as Dialogs.StiLabelControl;
            
            label.InvokePainting(label, e);
            // A Painting handler can cancel the built-in drawing by setting e.Cancel.
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = label.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted still follows.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var labelWpf = new System.Windows.Controls.Label();
                    StiThemesHelper.LoadTheme(labelWpf);
                    labelWpf.Width = paintRect.Width;
                    labelWpf.Height = paintRect.Height;

                    // Maps each of the nine ContentAlignment values to a horizontal and vertical
                    // content alignment pair; for example, BottomRight becomes Right and Bottom,
                    // and MiddleCenter becomes Center and Center. A value matching no case leaves
                    // the alignment the control already had after LoadTheme.
                    switch (label.TextAlign)
                    {
                        // The Top row maps to VerticalAlignment.Top, the Middle row to Center, and
                        // the Bottom row to Bottom; Left, Center and Right map across one to one.
                        case System.Drawing.ContentAlignment.TopLeft:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Left;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Top;
                            break;

                        case System.Drawing.ContentAlignment.TopCenter:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Center;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Top;
                            break;

                        case System.Drawing.ContentAlignment.TopRight:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Right;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Top;
                            break;

                        case System.Drawing.ContentAlignment.MiddleLeft:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Left;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Center;
                            break;

                        case System.Drawing.ContentAlignment.MiddleCenter:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Center;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Center;
                            break;

                        case System.Drawing.ContentAlignment.MiddleRight:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Right;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Center;
                            break;

                        case System.Drawing.ContentAlignment.BottomLeft:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Left;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Bottom;
                            break;

                        case System.Drawing.ContentAlignment.BottomCenter:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Center;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Bottom;
                            break;

                        case System.Drawing.ContentAlignment.BottomRight:
                            labelWpf.HorizontalContentAlignment = HorizontalAlignment.Right;
                            labelWpf.VerticalContentAlignment = VerticalAlignment.Bottom;
                            break;
                    }

                    // A TextBlock holds the text, and its Foreground is the component's ForeColor
                    // converted by StiColorHelper into a WPF color, so the colour applies to the
                    // text itself.
                    var textBlockWpf = new TextBlock();
                    textBlockWpf.Text = label.Text;
                    textBlockWpf.Foreground = new SolidColorBrush(StiColorHelper.ColorToWpfColor(label.ForeColor));

                    // Content alignment set above positions this TextBlock within the label's
                    // fixed width and height.
                    labelWpf.Content = textBlockWpf;
                    
                    // Stretch.Fill scales the whole label, text included, to the paint rectangle.
                    var brush = new VisualBrush(labelWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    PaintEvents(label, g, wpfPaintRect);
                }
            }
            // Cleared so Painted handlers see false even if Painting cancelled.
            e.Cancel = false;
            label.InvokePainted(label, e);
        }
    }
}
