using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The marks of the selected components of the shown page: a frame round each and the eight
    /// sizing handles that the select tool resizes it by.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfSelectionComponentsVisual : StiWpfVisual
    {
        public StiWpfPageViewControl PageView;

        private static readonly Pen framePen = new Pen(new SolidColorBrush(Color.FromRgb(51, 153, 255)), 1);
        private static readonly Brush handleBrush = Brushes.White;

        /// <summary>
        /// The size of a sizing handle, in hundredths of an inch.
        /// </summary>
        public const double HandleSize = 6;

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            var page = PageView?.Page;
            if (page == null) return;

            var left = page.Unit.ConvertToHInches(page.Margins.Left);
            var top = page.Unit.ConvertToHInches(page.Margins.Top);
            foreach (StiComponent component in page.GetSelectedComponents())
            {
                if (component is StiPage) continue;
                var r = component.GetPaintRectangle(true, false);
                var frame = new Rect(r.Left + left, r.Top + top, r.Width, r.Height);
                dc.DrawRectangle(null, framePen, frame);
                if (component.Locked) continue;
                foreach (var handle in GetHandles(frame))
                    dc.DrawRectangle(handleBrush, framePen, handle);
            }
        }

        /// <summary>
        /// The handles round a rectangle: left-top, top, right-top, left, right, left-bottom, bottom,
        /// right-bottom.
        /// </summary>
        public static Rect[] GetHandles(Rect r)
        {
            double h = HandleSize, hh = HandleSize / 2;
            double cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
            return new[]
            {
                new Rect(r.Left - hh, r.Top - hh, h, h), new Rect(cx - hh, r.Top - hh, h, h), new Rect(r.Right - hh, r.Top - hh, h, h),
                new Rect(r.Left - hh, cy - hh, h, h), new Rect(r.Right - hh, cy - hh, h, h),
                new Rect(r.Left - hh, r.Bottom - hh, h, h), new Rect(cx - hh, r.Bottom - hh, h, h), new Rect(r.Right - hh, r.Bottom - hh, h, h)
            };
        }

        public StiWpfSelectionComponentsVisual()
        {
            this.IsHitTestVisible = false;
        }
    }
}
