using System;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Renders the geoms of a gauge into a WPF drawing context: the GDI+ gauge painter draws them on a bitmap of
    /// the paint rectangle's size, which is drawn at the rectangle.
    /// </summary>
    public class StiWpfGaugeContextPainter : StiGaugeContextPainter
    {
        #region Fields
        private readonly DrawingContext dc;
        #endregion

        #region Methods
        public override SizeF MeasureString(string text, Font font)
        {
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
                return g.MeasureString(text, font);
        }

        public override void Render()
        {
            var width = (int)Math.Ceiling(Rect.Width);
            var height = (int)Math.Ceiling(Rect.Height);
            if (width <= 0 || height <= 0) return;

            using (var bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.TranslateTransform(-Rect.X, -Rect.Y);
                    var painter = new StiGdiGaugeContextPainter(g, Gauge, Rect, Zoom);
                    painter.Geoms.AddRange(Geoms);
                    painter.Render();
                }
                dc.DrawImage(bitmap.GetImageSource(), new System.Windows.Rect(Rect.X, Rect.Y, width, height));
            }
        }
        #endregion

        public StiWpfGaugeContextPainter(DrawingContext dc, StiGauge gauge, RectangleF rect, float zoom)
            : base(gauge, rect, zoom)
        {
            this.dc = dc;
        }
    }
}
