using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The printable area of the page in the page view: the grid (lines or dots, at the grid size of
    /// the page's unit) and the page's components, each painted by its painter at its place, in
    /// hundredths of an inch from the content's top-left (the page view's zoom scales the view).
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfPageContentVisual : StiWpfVisual
    {
        #region Fields
        public StiWpfPageViewControl PageView;

        public bool StoredShowGrid;
        public StiGridMode StoredGridMode;
        public double StoredGridSizeCm;
        public double StoredGridSizeHi;
        public double StoredGridSizeIn;
        public double StoredGridSizeMm;
        public double StoredGridSizePx;
        public StiBorder StoredBorder;
        #endregion

        #region Properties
        public double GridOpacity { get; set; } = 1;
        #endregion

        #region Methods
        /// <summary>
        /// The component's rectangle in the content, in hundredths of an inch; Rect.Empty when the
        /// component is not on the shown page.
        /// </summary>
        public Rect GetRect(StiComponent component)
        {
            if (component == null || PageView?.Page == null || component.Page != PageView.Page) return Rect.Empty;
            var rect = component.GetPaintRectangle(true, false);
            return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
        }

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var page = PageView?.Page;
            if (page == null) return;

            if (StoredShowGrid && GridOpacity > 0)
                DrawGrid(dc, page, rect);

            var clip = new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
            foreach (StiComponent component in page.GetComponents())
            {
                var args = new StiPaintEventArgs(dc, clip) { DrawChilds = false };
                component.Paint(args);
            }
        }

        private void DrawGrid(DrawingContext dc, StiPage page, Rect rect)
        {
            var step = page.Unit.ConvertToHInches(page.GridSize);
            if (step <= 1) return;

            var brush = new SolidColorBrush(Color.FromArgb((byte)(40 * GridOpacity), 0, 0, 0));
            if (StoredGridMode == StiGridMode.Lines)
            {
                var pen = new Pen(brush, 0.5);
                for (var x = step; x < rect.Width; x += step)
                    dc.DrawLine(pen, new Point(x, 0), new Point(x, rect.Height));
                for (var y = step; y < rect.Height; y += step)
                    dc.DrawLine(pen, new Point(0, y), new Point(rect.Width, y));
            }
            else
            {
                for (var x = step; x < rect.Width; x += step)
                    for (var y = step; y < rect.Height; y += step)
                        dc.DrawRectangle(brush, null, new Rect(x, y, 1, 1));
            }
        }
        #endregion

        public StiWpfPageContentVisual()
        {
            this.IsHitTestVisible = false;
        }
    }
}
