#region Using directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to plain text: each page is laid out on a grid of characters (ten
    /// an inch) and lines (six an inch) times the zoom of the settings, the borders of the
    /// components are drawn with characters on lines and columns of their own between the texts.
    /// The dot-matrix printing and preview read the same text.
    /// </summary>
    public class StiTxtExportService : StiExportService
    {
        #region Consts
        /// <summary>
        /// The width of a character and the height of a line at zoom 1, in hundredths of an inch.
        /// </summary>
        private const double CharWidth = 10d;
        private const double LineHeight = 100d / 6;

        // The bits of the directions in which a line leaves a cell of the grid.
        private const int Up = 1;
        private const int Down = 2;
        private const int Left = 4;
        private const int Right = 8;
        #endregion

        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Text;

        public override string DefaultExtension => "txt";

        public override string GroupCategory => "Text";

        public override int Position => 30;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeTxtFile");

        public override string GetFilter()
        {
            return GetFileFilter("TxtFiles", "*.txt");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportTxt(report, stream, settings as StiTxtExportSettings ?? new StiTxtExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as text in the encoding of
        /// the settings.
        /// </summary>
        public void ExportTxt(StiReport report, Stream stream, StiTxtExportSettings settings)
        {
            var text = GetText(report, settings);

            var writer = new StreamWriter(stream, settings.Encoding ?? Encoding.UTF8, 1024, true);
            writer.Write(text);
            writer.Flush();
        }

        /// <summary>
        /// Returns the text of the pages of the range of the settings.
        /// </summary>
        public string GetText(StiReport report, StiTxtExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                var sb = new StringBuilder();
                for (var index = 0; index < pages.Count; index++)
                {
                    if (IsStopped) break;
                    InvokeExporting(index + 1, pages.Count, 1, 1);

                    foreach (var line in GetPageLines(pages[index], settings))
                        sb.Append(line).Append("\r\n");

                    if (settings.PutFeedPageCode)
                        sb.Append('\f');
                    else if (index < pages.Count - 1)
                        sb.Append("\r\n");
                }
                return sb.ToString();
            }
            finally
            {
                FinishExport(report);
            }
        }

        private List<string> GetPageLines(StiPage page, StiTxtExportSettings settings)
        {
            var charWidth = CharWidth / (settings.ZoomX > 0 ? settings.ZoomX : 1);
            var lineHeight = LineHeight / (settings.ZoomY > 0 ? settings.ZoomY : 1);

            // Each component takes the text columns c1..c2-1 and the text lines r1..r2-1 of the grid.
            var items = new List<TxtItem>();
            foreach (var comp in StiExportHelper.GetComponents(page))
            {
                var text = StiExportHelper.GetText(comp);
                var border = settings.DrawBorder ? StiExportHelper.GetBorder(comp) : null;
                var sides = border != null && border.Style != StiPenStyle.None ? border.Side : StiBorderSides.None;
                if (text == null && sides == StiBorderSides.None) continue;

                var rect = StiExportHelper.GetRect(comp);
                var item = new TxtItem
                {
                    Component = comp,
                    Text = text,
                    Sides = sides,
                    C1 = (int)Math.Round(rect.Left / charWidth),
                    C2 = (int)Math.Round(rect.Right / charWidth),
                    R1 = (int)Math.Round(rect.Top / lineHeight),
                    R2 = (int)Math.Round(rect.Bottom / lineHeight)
                };
                if (item.C2 <= item.C1) item.C2 = item.C1 + 1;
                if (item.R2 <= item.R1) item.R2 = item.R1 + 1;
                if (item.C1 < 0 || item.R1 < 0) continue;
                items.Add(item);
            }

            // A border stands on a line (column) of its own, put in before the text line (column)
            // that it precedes; the borders of neighbours share it.
            var lineBorders = new SortedSet<int>();
            var columnBorders = new SortedSet<int>();
            foreach (var item in items)
            {
                if ((item.Sides & StiBorderSides.Top) > 0) lineBorders.Add(item.R1);
                if ((item.Sides & StiBorderSides.Bottom) > 0) lineBorders.Add(item.R2);
                if ((item.Sides & StiBorderSides.Left) > 0) columnBorders.Add(item.C1);
                if ((item.Sides & StiBorderSides.Right) > 0) columnBorders.Add(item.C2);
            }
            var lineIndexes = lineBorders.ToList();
            var columnIndexes = columnBorders.ToList();

            var size = StiExportHelper.GetContentSize(page);
            var pageColumns = (int)Math.Round(size.Width / charWidth);
            var pageLines = (int)Math.Round(size.Height / lineHeight);

            var width = Math.Max(ToGrid(pageColumns, columnIndexes, true), items.Count == 0 ? 0 : items.Max(i => ToGrid(i.C2, columnIndexes, true) + 1));
            var height = Math.Max(ToGrid(pageLines, lineIndexes, true), items.Count == 0 ? 0 : items.Max(i => ToGrid(i.R2, lineIndexes, true) + 1));

            var chars = new char[height, width];
            var links = new int[height, width];
            for (var y = 0; y < height; y++)
                for (var x = 0; x < width; x++)
                    chars[y, x] = ' ';

            foreach (var item in items)
            {
                // The text area, and the lines and columns of the borders around it.
                var textLeft = ToGrid(item.C1, columnIndexes, false);
                var textRight = ToGrid(item.C2 - 1, columnIndexes, false);
                var textTop = ToGrid(item.R1, lineIndexes, false);
                var textBottom = ToGrid(item.R2 - 1, lineIndexes, false);

                var left = (item.Sides & StiBorderSides.Left) > 0 ? ToGrid(item.C1, columnIndexes, true) : textLeft;
                var right = (item.Sides & StiBorderSides.Right) > 0 ? ToGrid(item.C2, columnIndexes, true) : textRight;
                var top = (item.Sides & StiBorderSides.Top) > 0 ? ToGrid(item.R1, lineIndexes, true) : textTop;
                var bottom = (item.Sides & StiBorderSides.Bottom) > 0 ? ToGrid(item.R2, lineIndexes, true) : textBottom;

                if ((item.Sides & StiBorderSides.Top) > 0) DrawHorLine(links, top, left, right);
                if ((item.Sides & StiBorderSides.Bottom) > 0) DrawHorLine(links, bottom, left, right);
                if ((item.Sides & StiBorderSides.Left) > 0) DrawVertLine(links, left, top, bottom);
                if ((item.Sides & StiBorderSides.Right) > 0) DrawVertLine(links, right, top, bottom);

                if (!string.IsNullOrEmpty(item.Text))
                    DrawText(chars, item, textLeft, textTop, textRight - textLeft + 1, textBottom - textTop + 1);
            }

            var lines = new List<string>();
            var graph = GetBorderChars(settings.BorderType);
            for (var y = 0; y < height; y++)
            {
                var sb = new StringBuilder(width);
                var hasText = false;
                var hasHorLine = false;
                for (var x = 0; x < width; x++)
                {
                    if (links[y, x] != 0 && chars[y, x] == ' ')
                    {
                        sb.Append(graph[links[y, x]]);
                        if ((links[y, x] & (Left | Right)) > 0) hasHorLine = true;
                    }
                    else
                    {
                        sb.Append(chars[y, x]);
                        if (chars[y, x] != ' ') hasText = true;
                    }
                }

                var line = sb.ToString();
                if (settings.CutLongLines && line.Length > pageColumns + columnIndexes.Count)
                    line = line.Substring(0, pageColumns + columnIndexes.Count);
                line = line.TrimEnd();

                if (settings.KillSpaceLines && line.Length == 0) continue;
                if (settings.KillSpaceGraphLines && line.Length > 0 && !hasText && !hasHorLine) continue;

                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Returns the place on the output grid of the text line (column) index, or of the border
        /// put in before it.
        /// </summary>
        private static int ToGrid(int index, List<int> borders, bool border)
        {
            var count = 0;
            foreach (var b in borders)
            {
                if (b < index || (b == index && !border)) count++;
                else break;
            }
            return index + count;
        }

        private static void DrawHorLine(int[,] links, int y, int x1, int x2)
        {
            if (y < 0 || y >= links.GetLength(0)) return;
            for (var x = x1; x <= x2 && x < links.GetLength(1); x++)
            {
                if (x > x1) links[y, x] |= Left;
                if (x < x2) links[y, x] |= Right;
                if (x1 == x2) links[y, x] |= Left | Right;
            }
        }

        private static void DrawVertLine(int[,] links, int x, int y1, int y2)
        {
            if (x < 0 || x >= links.GetLength(1)) return;
            for (var y = y1; y <= y2 && y < links.GetLength(0); y++)
            {
                if (y > y1) links[y, x] |= Up;
                if (y < y2) links[y, x] |= Down;
                if (y1 == y2) links[y, x] |= Up | Down;
            }
        }

        private static void DrawText(char[,] chars, TxtItem item, int left, int top, int width, int height)
        {
            if (width <= 0 || height <= 0) return;

            List<string> lines;
            if (item.Component is StiMarkdown markdown)
                lines = SplitLines(StiMarkdownTextRenderer.Render(markdown, width), width, false);
            else
                lines = SplitLines(item.Text, width, item.Component is IStiWordWrap wrap && wrap.WordWrap);

            var vertAlignment = item.Component is IStiVertAlignment vert ? vert.VertAlignment : StiVertAlignment.Top;
            var horAlignment = item.Component is IStiTextHorAlignment hor ? hor.HorAlignment : StiTextHorAlignment.Left;

            var first = 0;
            if (lines.Count < height)
            {
                if (vertAlignment == StiVertAlignment.Center) first = (height - lines.Count) / 2;
                else if (vertAlignment == StiVertAlignment.Bottom) first = height - lines.Count;
            }

            for (var index = 0; index < lines.Count && first + index < height; index++)
            {
                var line = lines[index];
                if (line.Length > width) line = line.Substring(0, width);

                var x = left;
                if (horAlignment == StiTextHorAlignment.Center) x += (width - line.Length) / 2;
                else if (horAlignment == StiTextHorAlignment.Right) x += width - line.Length;

                var y = top + first + index;
                if (y >= chars.GetLength(0)) break;
                for (var pos = 0; pos < line.Length && x + pos < chars.GetLength(1); pos++)
                    chars[y, x + pos] = char.IsControl(line[pos]) ? ' ' : line[pos];
            }
        }

        /// <summary>
        /// Splits the text into its lines; with word wrap the lines longer than the width are
        /// broken between words (inside a word longer than the width).
        /// </summary>
        private static List<string> SplitLines(string text, int width, bool wordWrap)
        {
            var lines = new List<string>();
            foreach (var paragraph in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (!wordWrap || paragraph.Length <= width)
                {
                    lines.Add(paragraph);
                    continue;
                }

                var line = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    var rest = word;
                    if (line.Length > 0 && line.Length + 1 + rest.Length > width)
                    {
                        lines.Add(line.ToString());
                        line.Length = 0;
                    }
                    while (rest.Length > width)
                    {
                        if (line.Length > 0)
                        {
                            lines.Add(line.ToString());
                            line.Length = 0;
                        }
                        lines.Add(rest.Substring(0, width));
                        rest = rest.Substring(width);
                    }
                    if (line.Length > 0) line.Append(' ');
                    line.Append(rest);
                }
                lines.Add(line.ToString());
            }
            return lines;
        }

        /// <summary>
        /// Returns the character for each combination of the directions (Up, Down, Left, Right) in
        /// which lines leave a cell.
        /// </summary>
        private static char[] GetBorderChars(StiTxtBorderType borderType)
        {
            switch (borderType)
            {
                case StiTxtBorderType.UnicodeSingle:
                    //                 0    U    D    UD   L    UL   DL   UDL  R    UR   DR   UDR  LR   ULR  DLR  UDLR
                    return new[] { ' ', '│', '│', '│', '─', '┘', '┐', '┤', '─', '└', '┌', '├', '─', '┴', '┬', '┼' };

                case StiTxtBorderType.UnicodeDouble:
                    return new[] { ' ', '║', '║', '║', '═', '╝', '╗', '╣', '═', '╚', '╔', '╠', '═', '╩', '╦', '╬' };

                default:
                    return new[] { ' ', '|', '|', '|', '-', '+', '+', '+', '-', '+', '+', '+', '-', '+', '+', '+' };
            }
        }
        #endregion

        #region class TxtItem
        private sealed class TxtItem
        {
            public StiComponent Component;
            public string Text;
            public StiBorderSides Sides;
            public int C1, C2, R1, R2;
        }
        #endregion
    }
}
