#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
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
    /// Exports the rendered pages to the Rich Text Format: each page a table of the rows and
    /// columns of the edges of its components (StiExportSheet), or each component in a frame at
    /// its place; texts with their fonts and colors, borders and backgrounds of the cells, markdown
    /// as paragraphs, the other components as pictures (PNG or JPEG); page breaks between the
    /// pages and the page header and footer bands as the header and footer of the document.
    /// </summary>
    public class StiRtfExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Rtf;

        public override string DefaultExtension => "rtf";

        public override string GroupCategory => "Word";

        public override int Position => 31;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeRtfFile");

        public override string GetFilter()
        {
            return GetFileFilter("RtfFiles", "*.rtf");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportRtf(report, stream, settings as StiRtfExportSettings ?? new StiRtfExportSettings());
        }
        #endregion

        #region Fields
        private StiRtfExportSettings settings;
        private List<string> fonts;
        private List<Color> colors;
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as RTF.
        /// </summary>
        public void ExportRtf(StiReport report, Stream stream, StiRtfExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                this.settings = settings;
                fonts = new List<string> { "Arial" };
                colors = new List<Color> { System.Drawing.Color.Black };

                bool InBand<T>(StiComponent comp) => StiExportDataTable.GetBand(comp) is T || comp is T;
                Func<StiComponent, bool> body = null;
                if (settings.UsePageHeadersAndFooters)
                    body = comp => !InBand<StiPageHeaderBand>(comp) && !InBand<StiPageFooterBand>(comp);

                var content = new StringBuilder();
                var page = pages.FirstOrDefault();
                if (page != null)
                {
                    var unit = page.Unit;
                    var margins = StiExportHelper.GetMargins(page);
                    var width = unit.ConvertToHInches(page.PageWidth);
                    var height = unit.ConvertToHInches(page.PageHeight);
                    content.Append($"\\paperw{Twips(width)}\\paperh{Twips(height)}\\margl{Twips(margins.Left)}\\margr{Twips(margins.Right)}");
                    content.Append($"\\margt{Twips(margins.Top)}\\margb{Twips(margins.Bottom)}{(width > height ? "\\landscape" : string.Empty)}\n");
                    content.Append($"\\sectd\\headery{Twips(margins.Top / 2)}\\footery{Twips(margins.Bottom / 2)}\n");

                    if (settings.UsePageHeadersAndFooters)
                    {
                        var header = WriteSheet(GetSheet(page, c => InBand<StiPageHeaderBand>(c)), true);
                        if (header.Length > 0) content.Append("{\\header ").Append(header).Append("\\pard\\par}\n");
                        var footer = WriteSheet(GetSheet(page, c => InBand<StiPageFooterBand>(c)), true);
                        if (footer.Length > 0) content.Append("{\\footer ").Append(footer).Append("\\pard\\par}\n");
                    }
                }

                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    if (settings.ExportMode == StiRtfExportMode.Frame)
                    {
                        content.Append(WriteFrames(pages[index], body));
                    }
                    else
                    {
                        var sheet = GetSheet(pages[index], body);
                        if (!settings.RemoveEmptySpaceAtBottom)
                        {
                            var rest = StiExportHelper.GetContentSize(pages[index]).Height - sheet.Rows.Sum();
                            if (rest > 1) sheet.Rows.Add(rest);
                        }
                        content.Append(WriteSheet(sheet, false));
                    }
                    content.Append(index + 1 < pages.Count ? "\\pard\\plain\\fs2\\page\n" : "\\pard\\plain\\fs2\\par\n");
                }

                var rtf = new StringBuilder();
                var codePage = settings.CodePage > 0 ? settings.CodePage : 1252;
                rtf.Append($"{{\\rtf1\\ansi\\ansicpg{codePage}\\deff0\\uc1\n{{\\fonttbl");
                for (var index = 0; index < fonts.Count; index++)
                    rtf.Append($"{{\\f{index}\\fnil\\fcharset0 {Escape(fonts[index], codePage)};}}");
                rtf.Append("}\n{\\colortbl;");
                foreach (var color in colors)
                    rtf.Append($"\\red{color.R}\\green{color.G}\\blue{color.B};");
                rtf.Append("}\n");
                var title = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
                rtf.Append($"{{\\info{{\\title {Escape(title, codePage)}}}{{\\author {Escape(report.ReportAuthor, codePage)}}}}}\n");
                rtf.Append(content);
                rtf.Append("}");

                var bytes = Encoding.ASCII.GetBytes(rtf.ToString());
                stream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                FinishExport(report);
            }
        }

        private StiExportSheet GetSheet(StiPage page, Func<StiComponent, bool> include)
        {
            return StiExportSheet.Create(new List<StiPage> { page }, StiDataExportMode.AllBands, true, false, settings.ImageResolution, i => null, include)[0];
        }

        /// <summary>
        /// Returns the rows of the table of the sheet; for a header or footer from the first row
        /// that holds anything.
        /// </summary>
        private string WriteSheet(StiExportSheet sheet, bool fromFirstUsedRow)
        {
            if (sheet.Columns.Count == 0 || sheet.Rows.Count == 0) return string.Empty;
            if (fromFirstUsedRow && sheet.Cells.Count == 0 && sheet.Pictures.Count == 0) return string.Empty;

            var starts = new List<object>();
            starts.AddRange(sheet.Cells);
            starts.AddRange(sheet.Pictures);
            var map = new object[sheet.Rows.Count, sheet.Columns.Count];
            foreach (var item in starts)
            {
                Span(item, out var row, out var column, out var rowSpan, out var columnSpan);
                for (var y = row; y <= row + rowSpan && y < sheet.Rows.Count; y++)
                    for (var x = column; x <= column + columnSpan && x < sheet.Columns.Count; x++)
                        map[y, x] = item;
            }

            var firstRow = fromFirstUsedRow ? starts.Select(i => { Span(i, out var r, out _, out _, out _); return r; }).Min() : 0;
            var edges = new List<double> { 0 };
            foreach (var width in sheet.Columns) edges.Add(edges.Last() + width);

            var sb = new StringBuilder();
            for (var y = firstRow; y < sheet.Rows.Count; y++)
            {
                var definition = new StringBuilder($"\\trowd\\trgaph0\\trleft0\\trrh-{Math.Max(1, Twips(sheet.Rows[y]))}");
                var cells = new StringBuilder();
                for (var x = 0; x < sheet.Columns.Count;)
                {
                    var item = map[y, x];
                    if (item == null)
                    {
                        var next = x;
                        while (next < sheet.Columns.Count && map[y, next] == null) next++;
                        definition.Append($"\\cellx{Twips(edges[next])}");
                        cells.Append("\\pard\\intbl\\plain\\fs2\\cell\n");
                        x = next;
                        continue;
                    }

                    Span(item, out var row, out var column, out var rowSpan, out var columnSpan);
                    var last = Math.Min(sheet.Columns.Count - 1, column + columnSpan);
                    if (rowSpan > 0) definition.Append(y == row || y == firstRow ? "\\clvmgf" : "\\clvmrg");
                    var cell = item as StiExportSheet.Cell;
                    if (cell != null) definition.Append(GetCellDefinition(cell));
                    definition.Append($"\\cellx{Twips(edges[last + 1])}");

                    if (y == row || y == firstRow)
                    {
                        var width = edges[last + 1] - edges[x];
                        var height = sheet.Rows.Skip(row).Take(rowSpan + 1).Sum();
                        cells.Append(cell != null ? GetCellText(cell, true) : $"\\pard\\intbl\\plain {GetPicture(((StiExportSheet.Picture)item).Image, width, height)}");
                    }
                    else
                    {
                        cells.Append("\\pard\\intbl\\plain\\fs2");
                    }
                    cells.Append("\\cell\n");
                    x = last + 1;
                }
                sb.Append(definition).Append('\n').Append(cells).Append("\\row\n");
            }

            foreach (var picture in sheet.Pictures) picture.Image.Dispose();
            return sb.ToString();
        }

        /// <summary>
        /// Returns the components of the page, each in a frame at its place.
        /// </summary>
        private string WriteFrames(StiPage page, Func<StiComponent, bool> include)
        {
            var sb = new StringBuilder();
            var margins = StiExportHelper.GetMargins(page);
            foreach (var comp in StiExportHelper.GetComponents(page))
            {
                if (include != null && !include(comp)) continue;

                var rect = StiExportHelper.GetRect(comp);
                if (rect.Width <= 0 || rect.Height <= 0) continue;

                var frame = $"\\pard\\plain\\pvpg\\phpg\\posx{Twips(margins.Left + rect.Left)}\\posy{Twips(margins.Top + rect.Top)}\\absw{Twips(rect.Width)}\\absh-{Twips(rect.Height)}";
                var text = comp is StiContainer ? null : StiExportHelper.GetText(comp);
                var back = StiExportHelper.GetBackColor(comp);
                var border = StiExportHelper.GetBorder(comp);
                var decoration = (back.A > 0 ? $"\\cbpat{Color(back)}" : string.Empty) + GetFrameBorder(border);

                if (comp is StiContainer)
                {
                    if (decoration.Length > 0) sb.Append(frame).Append(decoration).Append("\\fs2\\par\n");
                }
                else if (text != null)
                {
                    var cell = new StiExportSheet.Cell { Component = comp, Text = text, Sides = StiBorderSides.All };
                    sb.Append(frame).Append(decoration).Append(GetCellText(cell, false).Replace("\\pard\\plain", string.Empty)).Append("\\par\n");
                }
                else
                {
                    using (var image = StiExportHelper.GetImage(comp, settings.ImageResolution))
                    {
                        if (image != null)
                            sb.Append(frame).Append(' ').Append(GetPicture(image, rect.Width, rect.Height)).Append("\\par\n");
                    }
                }
            }
            return sb.ToString();
        }

        private string GetFrameBorder(StiBorder border)
        {
            if (border == null) return string.Empty;
            var sb = new StringBuilder();
            foreach (var side in new[] { StiBorderSides.Top, StiBorderSides.Left, StiBorderSides.Bottom, StiBorderSides.Right })
            {
                var sideBorder = StiWordExportService.GetSide(border, side);
                if (sideBorder == null || sideBorder.Style == StiPenStyle.None) continue;
                sb.Append($"\\brdr{side.ToString().Substring(0, 1).ToLowerInvariant()}{GetLine(sideBorder)}");
            }
            return sb.ToString();
        }

        private string GetCellDefinition(StiExportSheet.Cell cell)
        {
            var sb = new StringBuilder();
            sb.Append(cell.VertAlignment == StiVertAlignment.Center ? "\\clvertalc" : cell.VertAlignment == StiVertAlignment.Bottom ? "\\clvertalb" : "\\clvertalt");

            var border = cell.Border;
            if (border != null)
            {
                foreach (var side in new[] { StiBorderSides.Top, StiBorderSides.Left, StiBorderSides.Bottom, StiBorderSides.Right })
                {
                    var sideBorder = StiWordExportService.GetSide(border, side);
                    if ((cell.Sides & side) == 0 || sideBorder == null || sideBorder.Style == StiPenStyle.None) continue;
                    sb.Append($"\\clbrdr{side.ToString().Substring(0, 1).ToLowerInvariant()}{GetLine(sideBorder)}");
                }
            }

            var back = cell.BackColor;
            if (back.A > 0) sb.Append($"\\clcbpat{Color(back)}");
            return sb.ToString();
        }

        private string GetLine(StiBorderSide side)
        {
            string line;
            switch (side.Style)
            {
                case StiPenStyle.Dash: line = "\\brdrdash"; break;
                case StiPenStyle.Dot: line = "\\brdrdot"; break;
                case StiPenStyle.DashDot: line = "\\brdrdashd"; break;
                case StiPenStyle.DashDotDot: line = "\\brdrdashdd"; break;
                case StiPenStyle.Double: line = "\\brdrdb"; break;
                default: line = "\\brdrs"; break;
            }
            return $"{line}\\brdrw{Math.Max(1, (int)Math.Round(side.Size * 14.4))}\\brdrcf{Color(side.Color)}";
        }

        /// <summary>
        /// Returns the paragraphs of the text of the cell (in a table cell or in a frame).
        /// </summary>
        private string GetCellText(StiExportSheet.Cell cell, bool inTable)
        {
            var intbl = inTable ? "\\intbl" : string.Empty;
            if (cell.Component is StiMarkdown markdown && !markdown.IsExportAsImage(StiExportFormat.Rtf))
                return "\\pard" + intbl + StiMarkdownRtfRenderer.Render(markdown, Font, Color, (image, width, height) => GetPictureTwips(image, width, height), inTable);

            var codePage = settings.CodePage > 0 ? settings.CodePage : 1252;
            var alignment = cell.HorAlignment == StiTextHorAlignment.Center ? "\\qc" : cell.HorAlignment == StiTextHorAlignment.Right ? "\\qr" : cell.HorAlignment == StiTextHorAlignment.Width ? "\\qj" : "\\ql";
            var sb = new StringBuilder($"\\pard{intbl}\\plain{alignment}");

            var font = cell.Font;
            sb.Append("{");
            if (font != null)
            {
                sb.Append($"\\f{Font(font.OriginalFontName ?? font.Name)}\\fs{(int)Math.Round(font.SizeInPoints * 2)}");
                if (font.Bold) sb.Append("\\b");
                if (font.Italic) sb.Append("\\i");
                if (font.Underline) sb.Append("\\ul");
                if (font.Strikeout) sb.Append("\\strike");
            }
            sb.Append($"\\cf{Color(cell.TextColor)} ");

            var bookmark = cell.Component.BookmarkValue?.ToString();
            if (!string.IsNullOrEmpty(bookmark))
            {
                var name = Escape(new string(bookmark.Select(ch => char.IsLetterOrDigit(ch) ? ch : '_').ToArray()), codePage);
                sb.Append($"{{\\*\\bkmkstart {name}}}{{\\*\\bkmkend {name}}}");
            }

            var text = Escape(cell.Text ?? string.Empty, codePage).Replace("\r\n", "\n").Replace("\n", inTable ? "\\par\\pard\\intbl " : "\\line ");
            var link = cell.Hyperlink?.Trim();
            if (!string.IsNullOrEmpty(link))
            {
                var target = link.StartsWith("#", StringComparison.Ordinal) ? $"\\\\l \"{Escape(link.Substring(1), codePage)}\"" : $"\"{Escape(link, codePage)}\"";
                text = $"{{\\field{{\\*\\fldinst{{HYPERLINK {target}}}}}{{\\fldrslt{{{text}}}}}}}";
            }
            sb.Append(text).Append("}");
            return sb.ToString();
        }

        private string GetPicture(Image image, double width, double height)
        {
            return GetPictureTwips(image, Twips(width), Twips(height));
        }

        /// <summary>
        /// Returns the picture of the image at the size in twips, as PNG or JPEG.
        /// </summary>
        private string GetPictureTwips(Image image, int widthTwips, int heightTwips)
        {
            byte[] data;
            using (var stream = new MemoryStream())
            {
                if (settings.StoreImagesAsPng)
                {
                    image.Save(stream, ImageFormat.Png);
                }
                else
                {
                    using (var opaque = new Bitmap(image.Width, image.Height))
                    {
                        using (var g = Graphics.FromImage(opaque))
                        {
                            g.Clear(System.Drawing.Color.White);
                            g.DrawImage(image, 0, 0, image.Width, image.Height);
                        }
                        var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                        using (var parameters = new EncoderParameters(1))
                        {
                            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, settings.ImageQuality * 100)));
                            opaque.Save(stream, encoder, parameters);
                        }
                    }
                }
                data = stream.ToArray();
            }

            var sb = new StringBuilder($"{{\\pict{(settings.StoreImagesAsPng ? "\\pngblip" : "\\jpegblip")}\\picw{image.Width}\\pich{image.Height}\\picwgoal{widthTwips}\\pichgoal{heightTwips}\n");
            for (var index = 0; index < data.Length; index++)
            {
                sb.Append(data[index].ToString("x2"));
                if (index % 64 == 63) sb.Append('\n');
            }
            sb.Append('}');
            return sb.ToString();
        }

        private int Font(string name)
        {
            var index = fonts.IndexOf(name);
            if (index >= 0) return index;
            fonts.Add(name);
            return fonts.Count - 1;
        }

        private int Color(Color color)
        {
            color = System.Drawing.Color.FromArgb(255, color);
            var index = colors.FindIndex(c => c.ToArgb() == color.ToArgb());
            if (index < 0)
            {
                colors.Add(color);
                index = colors.Count - 1;
            }
            return index + 1;
        }

        private static void Span(object item, out int row, out int column, out int rowSpan, out int columnSpan)
        {
            if (item is StiExportSheet.Cell cell)
            {
                row = cell.Row;
                column = cell.Column;
                rowSpan = cell.RowSpan;
                columnSpan = cell.ColumnSpan;
                return;
            }
            var picture = (StiExportSheet.Picture)item;
            row = picture.Row;
            column = picture.Column;
            rowSpan = picture.RowSpan;
            columnSpan = picture.ColumnSpan;
        }

        /// <summary>
        /// Returns the text escaped for RTF: the control characters with a backslash, the others
        /// than ASCII as \uN followed by their character of the code page as \'hh (a question mark
        /// where the code page has none).
        /// </summary>
        private static string Escape(string text, int codePage)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;

            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(codePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
            }
            catch (ArgumentException)
            {
                encoding = null;
            }

            var sb = new StringBuilder();
            foreach (var ch in text)
            {
                if (ch == '\\' || ch == '{' || ch == '}') sb.Append('\\').Append(ch);
                else if (ch == '\t') sb.Append("\\tab ");
                else if (ch == '\r' || ch == '\n') sb.Append(ch);
                else if (ch >= 32 && ch < 128) sb.Append(ch);
                else if (ch < 32) continue;
                else
                {
                    byte[] bytes = null;
                    try
                    {
                        bytes = encoding?.GetBytes(new[] { ch });
                    }
                    catch (EncoderFallbackException)
                    {
                    }
                    sb.Append($"\\u{(short)ch}").Append(bytes != null && bytes.Length == 1 ? $"\\'{bytes[0]:x2}" : "?");
                }
            }
            return sb.ToString();
        }

        private static int Twips(double hundredthsOfInch)
        {
            return StiWordExportService.Twips(hundredthsOfInch);
        }
        #endregion
    }
}
