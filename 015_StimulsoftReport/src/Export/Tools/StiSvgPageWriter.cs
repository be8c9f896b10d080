#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes rendered pages as SVG, one under the other: the backgrounds and borders of the
    /// components as rectangles and lines, the texts as text elements (broken into lines as the
    /// page shows them), markdown through its vector renderer, and the other components as the
    /// images that their Gdi painters draw. Coordinates are hundredths of an inch, scaled by the
    /// zoom.
    /// </summary>
    internal sealed class StiSvgPageWriter : IStiExportGeomWriter, IDisposable
    {
        #region Fields
        private readonly bool cutEdges;
        private readonly StringBuilder sb = new StringBuilder();
        private readonly Bitmap measureBitmap;
        private readonly Graphics measure;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the SVG document of the pages at the zoom; isStopped ends the export early and
        /// progress hears of each page.
        /// </summary>
        public string GetSvg(List<StiPage> pages, double zoom, Func<bool> isStopped, Action<int, int> progress)
        {
            var sizes = pages.Select(GetPageSize).ToList();
            var width = sizes.Count == 0 ? 0 : sizes.Max(s => s.Width);
            var height = sizes.Sum(s => s.Height);

            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
            sb.AppendFormat(CultureInfo.InvariantCulture,
                "<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" version=\"1.1\" width=\"{0}\" height=\"{1}\" viewBox=\"0 0 {2} {3}\">\n",
                F(width * zoom), F(height * zoom), F(width), F(height));
            if (zoom != 1) sb.AppendFormat("<g transform=\"scale({0})\">\n", F(zoom));

            double top = 0;
            for (var index = 0; index < pages.Count; index++)
            {
                if (isStopped()) break;
                progress(index + 1, pages.Count);

                var page = pages[index];
                var margins = StiExportHelper.GetMargins(page);
                sb.AppendFormat("<g transform=\"translate(0,{0})\">\n", F(top));

                var background = StiBrush.ToColor(page.Brush);
                FillRect(0, 0, sizes[index].Width, sizes[index].Height, background.A == 0 ? Color.White : background);

                sb.AppendFormat("<g transform=\"translate({0},{1})\">\n", F(cutEdges ? 0 : margins.Left), F(cutEdges ? 0 : margins.Top));
                foreach (var comp in StiExportHelper.GetComponents(page))
                    WriteComponent(comp);
                sb.Append("</g>\n</g>\n");

                top += sizes[index].Height;
            }

            if (zoom != 1) sb.Append("</g>\n");
            sb.Append("</svg>\n");
            return sb.ToString();
        }

        private SizeD GetPageSize(StiPage page)
        {
            var unit = page.Unit;
            return cutEdges
                ? StiExportHelper.GetContentSize(page)
                : new SizeD(unit.ConvertToHInches(page.PageWidth), unit.ConvertToHInches(page.PageHeight));
        }

        private void WriteComponent(StiComponent comp)
        {
            var rect = StiExportHelper.GetRect(comp).ToRectangleF();
            if (rect.Width <= 0 || rect.Height <= 0) return;

            if (comp is StiMarkdown markdown && !markdown.IsExportAsImage(StiExportFormat.ImageSvg))
            {
                StiMarkdownExportRender.Render(markdown, this, rect);
                WriteBorder(StiExportHelper.GetBorder(comp), rect);
                return;
            }

            if (comp is StiText text && !text.IsExportAsImage(StiExportFormat.ImageSvg))
            {
                FillRect(rect, StiExportHelper.GetBackColor(comp));
                WriteText(text, rect);
                WriteBorder(text.Border, rect);
                return;
            }

            if (comp is StiContainer)
            {
                FillRect(rect, StiExportHelper.GetBackColor(comp));
                WriteBorder(StiExportHelper.GetBorder(comp), rect);
                return;
            }

            // The other components as their painters draw them, at twice the resolution.
            var painter = StiPainter.GetPainter(comp.GetType(), StiGuiMode.Gdi);
            var zoom = 2f;
            using (var image = painter.GetImage(comp, ref zoom, StiExportFormat.ImageSvg))
            {
                if (image != null)
                    DrawImage(image, rect);
            }
        }

        private void WriteText(StiText text, RectangleF rect)
        {
            var value = StiExportHelper.GetText(text);
            if (string.IsNullOrEmpty(value) || text.Font == null) return;

            var margins = text.Margins;
            if (margins != null && !margins.IsEmpty)
            {
                var unit = text.Page != null ? text.Page.Unit : null;
                var left = (float)(unit?.ConvertToHInches(margins.Left) ?? margins.Left);
                var top = (float)(unit?.ConvertToHInches(margins.Top) ?? margins.Top);
                var right = (float)(unit?.ConvertToHInches(margins.Right) ?? margins.Right);
                var bottom = (float)(unit?.ConvertToHInches(margins.Bottom) ?? margins.Bottom);
                rect = new RectangleF(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
            }

            var angle = text.TextOptions?.Angle ?? 0;
            using (var sf = StiTextDrawing.GetStringFormat(text.TextOptions, text.HorAlignment, text.VertAlignment))
            {
                DrawString(value, text.Font, text.TextBrush, rect, sf, false, angle);
            }
        }

        private void WriteBorder(StiBorder border, RectangleF rect)
        {
            if (border == null) return;

            if (border is StiAdvancedBorder advanced)
            {
                WriteLine(rect.Left, rect.Top, rect.Right, rect.Top, advanced.TopSide.Color, advanced.TopSide.Size, advanced.TopSide.Style);
                WriteLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, advanced.BottomSide.Color, advanced.BottomSide.Size, advanced.BottomSide.Style);
                WriteLine(rect.Left, rect.Top, rect.Left, rect.Bottom, advanced.LeftSide.Color, advanced.LeftSide.Size, advanced.LeftSide.Style);
                WriteLine(rect.Right, rect.Top, rect.Right, rect.Bottom, advanced.RightSide.Color, advanced.RightSide.Size, advanced.RightSide.Style);
                return;
            }

            if ((border.Side & StiBorderSides.Top) > 0) WriteLine(rect.Left, rect.Top, rect.Right, rect.Top, border.Color, border.Size, border.Style);
            if ((border.Side & StiBorderSides.Bottom) > 0) WriteLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, border.Color, border.Size, border.Style);
            if ((border.Side & StiBorderSides.Left) > 0) WriteLine(rect.Left, rect.Top, rect.Left, rect.Bottom, border.Color, border.Size, border.Style);
            if ((border.Side & StiBorderSides.Right) > 0) WriteLine(rect.Right, rect.Top, rect.Right, rect.Bottom, border.Color, border.Size, border.Style);
        }

        private void WriteLine(float x1, float y1, float x2, float y2, Color color, double size, StiPenStyle style)
        {
            if (style == StiPenStyle.None || color.A == 0) return;

            sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" stroke-width=\"{5}\"{6}{7} />\n",
                F(x1), F(y1), F(x2), F(y2), StiHtmlExportService.FormatColor(Color.FromArgb(255, color)),
                F(style == StiPenStyle.Double ? size * 3 : size), Opacity("stroke-opacity", color), GetDashArray(style, size));
        }

        private static string GetDashArray(StiPenStyle style, double size)
        {
            switch (style)
            {
                case StiPenStyle.Dash: return $" stroke-dasharray=\"{F(size * 3)},{F(size)}\"";
                case StiPenStyle.Dot: return $" stroke-dasharray=\"{F(size)},{F(size)}\"";
                case StiPenStyle.DashDot: return $" stroke-dasharray=\"{F(size * 3)},{F(size)},{F(size)},{F(size)}\"";
                case StiPenStyle.DashDotDot: return $" stroke-dasharray=\"{F(size * 3)},{F(size)},{F(size)},{F(size)},{F(size)},{F(size)}\"";
                default: return string.Empty;
            }
        }

        private void FillRect(RectangleF rect, Color color)
        {
            FillRect(rect.X, rect.Y, rect.Width, rect.Height, color);
        }

        private void FillRect(double x, double y, double width, double height, Color color)
        {
            if (color.A == 0) return;
            sb.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"{4}\"{5} />\n",
                F(x), F(y), F(width), F(height), StiHtmlExportService.FormatColor(Color.FromArgb(255, color)), Opacity("fill-opacity", color));
        }

        private static string Opacity(string name, Color color)
        {
            return color.A == 255 ? string.Empty : $" {name}=\"{F(color.A / 255d)}\"";
        }

        /// <summary>
        /// Returns the text broken into the lines that the width holds (at word boundaries with word
        /// wrap), measured in hundredths of an inch.
        /// </summary>
        private List<string> GetLines(string text, Font font, float width, bool wordWrap)
        {
            var lines = new List<string>();
            foreach (var paragraph in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (!wordWrap || Measure(paragraph, font) <= width)
                {
                    lines.Add(paragraph);
                    continue;
                }

                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && Measure(candidate, font) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        private float Measure(string text, Font font)
        {
            return measure.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        private static string F(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }

        private static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
        #endregion

        #region IStiExportGeomWriter
        public void FillRectangle(RectangleF rect, Color color, object tag)
        {
            FillRect(rect, color);
        }

        public void DrawRectangle(RectangleF rect, Pen pen, object tag)
        {
            sb.AppendFormat("<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"none\" stroke=\"{4}\" stroke-width=\"{5}\" />\n",
                F(rect.X), F(rect.Y), F(rect.Width), F(rect.Height), StiHtmlExportService.FormatColor(pen.Color), F(pen.Width));
        }

        public void DrawLine(PointF pt1, PointF pt2, Pen pen)
        {
            sb.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\" stroke=\"{4}\" stroke-width=\"{5}\" />\n",
                F(pt1.X), F(pt1.Y), F(pt2.X), F(pt2.Y), StiHtmlExportService.FormatColor(pen.Color), F(pen.Width));
        }

        public void DrawString(string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, bool allowHtmlTags)
        {
            DrawString(allowHtmlTags ? StiTextRenderer.GetPlainTextFromHtmlTags(text) : text, font, brush, rect, sf, true, 0);
        }

        private void DrawString(string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, bool clipLines, float angle)
        {
            if (string.IsNullOrEmpty(text)) return;

            var wordWrap = (sf.FormatFlags & StringFormatFlags.NoWrap) == 0;
            var lines = GetLines(text, font, rect.Width, wordWrap);
            var lineHeight = font.GetHeight(100f);
            var ascent = lineHeight * font.FontFamily.GetCellAscent(font.Style) / font.FontFamily.GetLineSpacing(font.Style);

            var textHeight = lines.Count * lineHeight;
            var y = rect.Top;
            if (sf.LineAlignment == StringAlignment.Center) y += (rect.Height - textHeight) / 2;
            else if (sf.LineAlignment == StringAlignment.Far) y += rect.Height - textHeight;

            string anchor;
            float x;
            switch (sf.Alignment)
            {
                case StringAlignment.Center: anchor = "middle"; x = rect.Left + rect.Width / 2; break;
                case StringAlignment.Far: anchor = "end"; x = rect.Right; break;
                default: anchor = "start"; x = rect.Left; break;
            }

            var color = StiBrush.ToColor(brush);
            var decoration = (font.Underline ? " underline" : "") + (font.Strikeout ? " line-through" : "");
            sb.AppendFormat("<text font-family=\"{0}\" font-size=\"{1}\"{2}{3}{4} fill=\"{5}\"{6} text-anchor=\"{7}\"{8} xml:space=\"preserve\">",
                Escape(font.OriginalFontName ?? font.FontFamily.Name), F(font.SizeInPoints * 100 / 72),
                font.Bold ? " font-weight=\"bold\"" : "", font.Italic ? " font-style=\"italic\"" : "",
                decoration.Length > 0 ? $" text-decoration=\"{decoration.Trim()}\"" : "",
                StiHtmlExportService.FormatColor(Color.FromArgb(255, color)), Opacity("fill-opacity", color), anchor,
                angle != 0 ? $" transform=\"rotate({F(-angle)},{F(rect.Left + rect.Width / 2)},{F(rect.Top + rect.Height / 2)})\"" : "");

            for (var index = 0; index < lines.Count; index++)
            {
                var baseline = y + index * lineHeight + ascent;
                if (clipLines && baseline > rect.Bottom + lineHeight) break;
                sb.AppendFormat("<tspan x=\"{0}\" y=\"{1}\">{2}</tspan>", F(x), F(baseline), Escape(lines[index]));
            }
            sb.Append("</text>\n");
        }

        public void DrawImage(Image image, RectangleF rect)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                sb.AppendFormat("<image x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" preserveAspectRatio=\"none\" xlink:href=\"data:image/png;base64,{4}\" />\n",
                    F(rect.X), F(rect.Y), F(rect.Width), F(rect.Height), Convert.ToBase64String(stream.ToArray()));
            }
        }
        #endregion

        public void Dispose()
        {
            measure.Dispose();
            measureBitmap.Dispose();
        }

        public StiSvgPageWriter(bool cutEdges)
        {
            this.cutEdges = cutEdges;
            this.measureBitmap = new Bitmap(1, 1);
            this.measureBitmap.SetResolution(100f, 100f);
            this.measure = Graphics.FromImage(measureBitmap);
            this.measure.PageUnit = GraphicsUnit.Pixel;
        }
    }
}
