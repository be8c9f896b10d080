/*
 * Implements IStiRenderContext by drawing onto a WPF DrawingContext supplied at construction,
 * while all text measurement is delegated to a separate measure context from StiRenderBackend.
 * Colors become frozen solid brushes cached per color, and typefaces are cached per family, bold
 * and italic key. Bitmap sources for images are cached in a static weak table keyed on the Image
 * object. Dispose releases only the measure context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Markdown.Rendering;
using WpfColor = System.Windows.Media.Color;
using WpfImageSource = System.Windows.Media.ImageSource;
using WpfBrush = System.Windows.Media.Brush;
using WpfPen = System.Windows.Media.Pen;
using WpfPoint = System.Windows.Point;
using WpfSolidColorBrush = System.Windows.Media.SolidColorBrush;
using WpfRect = System.Windows.Rect;
using WpfFlowDirection = System.Windows.FlowDirection;

namespace Stimulsoft.Report.Painters
{
    public sealed class StiWpfRenderContext : IStiRenderContext
    {
        #region Fields.Static
        /// <summary>
        /// Shared by all instances, so an Image converted once is reused by every context; the weak
        /// table holds no strong reference to the Image key.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Image, System.Windows.Media.Imaging.BitmapSource> imageSources = 
            new System.Runtime.CompilerServices.ConditionalWeakTable<Image, System.Windows.Media.Imaging.BitmapSource>();
        #endregion

        #region Fields
        private readonly System.Windows.Media.DrawingContext dc;
        private readonly Dictionary<string, System.Windows.Media.Typeface> typefaces = new Dictionary<string, System.Windows.Media.Typeface>();
        private readonly Dictionary<Color, WpfSolidColorBrush> brushes = new Dictionary<Color, WpfSolidColorBrush>();
        private readonly IStiRenderContext measureContext;
        #endregion

        #region Properties
        /// <summary>
        /// Fixed at 96, the WPF device-independent unit, so incoming coordinates are used as WPF
        /// units unchanged.
        /// </summary>
        public float Dpi => 96f;
        #endregion

        #region Methods
        /// <summary>
        /// Layout sizes come from the measure context, not from WPF FormattedText, which DrawText
        /// uses for painting.
        /// </summary>
        public SizeF MeasureText(string text, StiFontSpec font)
        {
            return measureContext.MeasureText(text, font);
        }

        public float GetLineHeight(StiFontSpec font)
        {
            return measureContext.GetLineHeight(font);
        }

        public float GetFontAscent(StiFontSpec font)
        {
            return measureContext.GetFontAscent(font);
        }

        public float GetFontDescent(StiFontSpec font)
        {
            return measureContext.GetFontDescent(font);
        }

        public void FillRect(float x, float y, float w, float h, Color color)
        {
            // Non-positive sizes and fully transparent colors draw nothing.
            if (w <= 0 || h <= 0 || color.A == 0)
                return;

            dc.DrawRectangle(GetBrush(color), null, new WpfRect(x, y, w, h));
        }

        public void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h, bool rightAlign = false)
        {
            if (string.IsNullOrEmpty(text) || color.A == 0)
                return;

            var typeface = GetTypeface(font);
            // Size converts points to device-independent units, e.g. 12pt * 96 / 72 = 16;
            // StiScaleUI.Factor is passed as pixels per DIP.
            var formatted = new System.Windows.Media.FormattedText(
                text, 
                CultureInfo.CurrentCulture,
                WpfFlowDirection.LeftToRight, 
                typeface,
                font.SizePt * 96d / 72d,
                GetBrush(color), 
                StiScaleUI.Factor);

            // Right alignment: x = 10, w = 100, text width 40 gives tx = 70; trailing whitespace
            // is counted so trailing spaces stay inside the box.
            double tx = rightAlign 
                ? x + w - formatted.WidthIncludingTrailingWhitespace 
                : x;

            // Centers vertically: h = 20 and text height 16 puts the top 2 units below y.
            double ty = y + (h - formatted.Height) / 2;

            dc.DrawText(formatted, new WpfPoint(tx, ty));
        }

        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness)
        {
            if (thickness <= 0 || color.A == 0)
                return;

            dc.DrawLine(GetPen(color, thickness), new WpfPoint(x1, y1), new WpfPoint(x2, y2));
        }

        public void DrawRect(float x, float y, float w, float h, Color color)
        {
            if (w <= 0 || h <= 0 || color.A == 0)
                return;

            // Outline only, with a 1-unit pen and no fill.
            dc.DrawRectangle(null, GetPen(color, 1), new WpfRect(x, y, w, h));
        }

        public void DrawImage(string source, float x, float y, float w, float h)
        {
            if (w <= 0 || h <= 0)
                return;

            // Missing or empty image data shows the gray placeholder outline instead of failing.
            byte[] bytes = StiImageCache.GetBytes(source);
            if (bytes == null || bytes.Length == 0)
            {
                DrawImagePlaceholder(x, y, w, h);
                return;
            }

            try
            {
                // Rounded up and at least 1, e.g. w = 10.2 gives 11 pixels, so a tiny box still
                // requests a valid image size.
                int pixelW = Math.Max(1, (int)Math.Ceiling(w));
                int pixelH = Math.Max(1, (int)Math.Ceiling(h));
                                
                var image = StiImageCache.GetImage(source, pixelW, pixelH);
                if (image == null)
                    throw new InvalidOperationException("Unsupported image format.");
                
                // The conversion runs only when this Image instance has no cached BitmapSource
                // yet.
                var bitmap = imageSources.GetValue(image, (Image img) =>
                {
                    return StiWpfControlsImageHelper.GetImageSource(img);
                });

                dc.DrawImage(bitmap, new WpfRect(x, y, w, h));
            }
            catch
            {
                // Any failure while loading or converting, including the null-image exception
                // above, falls back to the placeholder.
                DrawImagePlaceholder(x, y, w, h);
            }
        }

        public void Dispose()
        {
            // The DrawingContext is not disposed here; only the measure context this instance
            // created.
            measureContext.Dispose();
        }

        private void DrawImagePlaceholder(float x, float y, float w, float h)
        {
            dc.DrawRectangle(null, GetPen(Color.Gray, 1), new WpfRect(x, y, w, h));
        }

        private System.Windows.Media.Typeface GetTypeface(StiFontSpec font)
        {
            // Size is not part of the key because it is applied per call through FormattedText.
            string key = $"{font.Family}|{font.Bold}|{font.Italic}";
            if (typefaces.TryGetValue(key, out var tf))
                return tf;

            tf = new System.Windows.Media.Typeface(
                new System.Windows.Media.FontFamily(font.Family),
                font.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal,
                font.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal,
                System.Windows.FontStretches.Normal);

            typefaces[key] = tf;
            return tf;
        }

        private WpfBrush GetBrush(Color color)
        {
            if (brushes.TryGetValue(color, out var brush))
                return brush;

            brush = new WpfSolidColorBrush(
                new WpfColor { A = color.A, R = color.R, G = color.G, B = color.B });

            // Freezing makes the brush immutable so the cached instance can be reused in every
            // drawing call.
            brush.Freeze();
            brushes[color] = brush;
            return brush;
        }

        private WpfPen GetPen(Color color, float thickness)
        {
            // Pens are not cached; each call builds a new frozen pen around the cached brush.
            var pen = new WpfPen(GetBrush(color), thickness);
            pen.Freeze();
            return pen;
        }
        #endregion

        public StiWpfRenderContext(System.Windows.Media.DrawingContext dc)
        {
            this.dc = dc;
            // Each render context creates its own measure context and owns it until Dispose.
            measureContext = StiRenderBackend.CreateMeasureContext();
        }
    }
}
