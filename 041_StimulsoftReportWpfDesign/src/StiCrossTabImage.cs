/*
 * Draws a preview of the selected cross-tab onto the canvas and outlines its selected cells. The
 * drawing is shifted so that the cross-tab's paint rectangle starts 5 units in from the canvas
 * corner. The WPF container painter then draws the cross-tab with its child components, and each
 * selected child gets a red frame. Nothing is drawn until SelectedCrossTab is set.
 */
using System.Windows;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Windows.Threading;
using Stimulsoft.Report.Design;
using System.Windows.Media;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Base.Services;
using System.Windows.Controls;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiCrossTabImage : Canvas
    {        
        #region Fields
        public StiCrossTab SelectedCrossTab = null;
        #endregion

        protected override void OnRender(DrawingContext dc)
        {
            if (this.SelectedCrossTab == null) return;

            RectangleD rect = this.SelectedCrossTab.GetPaintRectangle(true, false);
            // Example: a paint rectangle at X 100, Y 40 gives an offset of (-95, -35), so its
            // corner lands at (5, 5). The Pop at the end removes this transform.
            dc.PushTransform(new TranslateTransform(-rect.X + 5, -rect.Y + 5));
            StiPaintEventArgs eargs = new StiPaintEventArgs(dc, rect);
            
            // The painter for this type in WPF mode is the containers' one (StiContainerWpfPainter); any
            // other painter gives null here.
            StiContainerWpfPainter painter = StiPainter.GetPainter(this.SelectedCrossTab.GetType(), StiGuiMode.Wpf) as StiContainerWpfPainter;
            painter.PaintComponents(this.SelectedCrossTab, eargs);

            foreach (StiComponent component in this.SelectedCrossTab.Components)
            {
                if (component.IsSelected)
                {
                    // Child rectangles come from the same paint-rectangle call, so the red frames
                    // share the translated space of the cross-tab itself.
                    rect = component.GetPaintRectangle(true, false);
                    Pen pen = new Pen(Brushes.Red, 2.0);
                    dc.DrawRectangle(null, pen, new Rect(rect.X, rect.Y, rect.Width, rect.Height));
                }
            }
            dc.Pop();
        }
    }
}
