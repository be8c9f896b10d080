/*
 * Draws a design-time image of a data grid as a themed WPF ListView. Only when both sides exceed
 * 100 does the ListView get a GridView. That view holds the component's column headers, or, when
 * there are no columns, four fixed rows and three fixed headers. The result is filled into the
 * component rectangle through a VisualBrush, between the Painting and Painted events.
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
	public class StiGridControlWpfPainter : StiComponentWpfPainter
    {
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
			if (!(e.Context is DrawingContext))
				throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            
            var listView = component as Dialogs.StiGridControl;

            listView.InvokePainting(listView, e);
            // A Painting handler that sets Cancel skips everything up to the reset of Cancel
            // below.
            if (!e.Cancel)
            {
                var g = e.Context as DrawingContext;
                var paintRect = listView.GetPaintRectangle(true, false);
                var wpfPaintRect = new Rect(paintRect.X, paintRect.Y, paintRect.Width, paintRect.Height);

                // A zero or negative size skips drawing; Painted is still raised.
                if (wpfPaintRect.Width > 0 && wpfPaintRect.Height > 0)
                {
                    var listViewWpf = new ListView();
                    StiThemesHelper.LoadTheme(listViewWpf);
                    listViewWpf.Width = paintRect.Width;
                    listViewWpf.Height = paintRect.Height;

                    // At 100 or less on either side no view is set, so the control draws as a
                    // plain empty list; a 300x80 grid shows no headers.
                    if (wpfPaintRect.Width > 100 && wpfPaintRect.Height > 100)
                    {
                        var gridView = new GridView();
                        listViewWpf.View = gridView;

                        // Only header texts are taken from the component's columns; no rows are
                        // added here, so the headers sit over an empty body.
                        if (listView.Columns.Count > 0)
                        {
                            foreach (Dialogs.StiGridColumn column in listView.Columns)
                            {
                                var gridViewColumn = new GridViewColumn();
                                gridViewColumn.Header = column.HeaderText;
                                gridView.Columns.Add(gridViewColumn);                               
                            }
                        }
                        else
                        {
                            // With no columns, four fixed rows are added directly to the ListView.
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

                            // Three fixed headers are added to the GridView so the empty-grid
                            // image still shows a header row.
                            var items = new[] { "Test 1", "Test 2", "Test 3" };
                            foreach (var item in items)
                            {
                                var gridViewColumn = new GridViewColumn();
                                gridViewColumn.Header = item;
                                gridView.Columns.Add(gridViewColumn);
                            }
                        }
                    }

                    // Stretch.Fill scales the control's visual to the full paint rectangle.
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
