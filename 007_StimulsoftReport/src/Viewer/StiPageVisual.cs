using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.SL.VisualComponents.Viewer;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// A rendered page in the viewer: the paper and the page's components, each painted by its painter at its place
    /// (hundredths of an inch inside the margins, scaled by the zoom).
    /// </summary>
    public class StiPageVisual : StiVisual
    {
        #region Properties
        /// <summary>
        /// The index of the page in the report's rendered pages.
        /// </summary>
        public int PageIndex { get; set; }

        public StiPage Page { get; set; }

        public double Zoom { get; set; } = 1;

        /// <summary>
        /// True once the page's content has been drawn.
        /// </summary>
        public bool IsVisibleContentPersent { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Sizes the visual to its page at its zoom.
        /// </summary>
        public void UpdateSize()
        {
            if (Page == null) return;
            Width = Page.Unit.ConvertToHInches(Page.PageWidth) * Zoom;
            Height = Page.Unit.ConvertToHInches(Page.PageHeight) * Zoom;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            dc.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(0, 0, ActualWidth, ActualHeight));
            if (Page == null) return;

            var unit = Page.Unit;
            dc.PushTransform(new TranslateTransform(unit.ConvertToHInches(Page.Margins.Left) * Zoom, unit.ConvertToHInches(Page.Margins.Top) * Zoom));
            dc.PushTransform(new ScaleTransform(Zoom, Zoom));
            var clip = new RectangleD(0, 0, unit.ConvertToHInches(Page.Width), unit.ConvertToHInches(Page.Height));
            foreach (StiComponent component in Page.GetComponents())
                component.Paint(new StiPaintEventArgs(dc, clip) { DrawChilds = false });
            dc.Pop();
            dc.Pop();
        }
        #endregion
    }
}
