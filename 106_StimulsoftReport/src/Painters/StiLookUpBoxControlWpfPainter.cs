/*
 * Draws a design-time image of a lookup box using the same themed WPF ComboBox as the combo box
 * painter. The height is pinned to 20, and the control is filled through a VisualBrush into a
 * rectangle one unit larger each way. Painting may cancel the drawing, and Painted runs afterwards
 * with Cancel reset.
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
	public class StiLookUpBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var lookUpBox = component as Dialogs.StiLookUpBoxControl;

            lookUpBox.InvokePainting(lookUpBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = lookUpBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted is still raised.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    // The drawn height is fixed at 20 whatever the component's height; only the
                    // width follows it.
                    wpfPaintRect.Height = 20;

                    var comboBoxWpf = new ComboBox();
                    StiThemesHelper.LoadTheme(comboBoxWpf);
                    // Matching Width, MinWidth and MaxWidth, and the three height settings, pin
                    // the combo box size against its own layout.
                    comboBoxWpf.Width = wpfPaintRect.Width;
                    comboBoxWpf.MaxWidth = wpfPaintRect.Width;
                    comboBoxWpf.MinWidth = wpfPaintRect.Width;
                    comboBoxWpf.Height = wpfPaintRect.Height;
                    comboBoxWpf.MaxHeight = wpfPaintRect.Height;
                    comboBoxWpf.MinHeight = wpfPaintRect.Height;

                    // Enlarged after sizing the control: a 200-wide component gives a 200x20 combo
                    // box filled into 201x21.
                    wpfPaintRect.Width = wpfPaintRect.Width + 1;
                    wpfPaintRect.Height = wpfPaintRect.Height + 1;
                    var brush = new VisualBrush(comboBoxWpf);
                    brush.Stretch = Stretch.Fill;

                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    // PaintEvents receives the enlarged 21-high rectangle, not the component's
                    // full height.
                    PaintEvents(lookUpBox, g, wpfPaintRect);
                }
            }
            // Reset so Painted handlers see false even after a cancelled Painting.
            e.Cancel = false;
            lookUpBox.InvokePainted(lookUpBox, e);
        }
    }
}
