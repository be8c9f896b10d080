/*
 * Draws a design-time image of a combo box as a themed WPF ComboBox rendered through a
 * VisualBrush. Its height is pinned to 20 whatever the component's height is. Painting is raised
 * first and may cancel the drawing; Painted follows after e.Cancel is reset.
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
	public class StiComboBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var comboBox = component as Dialogs.StiComboBoxControl;

            comboBox.InvokePainting(comboBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = comboBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    // Only the width follows the component; the drawn height is fixed at 20 even
                    // for a 60-high component.
                    wpfPaintRect.Height = 20;

                    var comboBoxWpf = new ComboBox();
                    StiThemesHelper.LoadTheme(comboBoxWpf);
                    // Giving Width, MinWidth and MaxWidth one value pins the width so layout
                    // cannot change it; the three height settings below pin the height the same
                    // way.
                    comboBoxWpf.Width = wpfPaintRect.Width;
                    comboBoxWpf.MaxWidth = wpfPaintRect.Width;
                    comboBoxWpf.MinWidth = wpfPaintRect.Width;
                    comboBoxWpf.Height = wpfPaintRect.Height;
                    comboBoxWpf.MaxHeight = wpfPaintRect.Height;
                    comboBoxWpf.MinHeight = wpfPaintRect.Height;

                    // The target grows by one unit each way after the control is sized: a 150-wide
                    // component gives a 150x20 control filled into a 151x21 rectangle.
                    wpfPaintRect.Width = wpfPaintRect.Width + 1;
                    wpfPaintRect.Height = wpfPaintRect.Height + 1;
                    var brush = new VisualBrush(comboBoxWpf);
                    brush.Stretch = Stretch.Fill;

                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    // PaintEvents receives the enlarged 21-high rectangle, not the component's
                    // full height.
                    PaintEvents(comboBox, g, wpfPaintRect);
                }
            }
            // Cleared so Painted handlers see false even after a cancelled Painting.
            e.Cancel = false;
            comboBox.InvokePainted(comboBox, e);
        }
    }
}
