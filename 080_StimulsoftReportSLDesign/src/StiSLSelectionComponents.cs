using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The selection markers over the designer's page: a frame around each selected component of the page, at
    /// the page view's zoom; Update redraws them.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiSLSelectionComponents : FrameworkElement
    {
        #region Fields
        private readonly StiPage page;
        private static readonly Pen pen = new Pen(Brushes.DimGray, 1) { DashStyle = DashStyles.Dash };
        #endregion

        #region Methods
        public void Update()
        {
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (page == null) return;
            var zoom = page.Zoom;
            var margins = StiPageViewHelper.GetPageViewMargins(page, true);
            foreach (StiComponent component in page.GetSelectedComponents())
            {
                var rect = component.GetPaintRectangle(true, false);
                dc.DrawRectangle(null, pen, new Rect(margins.Left + rect.Left * zoom, margins.Top + rect.Top * zoom, rect.Width * zoom, rect.Height * zoom));
            }
        }
        #endregion

        public StiSLSelectionComponents(StiPage page)
        {
            this.page = page;
            IsHitTestVisible = false;
        }
    }
}
