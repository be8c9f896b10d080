using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The cell lines of the tables of the shown page: a dashed frame round each cell of a table,
    /// so that cells without borders can be told apart while the table is designed.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfTableLinesVisual : StiWpfVisual
    {
        public StiWpfPageViewControl PageView;

        private static readonly Pen pen = new Pen(new SolidColorBrush(Color.FromArgb(120, 128, 128, 128)), 0.5) { DashStyle = DashStyles.Dot };

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var page = PageView?.Page;
            if (page == null) return;

            var left = page.Unit.ConvertToHInches(page.Margins.Left);
            var top = page.Unit.ConvertToHInches(page.Margins.Top);
            foreach (StiComponent component in page.GetComponents())
            {
                if (!(component.Parent is StiTable)) continue;
                var r = component.GetPaintRectangle(true, false);
                dc.DrawRectangle(null, pen, new Rect(r.Left + left, r.Top + top, r.Width, r.Height));
            }
        }

        public StiWpfTableLinesVisual()
        {
            this.IsHitTestVisible = false;
        }
    }
}
