#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to Word (Office Open XML, docx): each page a table of the rows
    /// and columns of the edges of its components (StiExportSheet), each text a cell with its
    /// font, colors, borders and alignment, markdown as paragraphs, the other components as
    /// pictures in their cells; page breaks between the pages, the page header and footer bands as
    /// the header and footer of the document, protection, embedded fonts and encryption.
    /// </summary>
    public class StiWordExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Word2007;

        public override string DefaultExtension => "docx";

        public override string GroupCategory => "Word";

        public override int Position => 30;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeWord2007File");

        public override string GetFilter()
        {
            return GetFileFilter("Word2007Files", "*.docx");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportWord(report, stream, settings as StiWordExportSettings ?? new StiWord2007ExportSettings());
        }
        #endregion

        #region Fields
        private const string Namespaces = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" " +
            "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" " +
            "xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" " +
            "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" " +
            "xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"";

        private StiOpenXmlPackage package;
        private StiWordExportSettings settings;
        private List<Tuple<string, string, string>> documentRels;
        private int imageCount;
        private int pictureId;
        private HashSet<Font> fonts;
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as a docx document.
        /// </summary>
        public void ExportWord(StiReport report, Stream stream, StiWordExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                this.settings = settings;
                package = new StiOpenXmlPackage();
                documentRels = new List<Tuple<string, string, string>>();
                imageCount = 0;
                pictureId = 0;
                fonts = new HashSet<Font>();

                bool InBand<T>(StiComponent comp) => StiExportDataTable.GetBand(comp) is T || comp is T;
                Func<StiComponent, bool> body = null;
                if (settings.UsePageHeadersAndFooters)
                    body = comp => !InBand<StiPageHeaderBand>(comp) && !InBand<StiPageFooterBand>(comp);

                var sb = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<w:document {Namespaces}><w:body>");
                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    var sheet = StiExportSheet.Create(new List<StiPage> { pages[index] }, StiDataExportMode.AllBands, true, false, settings.ImageResolution, i => null, body)[0];
                    if (!settings.RemoveEmptySpaceAtBottom)
                    {
                        var rest = StiExportHelper.GetContentSize(pages[index]).Height - sheet.Rows.Sum();
                        if (rest > 1) sheet.Rows.Add(rest);
                    }
                    sb.Append(WriteTable(sheet));
                    if (index + 1 < pages.Count)
                        sb.Append("<w:p><w:pPr><w:spacing w:before=\"0\" w:after=\"0\" w:line=\"20\" w:lineRule=\"exact\"/></w:pPr><w:r><w:br w:type=\"page\"/></w:r></w:p>");
                    else
                        sb.Append("<w:p><w:pPr><w:spacing w:before=\"0\" w:after=\"0\" w:line=\"20\" w:lineRule=\"exact\"/></w:pPr></w:p>");
                }

                var page = pages.FirstOrDefault();
                string headerReference = string.Empty;
                if (settings.UsePageHeadersAndFooters && page != null)
                {
                    headerReference += WriteHeaderFooter(page, "header", c => InBand<StiPageHeaderBand>(c));
                    headerReference += WriteHeaderFooter(page, "footer", c => InBand<StiPageFooterBand>(c));
                }

                if (page != null)
                {
                    var unit = page.Unit;
                    var margins = StiExportHelper.GetMargins(page);
                    var width = unit.ConvertToHInches(page.PageWidth);
                    var height = unit.ConvertToHInches(page.PageHeight);
                    sb.Append($"<w:sectPr>{headerReference}<w:pgSz w:w=\"{Twips(width)}\" w:h=\"{Twips(height)}\"{(width > height ? " w:orient=\"landscape\"" : string.Empty)}/>");
                    sb.Append($"<w:pgMar w:top=\"{Twips(margins.Top)}\" w:right=\"{Twips(margins.Right)}\" w:bottom=\"{Twips(margins.Bottom)}\" w:left=\"{Twips(margins.Left)}\" w:header=\"{Twips(margins.Top / 2)}\" w:footer=\"{Twips(margins.Bottom / 2)}\" w:gutter=\"0\"/></w:sectPr>");
                }
                sb.Append("</w:body></w:document>");

                package.Add("word/document.xml", sb.ToString(), "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
                package.Add("word/styles.xml", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
                    "<w:styles xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:docDefaults><w:rPrDefault><w:rPr>" +
                    "<w:rFonts w:ascii=\"Arial\" w:hAnsi=\"Arial\" w:cs=\"Arial\"/><w:sz w:val=\"20\"/></w:rPr></w:rPrDefault>" +
                    "<w:pPrDefault><w:pPr><w:spacing w:before=\"0\" w:after=\"0\" w:line=\"240\" w:lineRule=\"auto\"/></w:pPr></w:pPrDefault></w:docDefaults>" +
                    "<w:style w:type=\"paragraph\" w:default=\"1\" w:styleId=\"Normal\"><w:name w:val=\"Normal\"/></w:style></w:styles>",
                    "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml");
                package.Add("word/settings.xml", GetSettings(), "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml");
                package.Add("word/fontTable.xml", GetFontTable(), "application/vnd.openxmlformats-officedocument.wordprocessingml.fontTable+xml");
                documentRels.Add(Tuple.Create("rId1", "styles", "styles.xml"));
                documentRels.Add(Tuple.Create("rId2", "settings", "settings.xml"));
                documentRels.Add(Tuple.Create("rId3", "fontTable", "fontTable.xml"));
                package.AddRelationships("word/document.xml", documentRels);
                package.AddProperties(report, "word/document.xml", "officeDocument", settings.CompanyString, settings.LastModifiedString);
                package.Save(stream, settings.EncryptionPassword);
            }
            finally
            {
                FinishExport(report);
            }
        }

        private string WriteHeaderFooter(StiPage page, string kind, Func<StiComponent, bool> include)
        {
            var sheet = StiExportSheet.Create(new List<StiPage> { page }, StiDataExportMode.AllBands, true, false, settings.ImageResolution, i => null, include)[0];
            if (sheet.Cells.Count == 0 && sheet.Pictures.Count == 0) return string.Empty;

            // The band's rows only: the rows above it are left out.
            var first = Math.Min(sheet.Cells.Select(c => c.Row).DefaultIfEmpty(int.MaxValue).Min(), sheet.Pictures.Select(p => p.Row).DefaultIfEmpty(int.MaxValue).Min());
            var root = kind == "header" ? "hdr" : "ftr";
            var xml = $"<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<w:{root} {Namespaces}>{WriteTable(sheet, first)}<w:p/></w:{root}>";
            var id = "rId" + (kind == "header" ? "Header" : "Footer");
            package.Add($"word/{kind}1.xml", xml, $"application/vnd.openxmlformats-officedocument.wordprocessingml.{kind}+xml");
            package.AddRelationships($"word/{kind}1.xml", documentRels.Where(r => r.Item2 == "image" || r.Item2 == "hyperlink").ToList());
            documentRels.Add(Tuple.Create(id, kind, $"{kind}1.xml"));
            return $"<w:{kind}Reference w:type=\"default\" r:id=\"{id}\"/>";
        }

        /// <summary>
        /// Returns the table of the sheet of a page from its row firstRow.
        /// </summary>
        private string WriteTable(StiExportSheet sheet, int firstRow = 0)
        {
            if (sheet.Columns.Count == 0 || sheet.Rows.Count == 0) return string.Empty;

            var starts = new Dictionary<long, object>();
            foreach (var cell in sheet.Cells) starts[Key(cell.Row, cell.Column)] = cell;
            foreach (var picture in sheet.Pictures) starts[Key(picture.Row, picture.Column)] = picture;

            // Each place a cell or picture covers: the cell or picture and whether it starts there.
            var map = new object[sheet.Rows.Count, sheet.Columns.Count];
            foreach (var item in starts.Values)
            {
                GetSpan(item, out var row, out var column, out var rowSpan, out var columnSpan);
                for (var y = row; y <= row + rowSpan && y < sheet.Rows.Count; y++)
                    for (var x = column; x <= column + columnSpan && x < sheet.Columns.Count; x++)
                        map[y, x] = item;
            }

            var sb = new StringBuilder("<w:tbl><w:tblPr>");
            sb.Append($"<w:tblW w:w=\"{Twips(sheet.Columns.Sum())}\" w:type=\"dxa\"/><w:tblLayout w:type=\"fixed\"/>");
            sb.Append("<w:tblCellMar><w:top w:w=\"0\" w:type=\"dxa\"/><w:left w:w=\"0\" w:type=\"dxa\"/><w:bottom w:w=\"0\" w:type=\"dxa\"/><w:right w:w=\"0\" w:type=\"dxa\"/></w:tblCellMar>");
            sb.Append("</w:tblPr><w:tblGrid>");
            foreach (var width in sheet.Columns) sb.Append($"<w:gridCol w:w=\"{Twips(width)}\"/>");
            sb.Append("</w:tblGrid>");

            for (var y = firstRow; y < sheet.Rows.Count; y++)
            {
                sb.Append($"<w:tr><w:trPr><w:trHeight w:val=\"{Twips(sheet.Rows[y])}\" w:hRule=\"exact\"/><w:cantSplit/></w:trPr>");
                for (var x = 0; x < sheet.Columns.Count;)
                {
                    var item = map[y, x];
                    if (item == null)
                    {
                        sb.Append($"<w:tc><w:tcPr><w:tcW w:w=\"{Twips(sheet.Columns[x])}\" w:type=\"dxa\"/></w:tcPr><w:p/></w:tc>");
                        x++;
                        continue;
                    }

                    GetSpan(item, out var row, out var column, out var rowSpan, out var columnSpan);
                    var span = Math.Min(columnSpan, sheet.Columns.Count - 1 - x);
                    var width = sheet.Columns.Skip(x).Take(span + 1).Sum();
                    var cell = item as StiExportSheet.Cell;
                    sb.Append($"<w:tc><w:tcPr><w:tcW w:w=\"{Twips(width)}\" w:type=\"dxa\"/>");
                    if (span > 0) sb.Append($"<w:gridSpan w:val=\"{span + 1}\"/>");
                    if (rowSpan > 0 && y > firstRow && y > row) sb.Append("<w:vMerge/>");
                    else if (rowSpan > 0) sb.Append("<w:vMerge w:val=\"restart\"/>");
                    if (cell != null) sb.Append(GetCellProperties(cell));
                    sb.Append("</w:tcPr>");

                    if (y == row || y == firstRow)
                        sb.Append(cell != null ? GetCellContent(cell) : GetPictureContent((StiExportSheet.Picture)item, width, sheet.Rows.Skip(row).Take(rowSpan + 1).Sum()));
                    else
                        sb.Append("<w:p/>");
                    sb.Append("</w:tc>");
                    x += span + 1;
                }
                sb.Append("</w:tr>");
            }
            sb.Append("</w:tbl>");
            return sb.ToString();
        }

        private static void GetSpan(object item, out int row, out int column, out int rowSpan, out int columnSpan)
        {
            if (item is StiExportSheet.Cell cell)
            {
                row = cell.Row;
                column = cell.Column;
                rowSpan = cell.RowSpan;
                columnSpan = cell.ColumnSpan;
            }
            else
            {
                var picture = (StiExportSheet.Picture)item;
                row = picture.Row;
                column = picture.Column;
                rowSpan = picture.RowSpan;
                columnSpan = picture.ColumnSpan;
            }
        }

        private static long Key(int row, int column)
        {
            return ((long)row << 20) | (uint)column;
        }

        private static string GetCellProperties(StiExportSheet.Cell cell)
        {
            var sb = new StringBuilder();
            var border = cell.Border;
            if (border != null)
            {
                sb.Append("<w:tcBorders>");
                foreach (var side in new[] { StiBorderSides.Top, StiBorderSides.Left, StiBorderSides.Bottom, StiBorderSides.Right })
                {
                    var name = side.ToString().ToLowerInvariant();
                    var sideBorder = GetSide(border, side);
                    if ((cell.Sides & side) == 0 || sideBorder == null || sideBorder.Style == StiPenStyle.None)
                    {
                        sb.Append($"<w:{name} w:val=\"nil\"/>");
                        continue;
                    }
                    sb.Append($"<w:{name} w:val=\"{GetLine(sideBorder.Style)}\" w:sz=\"{Math.Max(2, (int)Math.Round(sideBorder.Size * 6))}\" w:space=\"0\" w:color=\"{Hex(sideBorder.Color)}\"/>");
                }
                sb.Append("</w:tcBorders>");
            }

            var back = cell.BackColor;
            if (back.A > 0) sb.Append($"<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"{Hex(back)}\"/>");

            var angle = (int)Math.Round(cell.Angle) % 360;
            if (angle < 0) angle += 360;
            if (angle > 45 && angle < 135) sb.Append("<w:textDirection w:val=\"btLr\"/>");
            else if (angle > 225 && angle < 315) sb.Append("<w:textDirection w:val=\"tbRl\"/>");

            sb.Append(cell.VertAlignment == StiVertAlignment.Center ? "<w:vAlign w:val=\"center\"/>" : cell.VertAlignment == StiVertAlignment.Bottom ? "<w:vAlign w:val=\"bottom\"/>" : "<w:vAlign w:val=\"top\"/>");
            if (!cell.WordWrap) sb.Append("<w:noWrap/>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the side of the border, null when the border has no such side.
        /// </summary>
        internal static StiBorderSide GetSide(StiBorder border, StiBorderSides side)
        {
            if (border is StiAdvancedBorder advanced)
                return side == StiBorderSides.Left ? advanced.LeftSide : side == StiBorderSides.Right ? advanced.RightSide : side == StiBorderSides.Top ? advanced.TopSide : advanced.BottomSide;
            return (border.Side & side) != 0 ? new StiBorderSide(border.Color, border.Size, border.Style) : null;
        }

        private static string GetLine(StiPenStyle style)
        {
            switch (style)
            {
                case StiPenStyle.Dash: return "dashed";
                case StiPenStyle.Dot: return "dotted";
                case StiPenStyle.DashDot: return "dotDash";
                case StiPenStyle.DashDotDot: return "dotDotDash";
                case StiPenStyle.Double: return "double";
                default: return "single";
            }
        }

        private string GetCellContent(StiExportSheet.Cell cell)
        {
            if (cell.Component is StiMarkdown markdown && cell.Text != null && !markdown.IsExportAsImage(StiExportFormat.Word2007))
                return StiMarkdownWordRenderer.Render(markdown, AddImage);

            if (string.IsNullOrEmpty(cell.Text)) return "<w:p/>";

            var editable = settings.RestrictEditing == StiWord2007RestrictEditing.ExceptEditableFields && cell.Editable;
            var sb = new StringBuilder();
            var lines = cell.Text.Replace("\r\n", "\n").Split('\n');
            for (var index = 0; index < lines.Length; index++)
            {
                sb.Append("<w:p><w:pPr>");
                switch (cell.HorAlignment)
                {
                    case StiTextHorAlignment.Center: sb.Append("<w:jc w:val=\"center\"/>"); break;
                    case StiTextHorAlignment.Right: sb.Append("<w:jc w:val=\"right\"/>"); break;
                    case StiTextHorAlignment.Width: sb.Append("<w:jc w:val=\"both\"/>"); break;
                }
                sb.Append("</w:pPr>");
                if (editable && index == 0) sb.Append($"<w:permStart w:id=\"{cell.Row * 1000 + cell.Column}\" w:edGrp=\"everyone\"/>");

                var run = $"<w:r>{GetRunProperties(cell)}<w:t xml:space=\"preserve\">{StiOpenXmlPackage.Escape(lines[index])}</w:t></w:r>";
                var link = cell.Hyperlink?.Trim();
                if (!string.IsNullOrEmpty(link))
                {
                    if (link.StartsWith("#", StringComparison.Ordinal))
                    {
                        run = $"<w:hyperlink w:anchor=\"{StiOpenXmlPackage.Escape(link.Substring(1))}\">{run}</w:hyperlink>";
                    }
                    else
                    {
                        var id = "rIdLink" + (documentRels.Count + 1);
                        documentRels.Add(Tuple.Create(id, "hyperlink", link));
                        run = $"<w:hyperlink r:id=\"{id}\">{run}</w:hyperlink>";
                    }
                }
                sb.Append(run);

                if (editable && index == lines.Length - 1) sb.Append($"<w:permEnd w:id=\"{cell.Row * 1000 + cell.Column}\"/>");
                sb.Append("</w:p>");
            }

            var bookmark = cell.Component.BookmarkValue?.ToString();
            if (!string.IsNullOrEmpty(bookmark))
            {
                var id = cell.Row * 1000 + cell.Column;
                var name = new string(bookmark.Select(ch => char.IsLetterOrDigit(ch) ? ch : '_').ToArray());
                var at = sb.ToString().IndexOf("</w:pPr>", StringComparison.Ordinal) + "</w:pPr>".Length;
                sb.Insert(at, $"<w:bookmarkStart w:id=\"{id}\" w:name=\"{StiOpenXmlPackage.Escape(name)}\"/><w:bookmarkEnd w:id=\"{id}\"/>");
            }
            return sb.ToString();
        }

        private string GetRunProperties(StiExportSheet.Cell cell)
        {
            var font = cell.Font;
            if (font == null) return string.Empty;

            fonts.Add(font);
            var name = StiOpenXmlPackage.Escape(font.OriginalFontName ?? font.Name);
            var sb = new StringBuilder($"<w:rPr><w:rFonts w:ascii=\"{name}\" w:hAnsi=\"{name}\" w:cs=\"{name}\"/>");
            if (font.Bold) sb.Append("<w:b/>");
            if (font.Italic) sb.Append("<w:i/>");
            if (font.Strikeout) sb.Append("<w:strike/>");
            sb.Append($"<w:color w:val=\"{Hex(cell.TextColor)}\"/>");
            sb.Append($"<w:sz w:val=\"{(int)Math.Round(font.SizeInPoints * 2)}\"/><w:szCs w:val=\"{(int)Math.Round(font.SizeInPoints * 2)}\"/>");
            if (font.Underline) sb.Append("<w:u w:val=\"single\"/>");
            sb.Append("</w:rPr>");
            return sb.ToString();
        }

        private string GetPictureContent(StiExportSheet.Picture picture, double width, double height)
        {
            int index;
            using (picture.Image)
                index = AddImage(picture.Image);
            var cx = (long)Math.Round(width * 9144);
            var cy = (long)Math.Round(height * 9144);
            var id = ++pictureId;
            return $"<w:p><w:pPr><w:spacing w:before=\"0\" w:after=\"0\" w:line=\"240\" w:lineRule=\"auto\"/></w:pPr><w:r><w:drawing><wp:inline distT=\"0\" distB=\"0\" distL=\"0\" distR=\"0\">" +
                $"<wp:extent cx=\"{cx}\" cy=\"{cy}\"/><wp:docPr id=\"{1000 + id}\" name=\"Picture {id}\"/>" +
                "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic>" +
                $"<pic:nvPicPr><pic:cNvPr id=\"{1000 + id}\" name=\"image{index + 1}.png\"/><pic:cNvPicPr/></pic:nvPicPr>" +
                $"<pic:blipFill><a:blip r:embed=\"rId{5 + index}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>" +
                $"<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"{cx}\" cy=\"{cy}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr>" +
                "</pic:pic></a:graphicData></a:graphic></wp:inline></w:drawing></w:r></w:p>";
        }

        /// <summary>
        /// Adds the image to the document and returns its number from 0; its relationship is
        /// rId and the number plus 5.
        /// </summary>
        private int AddImage(Image image)
        {
            var index = imageCount++;
            using (var png = new MemoryStream())
            {
                image.Save(png, ImageFormat.Png);
                package.Add($"word/media/image{index + 1}.png", png.ToArray(), null);
            }
            documentRels.Add(Tuple.Create($"rId{5 + index}", "image", $"media/image{index + 1}.png"));
            return index;
        }

        private string GetSettings()
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n<w:settings xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\">");
            if (settings.RestrictEditing != StiWord2007RestrictEditing.No)
            {
                sb.Append("<w:documentProtection w:edit=\"readOnly\" w:enforcement=\"1\"");
                if (!string.IsNullOrEmpty(settings.ProtectionPassword))
                {
                    var salt = new byte[16];
                    using (var random = RandomNumberGenerator.Create())
                        random.GetBytes(salt);
                    sb.Append($" w:algorithmName=\"SHA-512\" w:hashValue=\"{Convert.ToBase64String(HashPassword(settings.ProtectionPassword, salt, 100000))}\" " +
                        $"w:saltValue=\"{Convert.ToBase64String(salt)}\" w:spinCount=\"100000\"");
                }
                sb.Append("/>");
            }
            if (settings.EmbeddedFonts) sb.Append("<w:embedTrueTypeFonts/>");
            sb.Append("<w:defaultTabStop w:val=\"720\"/><w:compat><w:compatSetting w:name=\"compatibilityMode\" w:uri=\"http://schemas.microsoft.com/office/word\" w:val=\"15\"/></w:compat>");
            sb.Append("</w:settings>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the hash of the password of the protection of an Office document (ISO/IEC
        /// 29500): SHA-512 of the salt and the password, then of the hash and the round, spinCount
        /// times.
        /// </summary>
        internal static byte[] HashPassword(string password, byte[] salt, int spinCount)
        {
            using (var sha = SHA512.Create())
            {
                var hash = sha.ComputeHash(salt.Concat(Encoding.Unicode.GetBytes(password)).ToArray());
                for (var round = 0; round < spinCount; round++)
                    hash = sha.ComputeHash(hash.Concat(BitConverter.GetBytes(round)).ToArray());
                return hash;
            }
        }

        /// <summary>
        /// Returns the font table: each font of the texts, with its glyphs embedded (obfuscated as
        /// the format says) when the settings embed the fonts.
        /// </summary>
        private string GetFontTable()
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n" +
                "<w:fonts xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">");
            var rels = new List<Tuple<string, string, string>>();
            var pdfFonts = new PdfFonts();
            foreach (var group in fonts.GroupBy(f => f.OriginalFontName ?? f.Name))
            {
                sb.Append($"<w:font w:name=\"{StiOpenXmlPackage.Escape(group.Key)}\">");
                if (settings.EmbeddedFonts)
                {
                    foreach (var style in group.Select(f => (f.Bold ? 1 : 0) | (f.Italic ? 2 : 0)).Distinct())
                    {
                        using (var font = new Font(group.First().FontFamily, 10, (FontStyle)style))
                        {
                            pdfFonts.GetFontDataBuf(font, out var data, true, false);
                            if (data == null) continue;

                            var key = Guid.NewGuid();
                            var number = rels.Count + 1;
                            package.Add($"word/fonts/font{number}.odttf", StiOpenXmlPackage.Obfuscate(data, key), "application/vnd.openxmlformats-officedocument.obfuscatedFont");
                            rels.Add(Tuple.Create($"rId{number}", "font", $"fonts/font{number}.odttf"));
                            var element = style == 0 ? "embedRegular" : style == 1 ? "embedBold" : style == 2 ? "embedItalic" : "embedBoldItalic";
                            sb.Append($"<w:{element} r:id=\"rId{number}\" w:fontKey=\"{{{key.ToString().ToUpperInvariant()}}}\"/>");
                        }
                    }
                }
                sb.Append("</w:font>");
            }
            sb.Append("</w:fonts>");
            if (rels.Count > 0) package.AddRelationships("word/fontTable.xml", rels);
            return sb.ToString();
        }

        internal static string Hex(Color color)
        {
            return $"{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        internal static int Twips(double hundredthsOfInch)
        {
            return (int)Math.Round(hundredthsOfInch * 14.4);
        }
        #endregion
    }
}
