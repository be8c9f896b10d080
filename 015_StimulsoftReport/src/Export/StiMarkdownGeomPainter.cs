/*
 * Draws rendered Markdown through an export geometry writer, taking all text metrics from a
 * separate measure context. Layout is computed with one set of metrics and then replayed as fills,
 * lines, outlines, strings and images. Link areas are not drawn; they are forwarded to an optional
 * callback. Drawing fonts are created on demand and cached, the two string formats are built in
 * the constructor, and Dispose releases all of them together with the measure context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Export
{
    public sealed class StiMarkdownGeomPainter : IStiRenderContext, IStiRenderContextLinks
    {
        /// <summary>
        /// Shrinks each drawing font before it is created, e.g. a 12pt spec yields an 11.52pt font.
        /// Measurement still receives the unscaled spec.
        /// </summary>
        private const float FontScale = 0.96f;

        private readonly IStiExportGeomWriter writer;
        private readonly IStiRenderContext measure;
        /// <summary>
        /// Cache of drawing fonts keyed by family, size and style. The painter owns the entries and
        /// disposes them in Dispose.
        /// </summary>
        private readonly Dictionary<string, Font> fonts;
        private readonly StringFormat formatNear;
        private readonly StringFormat formatFar;
        /// <summary>
        /// Receives link areas instead of drawing them. It may be null, in which case DrawLink does
        /// nothing.
        /// </summary>
        private readonly Action<string, string, float, float, float, float> onLink;

        public float Dpi => this.measure.Dpi;

        public StiMarkdownGeomPainter(IStiExportGeomWriter writer)
            : this(writer, null)
        {
        }

        public StiMarkdownGeomPainter(IStiExportGeomWriter writer, Action<string, string, float, float, float, float> onLink)
        {
            this.onLink = onLink;
            this.writer = writer;
            // All measuring goes to this context, so text is laid out with its metrics and Dpi
            // rather than the writer's.
            this.measure = StiRenderBackend.CreateMeasureContext();
            this.fonts = new Dictionary<string, Font>();
            this.formatNear = CreateFormat(StringAlignment.Near);
            this.formatFar = CreateFormat(StringAlignment.Far);
        }

        public void DrawLink(string href, string title, float x, float y, float w, float h)
        {
            this.onLink?.Invoke(href, title, x, y, w, h);
        }

        public SizeF MeasureText(string text, StiFontSpec font)
        {
            return this.measure.MeasureText(text, font);
        }

        public float GetLineHeight(StiFontSpec font)
        {
            return this.measure.GetLineHeight(font);
        }

        public float GetFontAscent(StiFontSpec font)
        {
            return this.measure.GetFontAscent(font);
        }

        public float GetFontDescent(StiFontSpec font)
        {
            return this.measure.GetFontDescent(font);
        }

        public void FillRect(float x, float y, float w, float h, Color color)
        {
            // A fully transparent fill would be invisible, so nothing is sent to the writer.
            if (color.A == 0)
                return;

            this.writer.FillRectangle(new RectangleF(x, y, w, h), color, null);
        }

        public void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h, bool rightAlign = false)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Text is kept on one line, vertically centred in the box and not clipped. rightAlign
            // picks the far-aligned format.
            this.writer.DrawString(text, this.GetFont(font), new StiSolidBrush(color), new RectangleF(x, y, w, h), rightAlign ? this.formatFar : this.formatNear, false);
        }

        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness)
        {
            // The pen lives only for this call and is disposed once the writer returns.
            using (var pen = new Pen(color, thickness))
            {
                this.writer.DrawLine(new PointF(x1, y1), new PointF(x2, y2), pen);
            }
        }

        public void DrawRect(float x, float y, float w, float h, Color color)
        {
            using (var pen = new Pen(color, 1f))
            {
                this.writer.DrawRectangle(new RectangleF(x, y, w, h), pen, null);
            }
        }

        public void DrawImage(string source, float x, float y, float w, float h)
        {
            var bytes = StiImageCache.GetBytes(source);
            if (bytes == null || bytes.Length == 0)
            {
                // A missing or empty image is replaced by a gray one-point outline of the same
                // box.
                this.DrawRect(x, y, w, h, Color.Gray);
                return;
            }

            // The pixel size for decoding is rounded up and kept at least 1, e.g. w = 10.2 gives
            // 11 and w = 0 gives 1.
            var width = Math.Max(1, (int)Math.Ceiling(w));
            var height = Math.Max(1, (int)Math.Ceiling(h));

            using (var image = StiImageConverter.TryBytesToImage(bytes, width, height, true, false))
            {
                if (image == null)
                {
                    this.DrawRect(x, y, w, h, Color.Gray);
                    return;
                }

                this.writer.DrawImage(image, new RectangleF(x, y, w, h));
            }
        }

        private Font GetFont(StiFontSpec spec)
        {
            // The size is formatted with the invariant culture, so a key such as
            // "Arial|10.5|True|False" does not depend on the current culture.
            var key =
                spec.Family + "|" +
                spec.SizePt.ToString(CultureInfo.InvariantCulture) + "|" +
                spec.Bold + "|" +
                spec.Italic;

            if (this.fonts.TryGetValue(key, out var font))
                return font;

            var style = FontStyle.Regular;

            if (spec.Bold)
                style |= FontStyle.Bold;

            if (spec.Italic)
                style |= FontStyle.Italic;

            font = new Font(spec.Family, spec.SizePt * FontScale, style);

            this.fonts.Add(key, font);

            return font;
        }

        private static StringFormat CreateFormat(StringAlignment alignment)
        {
            var format = new StringFormat();

            format.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            format.Alignment = alignment;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.None;

            return format;
        }

        public void Dispose()
        {
            foreach (var font in this.fonts.Values)
            {
                font.Dispose();
            }

            this.fonts.Clear();

            this.formatNear.Dispose();
            this.formatFar.Dispose();

            this.measure.Dispose();
        }
    }
}
