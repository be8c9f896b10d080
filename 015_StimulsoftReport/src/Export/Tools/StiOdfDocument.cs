#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// An OpenDocument package (ODF 1.2) of the OpenDocument exports: the automatic styles of its
    /// content, the font faces, the pictures, the page layout, and the cells of a table of a sheet
    /// (StiExportSheet) with the styles of their components.
    /// </summary>
    internal sealed class StiOdfDocument
    {
        #region Fields
        public const string Namespaces = "xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:style=\"urn:oasis:names:tc:opendocument:xmlns:style:1.0\" " +
            "xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\" " +
            "xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" xmlns:fo=\"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0\" " +
            "xmlns:xlink=\"http://www.w3.org/1999/xlink\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:meta=\"urn:oasis:names:tc:opendocument:xmlns:meta:1.0\" " +
            "xmlns:svg=\"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0\" xmlns:number=\"urn:oasis:names:tc:opendocument:xmlns:datastyle:1.0\" office:version=\"1.2\"";

        private readonly Dictionary<string, string> styles = new Dictionary<string, string>();
        private readonly StringBuilder styleXml = new StringBuilder();
        private readonly HashSet<string> fonts = new HashSet<string>();
        private readonly List<KeyValuePair<string, byte[]>> pictures = new List<KeyValuePair<string, byte[]>>();
        private readonly float imageQuality;
        private int names;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the name of the automatic style of the family with the properties, made on its
        /// first use.
        /// </summary>
        public string RegisterStyle(string family, string properties)
        {
            var key = family + "|" + properties;
            if (!styles.TryGetValue(key, out var name))
            {
                name = (family == "paragraph" ? "P" : family == "text" ? "T" : family == "table-cell" ? "ce" : family == "table-column" ? "co" : family == "table-row" ? "ro" : family == "graphic" ? "fr" : "ta") + (styles.Count + 1);
                styles[key] = name;
                styleXml.Append($"<style:style style:name=\"{name}\" style:family=\"{family}\">{properties}</style:style>");
            }
            return name;
        }

        public void RegisterFont(string family)
        {
            if (!string.IsNullOrEmpty(family)) fonts.Add(family);
        }

        public string NextName()
        {
            return "N" + ++names;
        }

        /// <summary>
        /// Adds the picture and returns its path in the package (PNG where it is transparent, else
        /// JPEG of the quality).
        /// </summary>
        public string AddPicture(Image image)
        {
            var png = Image.IsAlphaPixelFormat(image.PixelFormat);
            var path = $"Pictures/{pictures.Count + 1}.{(png ? "png" : "jpg")}";
            using (var stream = new MemoryStream())
            {
                if (png)
                {
                    image.Save(stream, ImageFormat.Png);
                }
                else
                {
                    var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    using (var parameters = new EncoderParameters(1))
                    {
                        parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(1, Math.Min(100, imageQuality * 100)));
                        image.Save(stream, encoder, parameters);
                    }
                }
                pictures.Add(new KeyValuePair<string, byte[]>(path, stream.ToArray()));
            }
            return path;
        }

        /// <summary>
        /// Returns the frame of the picture of the size (hundredths of an inch), anchored as a
        /// character or to a cell.
        /// </summary>
        public string GetPictureFrame(Image image, double width, double height, string anchor)
        {
            var path = AddPicture(image);
            return $"<draw:frame draw:name=\"{NextName()}\" text:anchor-type=\"{anchor}\" svg:width=\"{Inch(width)}\" svg:height=\"{Inch(height)}\"" +
                (anchor == "paragraph" ? " svg:x=\"0in\" svg:y=\"0in\"" : string.Empty) +
                $"><draw:image xlink:href=\"{path}\" xlink:type=\"simple\" xlink:show=\"embed\" xlink:actuate=\"onLoad\"/></draw:frame>";
        }

        /// <summary>
        /// Returns the style of the cell: its background, the sides of its border, its vertical
        /// alignment and the turn of its text.
        /// </summary>
        public string GetCellStyle(StiExportSheet.Cell cell)
        {
            var properties = new StringBuilder("<style:table-cell-properties fo:padding=\"0in\"");
            var back = cell.BackColor;
            properties.Append(back.A > 0 ? $" fo:background-color=\"#{StiWordExportService.Hex(back)}\"" : " fo:background-color=\"transparent\"");
            var border = cell.Border;
            foreach (var side in new[] { StiBorderSides.Left, StiBorderSides.Right, StiBorderSides.Top, StiBorderSides.Bottom })
            {
                var sideBorder = border == null || (cell.Sides & side) == 0 ? null : StiWordExportService.GetSide(border, side);
                var name = side.ToString().ToLowerInvariant();
                if (sideBorder == null || sideBorder.Style == StiPenStyle.None)
                {
                    properties.Append($" fo:border-{name}=\"none\"");
                    continue;
                }
                var line = sideBorder.Style == StiPenStyle.Dash || sideBorder.Style == StiPenStyle.DashDot || sideBorder.Style == StiPenStyle.DashDotDot ? "dashed"
                    : sideBorder.Style == StiPenStyle.Dot ? "dotted" : sideBorder.Style == StiPenStyle.Double ? "double" : "solid";
                properties.Append($" fo:border-{name}=\"{Inch(Math.Max(1, sideBorder.Size) * (sideBorder.Style == StiPenStyle.Double ? 3 : 1))} {line} #{StiWordExportService.Hex(sideBorder.Color)}\"");
            }
            properties.Append(cell.VertAlignment == StiVertAlignment.Center ? " style:vertical-align=\"middle\"" : cell.VertAlignment == StiVertAlignment.Bottom ? " style:vertical-align=\"bottom\"" : " style:vertical-align=\"top\"");
            var angle = (int)Math.Round(cell.Angle) % 360;
            if (angle != 0) properties.Append($" style:rotation-angle=\"{(angle + 360) % 360}\"");
            if (cell.WordWrap) properties.Append(" fo:wrap-option=\"wrap\"");
            properties.Append("/>");
            return RegisterStyle("table-cell", properties.ToString());
        }

        /// <summary>
        /// Returns the paragraphs of the text of the cell with the style of its font and alignment.
        /// </summary>
        public string GetCellText(StiExportSheet.Cell cell)
        {
            if (string.IsNullOrEmpty(cell.Text)) return string.Empty;

            var alignment = cell.HorAlignment == StiTextHorAlignment.Center ? "center" : cell.HorAlignment == StiTextHorAlignment.Right ? "end" : cell.HorAlignment == StiTextHorAlignment.Width ? "justify" : "start";
            var paragraph = RegisterStyle("paragraph", $"<style:paragraph-properties fo:text-align=\"{alignment}\" fo:margin-top=\"0in\" fo:margin-bottom=\"0in\"/>");

            var font = cell.Font;
            var textProperties = new StringBuilder($"<style:text-properties fo:color=\"#{StiWordExportService.Hex(cell.TextColor)}\"");
            if (font != null)
            {
                var family = font.OriginalFontName ?? font.Name;
                RegisterFont(family);
                textProperties.Append($" style:font-name=\"{StiOpenXmlPackage.Escape(family)}\" fo:font-size=\"{F(font.SizeInPoints)}pt\"");
                if (font.Bold) textProperties.Append(" fo:font-weight=\"bold\"");
                if (font.Italic) textProperties.Append(" fo:font-style=\"italic\"");
                if (font.Underline) textProperties.Append(" style:text-underline-style=\"solid\" style:text-underline-width=\"auto\" style:text-underline-color=\"font-color\"");
                if (font.Strikeout) textProperties.Append(" style:text-line-through-style=\"solid\"");
            }
            textProperties.Append("/>");
            var span = RegisterStyle("text", textProperties.ToString());

            var link = cell.Hyperlink?.Trim();
            var sb = new StringBuilder();
            foreach (var line in cell.Text.Replace("\r\n", "\n").Split('\n'))
            {
                var content = $"<text:span text:style-name=\"{span}\">{StiOpenXmlPackage.Escape(line).Replace("\t", "<text:tab/>")}</text:span>";
                if (!string.IsNullOrEmpty(link))
                    content = $"<text:a xlink:type=\"simple\" xlink:href=\"{StiOpenXmlPackage.Escape(link)}\">{content}</text:a>";
                sb.Append($"<text:p text:style-name=\"{paragraph}\">{content}</text:p>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the table of the sheet from its row firstRow: its columns and rows, each text a
        /// cell (a number as a float of a spreadsheet), each picture a frame in its cell, merged
        /// places as covered cells.
        /// </summary>
        public string GetTable(StiExportSheet sheet, string name, bool spreadsheet, int firstRow)
        {
            var sb = new StringBuilder($"<table:table table:name=\"{StiOpenXmlPackage.Escape(name)}\"");
            if (!spreadsheet)
                sb.Append($" table:style-name=\"{RegisterStyle("table", $"<style:table-properties style:width=\"{Inch(sheet.Columns.Sum())}\" table:align=\"left\"/>")}\"");
            sb.Append('>');
            foreach (var width in sheet.Columns)
                sb.Append($"<table:table-column table:style-name=\"{RegisterStyle("table-column", $"<style:table-column-properties style:column-width=\"{Inch(width)}\"/>")}\"/>");

            var starts = new Dictionary<long, object>();
            foreach (var cell in sheet.Cells) starts[((long)cell.Row << 20) | (uint)cell.Column] = cell;
            foreach (var picture in sheet.Pictures) starts[((long)picture.Row << 20) | (uint)picture.Column] = picture;
            var covered = new HashSet<long>();
            foreach (var item in starts)
            {
                int row, column, rowSpan, columnSpan;
                if (item.Value is StiExportSheet.Cell c) { row = c.Row; column = c.Column; rowSpan = c.RowSpan; columnSpan = c.ColumnSpan; }
                else { var p = (StiExportSheet.Picture)item.Value; row = p.Row; column = p.Column; rowSpan = p.RowSpan; columnSpan = p.ColumnSpan; }
                for (var y = row; y <= row + rowSpan; y++)
                    for (var x = column; x <= column + columnSpan; x++)
                        if (y != row || x != column) covered.Add(((long)y << 20) | (uint)x);
            }

            for (var y = firstRow; y < sheet.Rows.Count; y++)
            {
                var rowStyle = RegisterStyle("table-row", $"<style:table-row-properties style:row-height=\"{Inch(sheet.Rows[y])}\"{(spreadsheet ? " style:use-optimal-row-height=\"false\"" : string.Empty)}/>");
                sb.Append($"<table:table-row table:style-name=\"{rowStyle}\">");
                for (var x = 0; x < sheet.Columns.Count; x++)
                {
                    var key = ((long)y << 20) | (uint)x;
                    if (covered.Contains(key) && y > firstRow)
                    {
                        sb.Append("<table:covered-table-cell/>");
                        continue;
                    }
                    if (!starts.TryGetValue(key, out var item))
                    {
                        sb.Append("<table:table-cell/>");
                        continue;
                    }

                    if (item is StiExportSheet.Cell cell)
                    {
                        sb.Append($"<table:table-cell table:style-name=\"{GetCellStyle(cell)}\"{Spans(cell.RowSpan, cell.ColumnSpan)}");
                        if (spreadsheet && cell.Number != null)
                            sb.Append($" office:value-type=\"float\" office:value=\"{cell.Number.Value.ToString("R", CultureInfo.InvariantCulture)}\"");
                        else if (!string.IsNullOrEmpty(cell.Text))
                            sb.Append(" office:value-type=\"string\"");
                        sb.Append('>');
                        if (cell.Component is StiMarkdown markdown && cell.Text != null && !spreadsheet && !markdown.IsExportAsImage(StiExportFormat.Odt))
                            sb.Append(StiMarkdownOdtRenderer.Render(markdown, RegisterStyle, RegisterFont, NextName, AddPicture));
                        else
                            sb.Append(GetCellText(cell));
                        sb.Append("</table:table-cell>");
                    }
                    else
                    {
                        var picture = (StiExportSheet.Picture)item;
                        var width = sheet.Columns.Skip(picture.Column).Take(picture.ColumnSpan + 1).Sum();
                        var height = sheet.Rows.Skip(picture.Row).Take(picture.RowSpan + 1).Sum();
                        sb.Append($"<table:table-cell{Spans(picture.RowSpan, picture.ColumnSpan)}>");
                        using (picture.Image)
                        {
                            var frame = GetPictureFrame(picture.Image, width, height, spreadsheet ? "cell" : "as-char");
                            sb.Append(spreadsheet ? frame : $"<text:p>{frame}</text:p>");
                        }
                        sb.Append("</table:table-cell>");
                    }
                }
                sb.Append("</table:table-row>");
            }
            sb.Append("</table:table>");
            return sb.ToString();
        }

        private static string Spans(int rowSpan, int columnSpan)
        {
            return (columnSpan > 0 ? $" table:number-columns-spanned=\"{columnSpan + 1}\"" : string.Empty) + (rowSpan > 0 ? $" table:number-rows-spanned=\"{rowSpan + 1}\"" : string.Empty);
        }

        /// <summary>
        /// Writes the package: the mime type first and unpacked, the manifest, the content, the
        /// styles with the page layout of the page (and its header and footer), the metadata and
        /// the pictures.
        /// </summary>
        public void Save(Stream stream, string mimeType, StiReport report, string body, StiPage page, string header, string footer)
        {
            var fontFaces = new StringBuilder("<office:font-face-decls>");
            foreach (var font in fonts)
                fontFaces.Append($"<style:font-face style:name=\"{StiOpenXmlPackage.Escape(font)}\" svg:font-family=\"'{StiOpenXmlPackage.Escape(font)}'\"/>");
            fontFaces.Append("</office:font-face-decls>");

            var content = $"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<office:document-content {Namespaces}>{fontFaces}" +
                $"<office:automatic-styles>{styleXml}</office:automatic-styles><office:body>{body}</office:body></office:document-content>";

            var layout = new StringBuilder("<style:page-layout-properties");
            if (page != null)
            {
                var unit = page.Unit;
                var margins = StiExportHelper.GetMargins(page);
                var width = unit.ConvertToHInches(page.PageWidth);
                var height = unit.ConvertToHInches(page.PageHeight);
                layout.Append($" fo:page-width=\"{Inch(width)}\" fo:page-height=\"{Inch(height)}\" style:print-orientation=\"{(width > height ? "landscape" : "portrait")}\"");
                layout.Append($" fo:margin-top=\"{Inch(margins.Top)}\" fo:margin-bottom=\"{Inch(margins.Bottom)}\" fo:margin-left=\"{Inch(margins.Left)}\" fo:margin-right=\"{Inch(margins.Right)}\"");
            }
            layout.Append("/>");
            var styleDocument = $"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<office:document-styles {Namespaces}>{fontFaces}" +
                "<office:styles><style:default-style style:family=\"paragraph\"><style:text-properties style:font-name=\"Arial\" fo:font-size=\"10pt\"/></style:default-style></office:styles>" +
                $"<office:automatic-styles><style:page-layout style:name=\"pm1\">{layout}</style:page-layout></office:automatic-styles>" +
                "<office:master-styles><style:master-page style:name=\"Standard\" style:page-layout-name=\"pm1\">" +
                (string.IsNullOrEmpty(header) ? string.Empty : $"<style:header>{header}</style:header>") +
                (string.IsNullOrEmpty(footer) ? string.Empty : $"<style:footer>{footer}</style:footer>") +
                "</style:master-page></office:master-styles></office:document-styles>";

            var title = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            var meta = $"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<office:document-meta {Namespaces}><office:meta><meta:generator>Stimulsoft Reports</meta:generator>" +
                $"<dc:title>{StiOpenXmlPackage.Escape(title)}</dc:title><meta:initial-creator>{StiOpenXmlPackage.Escape(report.ReportAuthor)}</meta:initial-creator>" +
                $"<meta:creation-date>{DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)}</meta:creation-date></office:meta></office:document-meta>";

            var manifest = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<manifest:manifest xmlns:manifest=\"urn:oasis:names:tc:opendocument:xmlns:manifest:1.0\" manifest:version=\"1.2\">");
            manifest.Append($"<manifest:file-entry manifest:full-path=\"/\" manifest:version=\"1.2\" manifest:media-type=\"{mimeType}\"/>");
            foreach (var part in new[] { "content.xml", "styles.xml", "meta.xml" })
                manifest.Append($"<manifest:file-entry manifest:full-path=\"{part}\" manifest:media-type=\"text/xml\"/>");
            foreach (var picture in pictures)
                manifest.Append($"<manifest:file-entry manifest:full-path=\"{picture.Key}\" manifest:media-type=\"{(picture.Key.EndsWith(".png") ? "image/png" : "image/jpeg")}\"/>");
            manifest.Append("</manifest:manifest>");

            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                Write(archive, "mimetype", Encoding.ASCII.GetBytes(mimeType), CompressionLevel.NoCompression);
                Write(archive, "META-INF/manifest.xml", Encoding.UTF8.GetBytes(manifest.ToString()), CompressionLevel.Optimal);
                Write(archive, "content.xml", Encoding.UTF8.GetBytes(content), CompressionLevel.Optimal);
                Write(archive, "styles.xml", Encoding.UTF8.GetBytes(styleDocument), CompressionLevel.Optimal);
                Write(archive, "meta.xml", Encoding.UTF8.GetBytes(meta), CompressionLevel.Optimal);
                foreach (var picture in pictures)
                    Write(archive, picture.Key, picture.Value, CompressionLevel.NoCompression);
            }
        }

        private static void Write(ZipArchive archive, string name, byte[] data, CompressionLevel level)
        {
            using (var entry = archive.CreateEntry(name, level).Open())
                entry.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the length (hundredths of an inch) in inches.
        /// </summary>
        public static string Inch(double hundredths)
        {
            return (Math.Round(hundredths / 100, 4)).ToString(CultureInfo.InvariantCulture) + "in";
        }

        private static string F(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        public StiOdfDocument(float imageQuality)
        {
            this.imageQuality = imageQuality;
        }
    }
}
