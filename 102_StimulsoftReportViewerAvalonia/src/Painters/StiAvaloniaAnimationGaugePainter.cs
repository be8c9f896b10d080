using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// The painter of a gauge visual: the gauge records its scales into it, and the recorded geoms are drawn by the
    /// engine's GDI gauge painter into a picture that the visual shows (at twice its size, so that it stays sharp
    /// when zoomed). The gauge is drawn at once in its final state.
    /// </summary>
    internal sealed class StiAvaloniaAnimationGaugePainter : StiGaugeContextPainter
    {
        #region Fields
        private const float Scale = 2f;
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly Canvas visual;
        private readonly CancellationToken token;
        #endregion

        #region Methods
        public override SizeF MeasureString(string text, Font font)
        {
            return measureGraphics.MeasureString(text, font);
        }

        public override void Render()
        {
            var width = (int)Math.Ceiling(Rect.Width);
            var height = (int)Math.Ceiling(Rect.Height);
            if (token.IsCancellationRequested || width < 1 || height < 1)
                return;

            using (var bitmap = new Bitmap((int)(width * Scale), (int)(height * Scale)))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.ScaleTransform(Scale, Scale);
                    var painter = new StiGdiGaugeContextPainter(g, Gauge, Rect, Zoom);
                    painter.Geoms.AddRange(Geoms);
                    painter.Render();
                }

                visual.Children.Add(new global::Avalonia.Controls.Image
                {
                    Source = StiAvaloniaControlsImageHelper.GetBitmapImageFromImage(bitmap),
                    Width = width,
                    Height = height,
                    IsHitTestVisible = false
                });
            }
        }

        /// <summary>
        /// The gauge stands in its final state already: no animation of its needles and bars is played.
        /// </summary>
        public Task StartAnimationAsync() => Task.CompletedTask;
        #endregion

        public StiAvaloniaAnimationGaugePainter(Canvas visual, bool isAnimation, StiGauge gauge, CancellationToken token, RectangleF rect, float zoom)
            : base(gauge, rect, zoom)
        {
            this.visual = visual;
            this.token = token;
        }
    }
}
