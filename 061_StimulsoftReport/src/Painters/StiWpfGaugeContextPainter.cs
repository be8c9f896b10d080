using System;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws a gauge into a WPF drawing context: the gauge's geoms are drawn by the engine's GDI gauge painter into a
    /// picture of the gauge's rectangle (at twice its size, so that it stays sharp), and the picture is drawn there.
    /// </summary>
    public class StiWpfGaugeContextPainter : StiGaugeContextPainter
    {
        #region Fields
        private const float Scale = 2f;
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly DrawingContext dc;
        #endregion

        #region Methods
        public override SizeF MeasureString(string text, Font font)
        {
            lock (measureGraphics)
                return measureGraphics.MeasureString(text, font);
        }

        public override void Render()
        {
            var width = (int)Math.Ceiling(Rect.Width * Scale);
            var height = (int)Math.Ceiling(Rect.Height * Scale);
            if (width < 1 || height < 1) return;

            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.ScaleTransform(Scale, Scale);
                    g.TranslateTransform(-Rect.X, -Rect.Y);
                    var painter = new StiGdiGaugeContextPainter(g, Gauge, Rect, Zoom);
                    painter.Geoms.AddRange(Geoms);
                    painter.Render();
                }

                dc.DrawImage(StiWpfImageHelper.GetImageSource(bitmap), new System.Windows.Rect(Rect.X, Rect.Y, Rect.Width, Rect.Height));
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
