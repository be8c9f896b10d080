#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// What the exports read from the rendered pages: the components in the order they are painted,
    /// their places in hundredths of an inch and the texts they show.
    /// </summary>
    internal static class StiExportHelper
    {
        #region Methods
        /// <summary>
        /// Returns the components of the container and of its containers, each container before
        /// the components it holds (the order of painting).
        /// </summary>
        public static List<StiComponent> GetComponents(StiContainer container)
        {
            var list = new List<StiComponent>();
            AddComponents(container, list);
            return list;
        }

        private static void AddComponents(StiContainer container, List<StiComponent> list)
        {
            foreach (StiComponent comp in container.Components)
            {
                if (!comp.Enabled) continue;

                list.Add(comp);
                if (comp is StiContainer cont)
                    AddComponents(cont, list);
            }
        }

        /// <summary>
        /// Returns the rectangle of the component relative to the area inside the margins of its
        /// page, in hundredths of an inch.
        /// </summary>
        public static RectangleD GetRect(StiComponent comp)
        {
            return comp.GetPaintRectangle(true, false);
        }

        /// <summary>
        /// Returns the margins of the page in hundredths of an inch.
        /// </summary>
        public static StiMargins GetMargins(StiPage page)
        {
            var unit = page.Unit;
            return new StiMargins(unit.ConvertToHInches(page.Margins.Left), unit.ConvertToHInches(page.Margins.Right),
                unit.ConvertToHInches(page.Margins.Top), unit.ConvertToHInches(page.Margins.Bottom));
        }

        /// <summary>
        /// Returns the size of the area inside the margins of the page in hundredths of an inch.
        /// </summary>
        public static SizeD GetContentSize(StiPage page)
        {
            var unit = page.Unit;
            return new SizeD(unit.ConvertToHInches(page.Width), unit.ConvertToHInches(page.Height));
        }

        /// <summary>
        /// Returns the text that the component shows as plain text: the value of a text without its
        /// HTML tags, the text of a rich text without its RTF, the mark of a check box; null for a
        /// component that shows no text.
        /// </summary>
        public static string GetText(StiComponent comp)
        {
            switch (comp)
            {
                case StiRichText richText:
                    var rtf = richText.GetTextValue();
                    if (string.IsNullOrEmpty(rtf)) return string.Empty;
                    if (!rtf.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal)) return rtf;
                    return StiTextRenderer.GetPlainTextFromHtmlTags(RtfPipe.Rtf.ToHtml(rtf)).Trim('\r', '\n');

                case StiText text:
                    var value = text.GetTextValue() ?? string.Empty;
                    return text.AllowHtmlTags ? StiTextRenderer.GetPlainTextFromHtmlTags(value) : value;

                case StiSimpleText simpleText:
                    return simpleText.GetTextValue() ?? string.Empty;

                case StiMarkdown markdown:
                    return markdown.GetMarkdownText();

                case StiCheckBox checkBox:
                    if (checkBox.IsChecked()) return StiOptions.Export.Text.CheckBoxTextForTrue;
                    if (checkBox.IsUnchecked()) return StiOptions.Export.Text.CheckBoxTextForFalse;
                    return string.Empty;
            }
            return null;
        }

        /// <summary>
        /// Returns the image that the Gdi painter of the component draws at the resolution (dots
        /// an inch); with the mode NoMoreThan at most the resolution of the image that the
        /// component shows, with Auto at that resolution. Null when the painter draws nothing.
        /// </summary>
        public static Bitmap GetImage(StiComponent comp, float resolution, StiImageResolutionMode mode = StiImageResolutionMode.Exactly)
        {
            if (mode != StiImageResolutionMode.Exactly && comp is StiView view && view.TakeGdiImageToDraw() is Image source)
            {
                var width = GetRect(comp).Width;
                var own = width > 0 ? (float)(source.Width * 100 / width) : resolution;
                resolution = mode == StiImageResolutionMode.Auto ? own : Math.Min(resolution, own);
            }

            var zoom = Math.Max(0.1f, resolution / 100f);
            var painter = Painters.StiPainter.GetPainter(comp.GetType(), Base.StiGuiMode.Gdi);
            return painter?.GetImage(comp, ref zoom, StiExportFormat.Excel2007) as Bitmap;
        }

        /// <summary>
        /// Returns the text broken into the lines that the width holds (as the measure gives the
        /// widths): at the line breaks of the text, and with word wrap at the spaces (a word wider
        /// than the line at its characters).
        /// </summary>
        public static List<string> GetLines(string text, Func<string, float> measure, float width, bool wordWrap)
        {
            var lines = new List<string>();
            foreach (var paragraph in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (!wordWrap || measure(paragraph) <= width)
                {
                    lines.Add(paragraph);
                    continue;
                }

                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (measure(candidate) <= width)
                    {
                        line = candidate;
                        continue;
                    }

                    if (line.Length > 0) lines.Add(line);
                    line = word;
                    while (line.Length > 1 && measure(line) > width)
                    {
                        var count = line.Length - 1;
                        while (count > 1 && measure(line.Substring(0, count)) > width) count--;
                        lines.Add(line.Substring(0, count));
                        line = line.Substring(count);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Draws the component on the page of a vector export: lines and rectangles of the
        /// primitives, backgrounds, borders and texts, markdown through its vector renderer, rich
        /// texts as their text (as images with rtfAsImage) and the other components as the images
        /// that their Gdi painters draw at the resolution.
        /// </summary>
        public static void DrawComponent(IStiExportPageWriter writer, StiComponent comp, RectangleF rect, StiExportFormat format, float resolution, bool rtfAsImage)
        {
            switch (comp)
            {
                case StiHorizontalLinePrimitive line:
                    writer.StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, line.Color, line.Size, line.Style);
                    return;

                case StiVerticalLinePrimitive line:
                    writer.StrokeLine(rect.Left, rect.Top, rect.Left, rect.Bottom, line.Color, line.Size, line.Style);
                    return;
            }

            if (rect.Width <= 0 || rect.Height <= 0) return;

            if (comp.GetType() == typeof(StiRectanglePrimitive))
            {
                var primitive = (StiRectanglePrimitive)comp;
                if (primitive.TopSide) writer.StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.BottomSide) writer.StrokeLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.LeftSide) writer.StrokeLine(rect.Left, rect.Top, rect.Left, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
                if (primitive.RightSide) writer.StrokeLine(rect.Right, rect.Top, rect.Right, rect.Bottom, primitive.Color, primitive.Size, primitive.Style);
            }
            else if (comp is StiMarkdown markdown && !markdown.IsExportAsImage(format))
            {
                writer.FillRect(rect, GetBackColor(comp));
                StiMarkdownExportRender.Render(markdown, writer, rect);
                writer.DrawBorder(GetBorder(comp), rect);
            }
            else if (comp is StiText text && !text.IsExportAsImage(format))
            {
                writer.FillRect(rect, GetBackColor(comp));
                DrawText(writer, text, rect);
                writer.DrawBorder(GetBorder(comp), rect);
            }
            else if (comp is StiRichText richText && !rtfAsImage && !richText.IsExportAsImage(format))
            {
                writer.FillRect(rect, GetBackColor(comp));
                using (var font = new Font("Arial", 10))
                    writer.DrawText(GetText(richText), font, Color.Black, rect, StringAlignment.Near, StringAlignment.Near, true, 0);
                writer.DrawBorder(GetBorder(comp), rect);
            }
            else if (comp is StiContainer)
            {
                writer.FillRect(rect, GetBackColor(comp));
                writer.DrawBorder(GetBorder(comp), rect);
            }
            else
            {
                using (var image = GetImage(comp, resolution))
                    writer.DrawImage(image, rect);
            }
        }

        /// <summary>
        /// Draws the text of the component inside its margins, aligned and turned as it says.
        /// </summary>
        private static void DrawText(IStiExportPageWriter writer, StiText text, RectangleF rect)
        {
            var value = GetText(text);
            if (string.IsNullOrEmpty(value)) return;

            var margins = text.Margins;
            if (margins != null && !margins.IsEmpty)
            {
                var unit = text.Page?.Unit;
                var left = (float)(unit?.ConvertToHInches(margins.Left) ?? margins.Left);
                var top = (float)(unit?.ConvertToHInches(margins.Top) ?? margins.Top);
                var right = (float)(unit?.ConvertToHInches(margins.Right) ?? margins.Right);
                var bottom = (float)(unit?.ConvertToHInches(margins.Bottom) ?? margins.Bottom);
                rect = new RectangleF(rect.X + left, rect.Y + top, rect.Width - left - right, rect.Height - top - bottom);
            }

            var horAlignment = text.HorAlignment == StiTextHorAlignment.Center ? StringAlignment.Center
                : text.HorAlignment == StiTextHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
            var vertAlignment = text.VertAlignment == StiVertAlignment.Center ? StringAlignment.Center
                : text.VertAlignment == StiVertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
            writer.DrawText(value, text.Font, StiBrush.ToColor(text.TextBrush), rect, horAlignment, vertAlignment, text.WordWrap, text.Angle);
        }

        /// <summary>
        /// Returns the border of the component, null when it has none.
        /// </summary>
        public static StiBorder GetBorder(StiComponent comp)
        {
            return comp is IStiBorder border ? border.Border : null;
        }

        /// <summary>
        /// Returns the color that the brush of the component fills with; transparent when it has no
        /// brush.
        /// </summary>
        public static Color GetBackColor(StiComponent comp)
        {
            if (comp is IStiBrush brush && brush.Brush != null)
                return StiBrush.ToColor(brush.Brush);

            if (comp is IStiBackColor backColor)
                return backColor.BackColor;

            return Color.Transparent;
        }
        #endregion
    }
}
