using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The page in the designer's page view: the paper and the page's components, each painted by its painter at
    /// its place (the engine's paint rectangles, in hundredths of an inch, scaled by the report's zoom). Every
    /// update redraws the page.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiSLPageVisual : FrameworkElement
    {
        #region Fields
        private readonly StiPage page;
        private bool drawWatermarkDemo;
        #endregion

        #region Methods
        /// <summary>
        /// Sizes the visual to the page at the report's zoom.
        /// </summary>
        public void SetZoom()
        {
            var rect = StiPageViewHelper.GetPageViewLocation(page, true);
            Width = rect.Width;
            Height = rect.Height;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (page == null) return;
            var zoom = page.Zoom;
            dc.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(0, 0, ActualWidth, ActualHeight));

            var margins = StiPageViewHelper.GetPageViewMargins(page, true);
            dc.PushTransform(new TranslateTransform(margins.Left, margins.Top));
            dc.PushTransform(new ScaleTransform(zoom, zoom));
            var content = StiPageViewHelper.GetPageContentView(page, false);
            var clip = new RectangleD(0, 0, content.Width, content.Height);
            foreach (StiComponent component in page.GetComponents())
                component.Paint(new StiPaintEventArgs(dc, clip) { DrawChilds = false });
            dc.Pop();
            dc.Pop();

            if (drawWatermarkDemo)
            {
                var text = new FormattedText("Trial", System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                    new Typeface("Arial"), 180 * zoom, new SolidColorBrush(Color.FromArgb(50, 100, 100, 100)), 1)
                {
                    MaxTextWidth = ActualWidth,
                    TextAlignment = TextAlignment.Center
                };
                dc.DrawText(text, new Point(0, (ActualHeight - text.Height) / 2));
            }
        }

        public void RenderPageContent() => InvalidateVisual();

        public void UpdatePageContent() => InvalidateVisual();

        public void UpdateOnlyPage() => SetZoom();

        public void UpdateVisualComponents() => InvalidateVisual();

        public void UpdatePositionVisualComponents() => InvalidateVisual();

        public void UpdateClientRectangleVisualComponents() => InvalidateVisual();

        public void UpdateClientRectangleVisualSelectedComponents() => InvalidateVisual();

        public void UpdateComponentForResizeDataBand() => InvalidateVisual();

        public void ChangePositionAfterMoving() => InvalidateVisual();

        public void BringToFrontSelectedComponent() => InvalidateVisual();

        public void UpdateTextAliases() => InvalidateVisual();

        public void UpdateSpecialDockOnDataBand(StiBand band) => InvalidateVisual();

        public void UpdateOneTextComponent(StiText text) => InvalidateVisual();

        public void UpdateHighlightState(List<StiComponent> componentsToUpdate) => InvalidateVisual();

        /// <summary>
        /// The trial's page: "Trial" is drawn across it from now on.
        /// </summary>
        public void DrawWatermarkDemo()
        {
            drawWatermarkDemo = true;
            InvalidateVisual();
        }
        #endregion

        public StiSLPageVisual(StiPage page)
        {
            this.page = page;
            SetZoom();
        }
    }
}
