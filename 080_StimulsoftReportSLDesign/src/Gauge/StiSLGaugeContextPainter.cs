using System;
using System.Drawing;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.SLDesign.Gauge
{
    /// <summary>
    /// Draws a gauge onto a canvas: the gauge's geoms are drawn by the engine's GDI gauge painter into a picture of
    /// the gauge's rectangle (at twice its size, so that it stays sharp), which the canvas shows there.
    /// </summary>
    public class StiSLGaugeContextPainter : StiGaugeContextPainter
    {
        #region Fields
        private const float Scale = 2f;
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly Canvas canvas;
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

                var image = new System.Windows.Controls.Image { Source = bitmap.ToBitmapImage(), Width = Rect.Width, Height = Rect.Height };
                Canvas.SetLeft(image, Rect.X);
                Canvas.SetTop(image, Rect.Y);
                canvas.Children.Add(image);
            }
        }
        #endregion

        public StiSLGaugeContextPainter(Canvas canvas, StiGauge gauge, RectangleF rect, float zoom)
            : base(gauge, rect, zoom)
        {
            this.canvas = canvas;
        }
    }
}
