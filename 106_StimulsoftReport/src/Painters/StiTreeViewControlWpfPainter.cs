/*
 * Paints a tree-view dialog control as a themed WPF TreeView rendered through a VisualBrush into
 * the component's rectangle. When both sides are larger than 100 units, it fills the tree with
 * fixed sample nodes so the control's look can be judged. The painting event runs first and can
 * cancel the drawing, and the painted event always follows with Cancel reset.
 */
#region Usings
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;


#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiTreeViewControlWpfPainter : StiComponentWpfPainter
	{
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            StiTreeViewControl control = component as StiTreeViewControl;
            control.InvokePainting(control, e);

            if (!e.Cancel)
            {
                #region Paint Editpart

                DrawingContext gr = e.Context as DrawingContext;
                RectangleD rect = control.GetPaintRectangle(true, false);
                Rect paintRect = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                if ((paintRect.Width > 0) && (paintRect.Height > 0))
                {
                    TreeView tv = new TreeView();
                    StiThemesHelper.LoadTheme(tv);

                    // Only Width and Height are set, without the Min and Max pins the other
                    // control painters use; the values match paintRect.
                    tv.Width = rect.Width;
                    tv.Height = rect.Height;

                    // Sample nodes are added only when both sides exceed 100 units; smaller trees
                    // are drawn empty.
                    if (paintRect.Width > 100 && paintRect.Height > 100)
                    {
                        // The sample content is two top-level items, "Test 1" and "Test 2", with
                        // "Test 3" and "Test 4" nested under the second.
                        TreeViewItem node1 = new TreeViewItem();
                        node1.Header = "Test 1";
                        tv.Items.Add(node1);

                        TreeViewItem node2 = new TreeViewItem();
                        node2.Header = "Test 2";
                        tv.Items.Add(node2);

                        TreeViewItem node21 = new TreeViewItem();
                        node21.Header = "Test 3";
                        node2.Items.Add(node21);

                        TreeViewItem node22 = new TreeViewItem();
                        node22.Header = "Test 4";
                        node2.Items.Add(node22);

                        // The second item is expanded so its two children appear in the preview.
                        node2.IsExpanded = true;
                    }

                    VisualBrush brush = new VisualBrush(tv);
                    brush.Stretch = Stretch.Fill;

                    // Unlike the text-box painters, the target rectangle is not enlarged, so the
                    // tree fills exactly the component's rectangle.
                    StiWpfDrawing.DrawRectangle(gr, brush, null, paintRect);
                    
                    PaintEvents(control, gr, paintRect);
                }

                #endregion
            }
            // Cancel is cleared before the painted event so that handlers there never see the
            // cancellation from the painting stage.
            e.Cancel = false;
            control.InvokePainted(control, e);
        }
	}
}
