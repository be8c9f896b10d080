using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaFen.Controls
{
    /// <summary>
    /// The horizontal ruler above the page view: marks in the report's units from the page's content
    /// origin, moved with the page view's scrolling and scaled with the zoom.
    /// </summary>
    public class StiCloudHorRollerLine : FrameworkElement
    {
        #region Fields
        private double scrollOffset;
        #endregion

        #region Properties
        internal StiCloudPageViewControl PageView { get; set; }
        #endregion

        #region Methods
        /// <summary>Takes the page view's new scroll offset.</summary>
        public void OnScroll(object sender, ScrollChangedEventArgs e)
        {
            this.scrollOffset = e.HorizontalOffset;
            InvalidateVisual();
        }

        /// <summary>Takes the page's place in the page view after the page or the zoom changed.</summary>
        public void UpdateRollerPosition()
        {
            var scroll = this.PageView?.ScrollViewer;
            if (scroll != null) this.scrollOffset = scroll.HorizontalOffset;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            var size = new Size(ActualWidth, ActualHeight);
            dc.DrawRectangle(Brushes.WhiteSmoke, null, new Rect(size));

            var page = this.PageView?.Page;
            var report = page?.Report;
            if (report == null) return;

            var zoom = report.Info.Zoom;
            var unit = page.Unit;
            var origin = (unit.ConvertToHInches(page.Margins.Left)) * zoom - this.scrollOffset;
            var step = unit.ConvertToHInches(1d) * zoom;
            if (step <= 0) return;

            // A number every few units, so that the labels stay apart at any zoom.
            var every = 1;
            while (step * every < 40) every *= 2;

            var pen = new Pen(Brushes.Gray, 1);
            var length = size.Width;
            var first = (int)System.Math.Floor(-origin / step);
            for (var index = first; origin + index * step < length; index++)
            {
                var pos = origin + index * step;
                var mark = index % every == 0 ? 8 : 3;
                dc.DrawLine(pen, new Point(pos, size.Height - mark), new Point(pos, size.Height));

                if (index % every == 0)
                {
                    var text = new FormattedText(index.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight, new Typeface("Segoe UI"), 9, Brushes.DimGray, 1d);
                    dc.DrawText(text, new Point(pos + 2, 0));
                }
            }
        }
        #endregion
    }
}
