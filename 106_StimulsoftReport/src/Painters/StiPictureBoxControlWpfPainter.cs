/*
 * Draws a design-time image of a picture box. A WPF Image showing the component's Image, if one is
 * set, is filled into the component rectangle. A grey dashed outline is drawn on top. Unlike the
 * other control painters, this one loads no theme. Painting may cancel the drawing, and Painted
 * follows with Cancel reset.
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
	public class StiPictureBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var pictureBox = component as Dialogs.StiPictureBoxControl;

            pictureBox.InvokePainting(pictureBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = pictureBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted is still raised.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var imageWpf = new System.Windows.Controls.Image();
                    imageWpf.Width = paintRect.Width;
                    imageWpf.Height = paintRect.Height;
                    // With no image the Source stays unset, so only the dashed outline below is
                    // visible.
                    if (pictureBox.Image != null)
                    {
                        imageWpf.Source = StiImageHelper.GetImageSource(pictureBox.Image);
                    }

                    // Stretch.Fill scales the image element to the paint rectangle.
                    var brush = new VisualBrush(imageWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    
                    // The 1-unit grey dashed border is drawn after the picture so it stays visible
                    // over it, with or without an image.
                    var pen = new Pen(new SolidColorBrush(Colors.Gray), 1);
                    pen.DashStyle = DashStyles.Dash;
                    StiWpfDrawing.DrawRectangle(g, null, pen, wpfPaintRect);

                    PaintEvents(pictureBox, g, wpfPaintRect);
                }
            }
            // Cleared so Painted handlers always see false.
            e.Cancel = false;
            pictureBox.InvokePainted(pictureBox, e);
        }
    }
}
