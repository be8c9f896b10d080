/*
 * Draws a design-time image of a checked list box. It builds a themed WPF ListBox of CheckBox
 * items, paints it into the component's rectangle through a VisualBrush, and then calls
 * PaintEvents on top of it. The Painting event runs first and may cancel the drawing. The Painted
 * event follows whether or not drawing was cancelled.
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
	public class StiCheckedListBoxControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			// The check comes before any event is raised, so a wrong context type fails without
			// Painting or Painted firing.
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var checkedListBox = component as Dialogs.StiCheckedListBoxControl;

            // A Painting handler can set e.Cancel to true to skip all of the built-in drawing
            // below.
            checkedListBox.InvokePainting(checkedListBox, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = checkedListBox.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips the drawing but still reaches the Painted event at
                // the end.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var checkedListBoxWpf = new ListBox();
                    StiThemesHelper.LoadTheme(checkedListBoxWpf);
                    checkedListBoxWpf.Width = paintRect.Width;
                    checkedListBoxWpf.Height = paintRect.Height;

                    if (checkedListBox.Items.Count > 0)
                    {
                        // Each component item becomes an unchecked CheckBox captioned with the
                        // item's ToString text.
                        foreach (var item in checkedListBox.Items)
                        {
                            var checkBoxWpf = new CheckBox();
                            checkBoxWpf.Content = item.ToString();
                            checkedListBoxWpf.Items.Add(checkBoxWpf);
                        }
                    }
                    else if (wpfPaintRect.Width > 100 && wpfPaintRect.Height > 100)
                    {
                        // With no items, these fixed captions are added only when both sides
                        // exceed 100; an 80x200 box stays an empty list.
                        var items = new[] { "Test 1", "Test 2", "Test 3" };
                        foreach (var item in items)
                        {
                            var checkBoxWpf = new CheckBox();
                            checkBoxWpf.Content = item.ToString();
                            checkedListBoxWpf.Items.Add(checkBoxWpf);
                        }
                    }

                    // Stretch.Fill scales the control's visual to cover wpfPaintRect exactly,
                    // whatever size the control lays itself out at.
                    var brush = new VisualBrush(checkedListBoxWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    PaintEvents(checkedListBox, g, wpfPaintRect);
                }
            }
            // Cancel is cleared so Painted handlers receive false even when a Painting handler
            // cancelled the drawing.
            e.Cancel = false;
            checkedListBox.InvokePainted(checkedListBox, e);
        }
    }
}
