/*
 * Draws a design-time image of a group box as a themed WPF GroupBox whose header is the
 * component's Text. It is filled into the component rectangle through a VisualBrush. Painting may
 * cancel the drawing, and Painted runs afterwards with Cancel reset.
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
	public class StiGroupBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var groupBox = component as Dialogs.StiGroupBoxControl;

            groupBox.InvokePainting(groupBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = groupBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips the drawing but still raises Painted.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var groupBoxWpf = new GroupBox();
                    StiThemesHelper.LoadTheme(groupBoxWpf);
                    groupBoxWpf.Width = paintRect.Width;
                    groupBoxWpf.Height = paintRect.Height;
                    // The header shows the component's Text; no child content is drawn inside the
                    // box.
                    groupBoxWpf.Header = groupBox.Text;
                    
                    // Stretch.Fill makes the frame span the whole component rectangle.
                    var brush = new VisualBrush(groupBoxWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    PaintEvents(groupBox, g, wpfPaintRect);
                }
            }
            // Reset so Painted handlers see false even after a cancelled Painting.
            e.Cancel = false;
            groupBox.InvokePainted(groupBox, e);
        }
    }
}
