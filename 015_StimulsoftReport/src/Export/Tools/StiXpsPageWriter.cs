#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the fixed page of XPS (the markup of a page of an XPS document): rectangles, lines,
    /// texts as glyphs of the font files of the document and images. Coordinates are hundredths of
    /// an inch from the top left corner of the area inside the margins of the page.
    /// </summary>
    internal sealed class StiXpsPageWriter : IStiExportPageWriter
    {
        #region Fields
        private readonly StringBuilder sb = new StringBuilder();
        private readonly Func<Font, Tuple<StiPdfFontFace, string>> getFont;
        private readonly Func<Image, string> addImage;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the markup of the page.
        /// </summary>
        public string Content => sb + "</Canvas></FixedPage>";
        #endregion

        #region Methods
        private static string F(double value)
        {
            return Math.Round(value, 3).ToString(CultureInfo.InvariantCulture);
        }

        private static string Argb(Color color)
        {
            return $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private static string RectPath(RectangleF rect)
        {
            return $"M {F(rect.Left)},{F(rect.Top)} L {F(rect.Right)},{F(rect.Top)} {F(rect.Right)},{F(rect.Bottom)} {F(rect.Left)},{F(rect.Bottom)} Z";
        }

        public void FillRect(RectangleF rect, Color color)
        {
            if (color.A == 0 || rect.Width <= 0 || rect.Height <= 0) return;
            sb.Append($"<Path Data=\"{RectPath(rect)}\" Fill=\"{Argb(color)}\"/>\n");
        }

        public void StrokeLine(double x1, double y1, double x2, double y2, Color color, double width, StiPenStyle style)
        {
            if (style == StiPenStyle.None || color.A == 0) return;

            if (style == StiPenStyle.Double)
            {
                var dx = y1 == y2 ? 0 : width;
                var dy = y1 == y2 ? width : 0;
                StrokeLine(x1 - dx, y1 - dy, x2 - dx, y2 - dy, color, width, StiPenStyle.Solid);
                StrokeLine(x1 + dx, y1 + dy, x2 + dx, y2 + dy, color, width, StiPenStyle.Solid);
                return;
            }

            string dash;
            switch (style)
            {
                case StiPenStyle.Dash: dash = " StrokeDashArray=\"3 1\""; break;
                case StiPenStyle.Dot: dash = " StrokeDashArray=\"1 1\""; break;
                case StiPenStyle.DashDot: dash = " StrokeDashArray=\"3 1 1 1\""; break;
                case StiPenStyle.DashDotDot: dash = " StrokeDashArray=\"3 1 1 1 1 1\""; break;
                default: dash = string.Empty; break;
            }
            sb.Append($"<Path Data=\"M {F(x1)},{F(y1)} L {F(x2)},{F(y2)}\" Stroke=\"{Argb(color)}\" StrokeThickness=\"{F(Math.Max(0.1, width))}\"{dash}/>\n");
        }

        public void DrawBorder(StiBorder border, RectangleF rect)
        {
            if (border == null) return;
            foreach (var side in new[] { StiBorderSides.Top, StiBorderSides.Bottom, StiBorderSides.Left, StiBorderSides.Right })
            {
                var sideBorder = StiWordExportService.GetSide(border, side);
                if (sideBorder == null) continue;
                switch (side)
                {
                    case StiBorderSides.Top: StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, sideBorder.Color, sideBorder.Size, sideBorder.Style); break;
                    case StiBorderSides.Bottom: StrokeLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, sideBorder.Color, sideBorder.Size, sideBorder.Style); break;
                    case StiBorderSides.Left: StrokeLine(rect.Left, rect.Top, rect.Left, rect.Bottom, sideBorder.Color, sideBorder.Size, sideBorder.Style); break;
                    default: StrokeLine(rect.Right, rect.Top, rect.Right, rect.Bottom, sideBorder.Color, sideBorder.Size, sideBorder.Style); break;
                }
            }
        }

        /// <summary>
        /// Draws the image stretched over the rectangle.
        /// </summary>
        public void DrawImage(Image image, RectangleF rect)
        {
            if (image == null || rect.Width <= 0 || rect.Height <= 0) return;
            var uri = addImage(image);
            sb.Append($"<Path Data=\"{RectPath(rect)}\"><Path.Fill><ImageBrush ImageSource=\"{uri}\" Viewbox=\"0,0,{image.Width},{image.Height}\" ViewboxUnits=\"Absolute\" " +
                $"Viewport=\"{F(rect.X)},{F(rect.Y)},{F(rect.Width)},{F(rect.Height)}\" ViewportUnits=\"Absolute\"/></Path.Fill></Path>\n");
        }

        /// <summary>
        /// Places a link over the rectangle.
        /// </summary>
        public void AddLink(RectangleF rect, string uri)
        {
            sb.Append($"<Path Data=\"{RectPath(rect)}\" Fill=\"#00FFFFFF\" FixedPage.NavigateUri=\"{StiOpenXmlPackage.Escape(uri)}\"/>\n");
        }

        /// <summary>
        /// Draws the text in the rectangle: broken into the lines that the width holds, aligned and
        /// turned by the angle (degrees, counterclockwise) around the middle of the rectangle,
        /// clipped to it.
        /// </summary>
        public void DrawText(string text, Font font, Color color, RectangleF rect, StringAlignment horAlignment, StringAlignment vertAlignment, bool wordWrap, float angle)
        {
            if (string.IsNullOrEmpty(text) || font == null || color.A == 0) return;

            var fontInfo = getFont(font);
            var face = fontInfo.Item1;
            if (face == null) return;

            var size = font.SizeInPoints * 100 / 72;
            var family = font.FontFamily;
            var lineHeight = size * family.GetLineSpacing(font.Style) / family.GetEmHeight(font.Style);
            var ascent = size * family.GetCellAscent(font.Style) / family.GetEmHeight(font.Style);
            var simulations = (font.Bold && !face.Bold ? 1 : 0) | (font.Italic && !face.Italic ? 2 : 0);
            var simulation = simulations == 3 ? " StyleSimulations=\"BoldItalicSimulation\"" : simulations == 2 ? " StyleSimulations=\"ItalicSimulation\"" : simulations == 1 ? " StyleSimulations=\"BoldSimulation\"" : string.Empty;

            sb.Append($"<Canvas Clip=\"{RectPath(rect)}\">");
            var box = rect;
            angle %= 360;
            if (angle != 0)
            {
                var radians = angle * Math.PI / 180;
                var cos = Math.Cos(radians);
                var sin = Math.Sin(radians);
                sb.Append($"<Canvas RenderTransform=\"{F(cos)},{F(-sin)},{F(sin)},{F(cos)},{F(rect.X + rect.Width / 2)},{F(rect.Y + rect.Height / 2)}\">");
                box = Math.Abs(sin) > Math.Abs(cos)
                    ? new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width)
                    : new RectangleF(-rect.Width / 2, -rect.Height / 2, rect.Width, rect.Height);
            }

            var lines = StiExportHelper.GetLines(text, line => face.GetWidth(line) * size / 1000, box.Width, wordWrap);
            var top = box.Top;
            if (vertAlignment == StringAlignment.Center) top += (box.Height - lines.Count * lineHeight) / 2;
            else if (vertAlignment == StringAlignment.Far) top += box.Height - lines.Count * lineHeight;

            for (var index = 0; index < lines.Count; index++)
            {
                var line = lines[index];
                var width = face.GetWidth(line) * size / 1000;
                var x = box.Left;
                if (horAlignment == StringAlignment.Center) x += (box.Width - width) / 2;
                else if (horAlignment == StringAlignment.Far) x += box.Width - width;
                var baseline = top + index * lineHeight + ascent;

                if (line.Trim().Length > 0)
                {
                    foreach (var ch in line)
                    {
                        var glyph = face.GetGlyph(ch);
                        if (!face.UsedGlyphs.ContainsKey(glyph)) face.UsedGlyphs[glyph] = ch.ToString();
                    }
                    var unicode = StiOpenXmlPackage.Escape(line);
                    if (unicode.StartsWith("{", StringComparison.Ordinal)) unicode = "{}" + unicode;
                    sb.Append($"<Glyphs Fill=\"{Argb(color)}\" FontUri=\"{fontInfo.Item2}\" FontRenderingEmSize=\"{F(size)}\" OriginX=\"{F(x)}\" OriginY=\"{F(baseline)}\" " +
                        $"UnicodeString=\"{unicode}\"{simulation}/>");
                }

                var thickness = Math.Max(0.5, size * 0.05);
                if (font.Underline) StrokeLine(x, baseline + size * 0.12, x + width, baseline + size * 0.12, color, thickness, StiPenStyle.Solid);
                if (font.Strikeout) StrokeLine(x, baseline - size * 0.28, x + width, baseline - size * 0.28, color, thickness, StiPenStyle.Solid);
            }
            if (angle != 0) sb.Append("</Canvas>");
            sb.Append("</Canvas>\n");
        }
        #endregion

        #region IStiExportGeomWriter
        public void FillRectangle(RectangleF rect, Color color, object tag)
        {
            FillRect(rect, color);
        }

        public void DrawRectangle(RectangleF rect, Pen pen, object tag)
        {
            sb.Append($"<Path Data=\"{RectPath(rect)}\" Stroke=\"{Argb(pen.Color)}\" StrokeThickness=\"{F(pen.Width)}\"/>\n");
        }

        public void DrawLine(PointF pt1, PointF pt2, Pen pen)
        {
            StrokeLine(pt1.X, pt1.Y, pt2.X, pt2.Y, pen.Color, pen.Width, StiPenStyle.Solid);
        }

        public void DrawString(string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, bool allowHtmlTags)
        {
            if (allowHtmlTags) text = StiTextRenderer.GetPlainTextFromHtmlTags(text);
            DrawText(text, font, StiBrush.ToColor(brush), rect, sf.Alignment, sf.LineAlignment, (sf.FormatFlags & StringFormatFlags.NoWrap) == 0, 0);
        }
        #endregion

        /// <summary>
        /// Begins a page of the size (hundredths of an inch) whose area inside the margins starts at
        /// the left and top margins; getFont gives the face of a font and the URI of its file,
        /// addImage the URI of an image.
        /// </summary>
        public StiXpsPageWriter(double width, double height, double marginLeft, double marginTop, Func<Font, Tuple<StiPdfFontFace, string>> getFont, Func<Image, string> addImage)
        {
            this.getFont = getFont;
            this.addImage = addImage;
            sb.Append($"<FixedPage xmlns=\"http://schemas.microsoft.com/xps/2005/06\" Width=\"{F(width * 0.96)}\" Height=\"{F(height * 0.96)}\" xml:lang=\"und\">\n");
            sb.Append($"<Canvas RenderTransform=\"0.96,0,0,0.96,{F(marginLeft * 0.96)},{F(marginTop * 0.96)}\">\n");
        }
    }
}
