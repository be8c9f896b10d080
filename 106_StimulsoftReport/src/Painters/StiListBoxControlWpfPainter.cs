/*
 * Draws a design-time image of a list box as a themed WPF ListBox. It holds the component's items,
 * or three fixed strings when the component has no items and both sides exceed 100. The result is
 * filled into the component rectangle through a VisualBrush, between the Painting and Painted
 * events.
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
	public class StiListBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var listBox = component as Dialogs.StiListBoxControl;

            listBox.InvokePainting(listBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = listBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted is still raised.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var listBoxWpf = new ListBox();
                    StiThemesHelper.LoadTheme(listBoxWpf);
                    listBoxWpf.Width = paintRect.Width;
                    listBoxWpf.Height = paintRect.Height;

                    if (listBox.Items.Count > 0)
                    {
                        // Items are added as they are, not wrapped in CheckBoxes as in the checked
                        // list box, so WPF shows each object by its own string form.
                        foreach (var item in listBox.Items)
                        {
                            listBoxWpf.Items.Add(item);
                        }
                    }
                    else if (wpfPaintRect.Width > 100 && wpfPaintRect.Height > 100)
                    {
                        // With no items, the fixed strings are used only when both sides exceed
                        // 100; a 120x90 box stays empty.
                        var items = new[] { "Test 1", "Test 2", "Test 3" };
                        foreach (var item in items)
                        {
                            listBoxWpf.Items.Add(item);
                        }
                    }

                    // Stretch.Fill scales the list to cover the paint rectangle.
                    var brush = new VisualBrush(listBoxWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    PaintEvents(listBox, g, wpfPaintRect);
                }
            }
            // Reset so Painted handlers see false whether or not drawing was cancelled.
            e.Cancel = false;
            listBox.InvokePainted(listBox, e);
        }
    }
}
