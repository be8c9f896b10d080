/*
 * Renders Markdown drawing calls as absolutely positioned HTML appended to a caller-supplied
 * StringBuilder. Fills, lines and outlines become div elements, text becomes span elements, images
 * become img tags with inline base64 data, and link areas become empty anchors. Coordinates pass
 * through AppendBounds, which multiplies x and width by zoomX and y and height by zoomY before
 * writing pixel values. Measurement goes to a separate measure context, so layout is unaffected by
 * the zoom. Dispose releases only that context.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Export
{
    public sealed class StiMarkdownHtmlPainter : IStiRenderContext, IStiRenderContextLinks
    {
        private readonly StringBuilder builder;
        private readonly float zoomX;
        private readonly float zoomY;
        private readonly IStiRenderContext measure;

        public float Dpi => this.measure.Dpi;

        public StiMarkdownHtmlPainter(StringBuilder builder, float zoom)
            : this(builder, zoom, zoom)
        {
        }

        public StiMarkdownHtmlPainter(StringBuilder builder, float zoomX, float zoomY)
        {
            this.builder = builder;
            // A zoom of zero or below falls back to 1, so coordinates are never collapsed or
            // mirrored.
            this.zoomX = zoomX <= 0 ? 1f : zoomX;
            this.zoomY = zoomY <= 0 ? 1f : zoomY;
            this.measure = StiRenderBackend.CreateMeasureContext();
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

        public void DrawLink(string href, string title, float x, float y, float w, float h)
        {
            // Links rejected by the export helper produce no anchor at all.
            if (!StiMarkdownExportRender.IsExportableLink(href))
                return;

            this.builder.Append("<a href=\"").Append(Escape(href)).Append("\"");

            if (!string.IsNullOrEmpty(title))
                this.builder.Append(" title=\"").Append(Escape(title)).Append("\"");

            // The anchor has no content. Its absolute bounds make it a clickable area over text
            // that is drawn separately.
            this.builder.Append(" style=\"position:absolute;");
            this.AppendBounds(x, y, w, h);
            this.builder.Append("\"></a>");
        }

        public void FillRect(float x, float y, float w, float h, Color color)
        {
            if (color.A == 0)
                return;

            this.builder.Append("<div style=\"position:absolute;");
            this.AppendBounds(x, y, w, h);
            this.builder.Append("background-color:").Append(StiHtmlExportService.FormatColor(color)).Append(";\"></div>");
        }

        public void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h, bool rightAlign = false)
        {
            if (string.IsNullOrEmpty(text))
                return;

            this.builder.Append("<span style=\"position:absolute;");
            this.AppendBounds(x, y, w, h);
            // A line height equal to the box height centres a single line vertically in the span.
            this.builder.Append("line-height:").Append(this.PxY(h)).Append(';');
            // The family name is written inside single quotes, escaped for both CSS and HTML.
            this.builder.Append("font-family:'").Append(Escape((font.Family ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'"))).Append("';");
            // Points become CSS pixels at 4/3 and are then zoomed, e.g. 12pt at zoomX 2 gives 16 *
            // 2 = 32px.
            this.builder.Append("font-size:").Append(this.PxX(font.SizePt * 4 / 3)).Append(';');
            this.builder.Append("color:").Append(StiHtmlExportService.FormatColor(color)).Append(';');
            // pre keeps spaces and prevents wrapping, and anything beyond the box is hidden.
            this.builder.Append("white-space:pre;overflow:hidden;");
            if (font.Bold)
                this.builder.Append("font-weight:bold;");
            if (font.Italic)
                this.builder.Append("font-style:italic;");
            if (rightAlign)
                this.builder.Append("text-align:right;");
            this.builder.Append("\">").Append(Escape(text)).Append("</span>");
        }

        public void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness)
        {
            if (color.A == 0)
                return;

            var style = "background-color:" + StiHtmlExportService.FormatColor(color) + ";";

            // Lines that are horizontal or vertical within 0.01 become thin boxes centred on the
            // line. AppendBounds scales their thickness by the zoom.
            if (Math.Abs(y1 - y2) < 0.01f)
            {
                this.builder.Append("<div style=\"position:absolute;");
                this.AppendBounds(Math.Min(x1, x2), y1 - thickness / 2, Math.Abs(x2 - x1), thickness);
                this.builder.Append(style).Append("\"></div>");
            }
            else if (Math.Abs(x1 - x2) < 0.01f)
            {
                this.builder.Append("<div style=\"position:absolute;");
                this.AppendBounds(x1 - thickness / 2, Math.Min(y1, y2), thickness, Math.Abs(y2 - y1));
                this.builder.Append(style).Append("\"></div>");
            }
            else
            {
                // Diagonal lines are computed in zoomed pixels, so angle and length match what is
                // displayed. For example, (0,0) to (3,4) at zoom 1 gives length 5 and about 53.13
                // degrees.
                var dx = (x2 - x1) * this.zoomX;
                var dy = (y2 - y1) * this.zoomY;
                var length = (float)Math.Sqrt(dx * dx + dy * dy);
                var angle = (float)(Math.Atan2(dy, dx) * 180 / Math.PI);
                var thicknessY = thickness * this.zoomY;

                this.builder.Append("<div style=\"position:absolute;");
                // The box starts at the start point shifted up by half the thickness. Because
                // transform-origin is the left middle, the rotation pivots on the start point
                // itself.
                this.AppendBoundsPx(x1 * this.zoomX, y1 * this.zoomY - thicknessY / 2, length, thicknessY);
                this.builder.Append(style);
                this.builder.Append("transform:rotate(").Append(Num(angle)).Append("deg);transform-origin:0 50%;\"></div>");
            }
        }

        public void DrawRect(float x, float y, float w, float h, Color color)
        {
            this.builder.Append("<div style=\"position:absolute;");
            this.AppendBounds(x, y, w, h);
            // border-box keeps the 1px border inside the given width and height.
            this.builder.Append("border:1px solid ").Append(StiHtmlExportService.FormatColor(color)).Append(";box-sizing:border-box;\"></div>");
        }

        public void DrawImage(string source, float x, float y, float w, float h)
        {
            var bytes = StiImageCache.GetBytes(source);
            if (bytes == null || bytes.Length == 0)
            {
                this.DrawRect(x, y, w, h, Color.Gray);
                return;
            }

            this.builder.Append("<img style=\"position:absolute;");
            this.AppendBounds(x, y, w, h);
            // The image bytes are embedded whole as a data URI, with the type guessed from their
            // leading bytes.
            this.builder.Append("\" src=\"data:").Append(GetMimeType(bytes)).Append(";base64,");
            this.builder.Append(Convert.ToBase64String(bytes));
            this.builder.Append("\">");
        }

        private void AppendBounds(float x, float y, float w, float h)
        {
            this.AppendBoundsPx(x * this.zoomX, y * this.zoomY, w * this.zoomX, h * this.zoomY);
        }

        private void AppendBoundsPx(float left, float top, float width, float height)
        {
            this.builder.Append("left:").Append(Num(left)).Append("px;");
            this.builder.Append("top:").Append(Num(top)).Append("px;");
            this.builder.Append("width:").Append(Num(width)).Append("px;");
            this.builder.Append("height:").Append(Num(height)).Append("px;");
        }

        private string PxX(float value)
        {
            return Num(value * this.zoomX) + "px";
        }

        private string PxY(float value)
        {
            return Num(value * this.zoomY) + "px";
        }

        private static string Num(float value)
        {
            // Rounds to two decimals with the invariant culture, so the CSS always uses a dot
            // separator, e.g. 12.3456 becomes 12.35.
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            // & is replaced first so the entities added by the later replacements are not escaped
            // again.
            return text
                .Replace("&", "&amp;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;")
                .Replace("\"", "&quot;");
        }

        private static string GetMimeType(byte[] bytes)
        {
            // SVG is checked first, then the well-known JPEG, GIF, BMP and WEBP signatures. Each
            // check tests the length first so its indexes stay in range. Anything unrecognised is
            // labelled PNG.
            if (StiSvgHelper.IsSvg(bytes))
                return "image/svg+xml";

            if (bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8)
                return "image/jpeg";

            if (bytes.Length > 3 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
                return "image/gif";

            if (bytes.Length > 1 && bytes[0] == 'B' && bytes[1] == 'M')
                return "image/bmp";

            if (bytes.Length > 11 && bytes[8] == 'W' && bytes[9] == 'E' && bytes[10] == 'B' && bytes[11] == 'P')
                return "image/webp";

            return "image/png";
        }

        public void Dispose()
        {
            this.measure.Dispose();
        }
    }
}
