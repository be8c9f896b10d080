using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Context
{
    /// <summary>
    /// The painter of a chart visual: the chart measures its texts through it (as the engine's GDI painter measures
    /// them), and the geoms of the chart are drawn by the engine's GDI painter into a picture that the visual shows
    /// (at twice its size, so that it stays sharp when zoomed). The chart is drawn at once in its final state.
    /// </summary>
    internal sealed class StiAvaloniaAnimationChartPainter : StiContextPainter
    {
        #region Fields
        private const float Scale = 2f;
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly StiGdiContextPainter measurePainter = new StiGdiContextPainter(measureGraphics);
        private readonly Canvas visual;
        #endregion

        #region Methods.StiContextPainter
        public override StiStringFormatGeom GetDefaultStringFormat() => measurePainter.GetDefaultStringFormat();

        public override StiStringFormatGeom GetGenericStringFormat() => measurePainter.GetGenericStringFormat();

        public override StiContext CreateShadowGraphics(bool isPrinting, float zoom) => measurePainter.CreateShadowGraphics(isPrinting, zoom);

        public override RectangleF GetPathBounds(List<StiSegmentGeom> geoms) => measurePainter.GetPathBounds(geoms);

        public override SizeF MeasureString(string text, StiFontGeom font) => measurePainter.MeasureString(text, font);

        public override SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf) => measurePainter.MeasureString(text, font, width, sf);

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, float angle) =>
            measurePainter.MeasureRotatedString(text, font, rect, sf, angle);

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, StiRotationMode mode, float angle) =>
            measurePainter.MeasureRotatedString(text, font, rect, sf, mode, angle);

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle, int maximalWidth) =>
            measurePainter.MeasureRotatedString(text, font, point, sf, mode, angle, maximalWidth);

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle) =>
            measurePainter.MeasureRotatedString(text, font, point, sf, mode, angle);

        /// <summary>
        /// Draws the geoms into a picture of the visual's size and adds it to the visual.
        /// </summary>
        public override void Render(RectangleF rect, List<StiGeom> geoms)
        {
            var width = (int)Math.Ceiling(visual.Width);
            var height = (int)Math.Ceiling(visual.Height);
            if (width < 1 || height < 1 || geoms == null)
                return;

            using (var bitmap = new Bitmap((int)(width * Scale), (int)(height * Scale)))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.ScaleTransform(Scale, Scale);
                    new StiGdiContextPainter(g).Render(rect, geoms);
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
        #endregion

        #region Methods
        public void Render(List<StiGeom> geoms, CancellationToken token)
        {
            if (!token.IsCancellationRequested)
                Render(RectangleF.Empty, geoms);
        }

        /// <summary>
        /// The chart stands in its final state already: no animation of its series is played.
        /// </summary>
        public Task StartAnimationAsync() => Task.CompletedTask;
        #endregion

        public StiAvaloniaAnimationChartPainter(StiViewerControl viewer, Canvas visual, bool isAnimation)
        {
            this.visual = visual;
        }
    }
}
