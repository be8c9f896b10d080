using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace ObtaFen.CrossTab
{
    /// <summary>
    /// The cross-tab windows' sample: the selected cross-tab drawn 5 units in from the top-left by its WPF painter,
    /// its selected cells outlined in red.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiCrossTabImage : Canvas
    {
        #region Fields
        public StiCrossTab SelectedCrossTab = null;
        #endregion

        protected override void OnRender(DrawingContext dc)
        {
            if (this.SelectedCrossTab == null) return;

            var rect = this.SelectedCrossTab.GetPaintRectangle(true, false);
            dc.PushTransform(new TranslateTransform(-rect.X + 5, -rect.Y + 5));

            var painter = StiPainter.GetPainter(this.SelectedCrossTab.GetType(), StiGuiMode.Wpf) as StiContainerWpfPainter;
            painter?.PaintComponents(this.SelectedCrossTab, new StiPaintEventArgs(dc, rect));

            var pen = new Pen(Brushes.Red, 2.0);
            foreach (StiComponent component in this.SelectedCrossTab.Components)
            {
                if (!component.IsSelected) continue;

                rect = component.GetPaintRectangle(true, false);
                dc.DrawRectangle(null, pen, new Rect(rect.X, rect.Y, rect.Width, rect.Height));
            }
            dc.Pop();
        }
    }
}
