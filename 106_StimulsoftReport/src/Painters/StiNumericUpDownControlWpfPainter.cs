/*
 * Draws a design-time image of a numeric up-down control as a themed IntUpDown from the WPF
 * controls library. The control is pinned to a height of 20 and filled through a VisualBrush into
 * a rectangle one unit larger each way. The component's value is not shown. Painting may cancel
 * the drawing, and Painted runs afterwards.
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
using IntUpDown = Stimulsoft.Report.Wpf.ControlsV2.IntUpDown;

namespace Stimulsoft.Report.Painters
{
	public class StiNumericUpDownControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var intUpDown = component as Dialogs.StiNumericUpDownControl;

            intUpDown.InvokePainting(intUpDown, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = intUpDown.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing but Painted still fires.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    // Only the width follows the component; the height is fixed at 20.
                    wpfPaintRect.Height = 20;

                    var intUpDownWpf = new IntUpDown();
                    StiThemesHelper.LoadTheme(intUpDownWpf);
                    // Setting Width, MinWidth and MaxWidth (and the heights) to one value pins the
                    // control's size.
                    intUpDownWpf.Width = wpfPaintRect.Width;
                    intUpDownWpf.MaxWidth = wpfPaintRect.Width;
                    intUpDownWpf.MinWidth = wpfPaintRect.Width;
                    intUpDownWpf.Height = wpfPaintRect.Height;
                    intUpDownWpf.MaxHeight = wpfPaintRect.Height;
                    intUpDownWpf.MinHeight = wpfPaintRect.Height;

                    // For a 90-wide component the control is 90x20 and is stretched into a 91x21
                    // rectangle.
                    wpfPaintRect.Width = wpfPaintRect.Width + 1;
                    wpfPaintRect.Height = wpfPaintRect.Height + 1;
                    var brush = new VisualBrush(intUpDownWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);

                    // PaintEvents gets the enlarged 21-high rectangle.
                    PaintEvents(intUpDown, g, wpfPaintRect);
                }
            }
            // Cleared so Painted handlers always see false.
            e.Cancel = false;
            intUpDown.InvokePainted(intUpDown, e);
        }
    }
}
