/*
 * Draws a design-time image of a list view as a themed WPF ListView filled into the component
 * rectangle through a VisualBrush. None of the component's own contents are read. The image is
 * either an empty list or four fixed rows, depending only on size. Painting may cancel the
 * drawing, and Painted follows with Cancel reset.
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
	public class StiListViewControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            
            var listView = component as Dialogs.StiListViewControl;

            listView.InvokePainting(listView, e);
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = listView.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing but still reaches Painted.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var listViewWpf = new ListView();
                    StiThemesHelper.LoadTheme(listViewWpf);
                    listViewWpf.Width = paintRect.Width;
                    listViewWpf.Height = paintRect.Height;

                    // The rows appear only when both sides exceed 100; a 200x100 view draws as an
                    // empty list because 100 does not pass the check.
                    if (wpfPaintRect.Width > 100 && wpfPaintRect.Height > 100)
                    {
                        // Rows are added as ListViewItems with no GridView, so there are no column
                        // headers, unlike the grid painter.
                        var listViewItem = new ListViewItem();
                        listViewItem.Content = "Test 1";
                        listViewWpf.Items.Add(listViewItem);
                        listViewItem = new ListViewItem();
                        listViewItem.Content = "Test 2";
                        listViewWpf.Items.Add(listViewItem);
                        listViewItem = new ListViewItem();
                        listViewItem.Content = "Test 3";
                        listViewWpf.Items.Add(listViewItem);
                        listViewItem = new ListViewItem();
                        listViewItem.Content = "Test 4";
                        listViewWpf.Items.Add(listViewItem);
                    }

                    // Stretch.Fill scales the list's visual to the full rectangle.
                    var brush = new VisualBrush(listViewWpf);
                    brush.Stretch = Stretch.Fill;
                    StiWpfDrawing.DrawRectangle(g, brush, null, wpfPaintRect);
                    PaintEvents(listView, g, wpfPaintRect);
                }
            }
            // Cleared so Painted handlers always see false.
            e.Cancel = false;
            listView.InvokePainted(listView, e);
        }
    }
}
