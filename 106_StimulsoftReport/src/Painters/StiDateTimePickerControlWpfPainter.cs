/*
 * Draws a design-time image of a date picker as a themed RequestFromUser.DatePicker. The picker
 * shows the component's Value. It is pinned to a height of 22 and drawn through a VisualBrush at
 * its natural size into a rectangle shifted up one unit. Painting may cancel the drawing, and
 * Painted runs afterwards with Cancel reset.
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
	public class StiDateTimePickerControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var dateTimePicker = component as Dialogs.StiDateTimePickerControl;

            dateTimePicker.InvokePainting(dateTimePicker, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = dateTimePicker.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    // The drawn height is fixed at 22 whatever the component's height; only the
                    // width follows the component.
                    wpfPaintRect.Height = 22;
                    var dateTimePickerWpf = new Stimulsoft.Report.Wpf.RequestFromUser.DatePicker();
                    StiThemesHelper.LoadTheme(dateTimePickerWpf);
                    // Equal Width, MinWidth and MaxWidth (and likewise for height) pin the
                    // picker's size against its own layout.
                    dateTimePickerWpf.Width = wpfPaintRect.Width;
                    dateTimePickerWpf.MaxWidth = wpfPaintRect.Width;
                    dateTimePickerWpf.MinWidth = wpfPaintRect.Width;
                    dateTimePickerWpf.Height = wpfPaintRect.Height;
                    dateTimePickerWpf.MaxHeight = wpfPaintRect.Height;
                    dateTimePickerWpf.MinHeight = wpfPaintRect.Height;
                    // The component's Value becomes the date the picker displays.
                    dateTimePickerWpf.CurrentlySelectedDate = dateTimePicker.Value;

                    // Unlike the combo box painter, this one uses Stretch.None, which draws the
                    // visual at its own size (centred by default) instead of scaling it into the
                    // enlarged rectangle.
                    wpfPaintRect.Width = wpfPaintRect.Width + 1;
                    wpfPaintRect.Height = wpfPaintRect.Height + 1;
                    var brush = new VisualBrush(dateTimePickerWpf);
                    brush.Stretch = Stretch.None;
                    
                    // The rectangle moves up one unit: for Y=50 and a height of 23 after
                    // enlarging, the brush covers 49 to 72, and PaintEvents receives the same
                    // shifted rectangle.
                    wpfPaintRect.Y -= 1;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);

                    PaintEvents(dateTimePicker, g, wpfPaintRect);
                }
            }
            // Reset so Painted handlers see false regardless of what Painting did.
            e.Cancel = false;
            dateTimePicker.InvokePainted(dateTimePicker, e);
        }
    }
}
