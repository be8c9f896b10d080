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
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to the workbook of Excel 2007 and later (Office Open XML, xlsx):
    /// a worksheet of the sheets of StiExportSheet with shared strings, numbers, the styles of the
    /// cells, merged cells, pictures, hyperlinks, page breaks, the protection of the sheets and
    /// the encryption of the workbook.
    /// </summary>
    public class StiExcel2007ExportService : StiExcelExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Excel2007;

        public override string DefaultExtension => "xlsx";

        public override int Position => 41;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeExcel2007File");

        public override string GetFilter()
        {
            return GetFileFilter("Excel2007Files", "*.xlsx");
        }
        #endregion

        #region Methods.Virtual
        protected override StiExcelExportSettings CreateSettings()
        {
            return new StiExcel2007ExportSettings();
        }

        protected override StiExcelType GetExcelType(StiExcelExportSettings settings)
        {
            return StiExcelType.Excel2007;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the sheets as an xlsx workbook to the stream.
        /// </summary>
        internal static void WriteWorkbook(StiReport report, List<StiExportSheet> sheets, Stream stream, StiExcelExportSettings settings)
        {
            var package = new StiOpenXmlPackage();
            var strings = new List<string>();
            var stringIndexes = new Dictionary<string, int>();
            var styles = new Styles(settings.ExportObjectFormatting);
            var imageCount = 0;

            var workbook = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            workbook.Append("<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>");
            var workbookRels = new List<Tuple<string, string, string>>();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            for (var index = 0; index < sheets.Count; index++)
            {
                var sheet = sheets[index];
                var name = sheet.Name;
                for (var number = 2; !names.Add(name); number++)
                    name = sheet.Name.Substring(0, Math.Min(sheet.Name.Length, 28)) + " " + number;

                workbook.Append($"<sheet name=\"{StiOpenXmlPackage.Escape(name)}\" sheetId=\"{index + 1}\" r:id=\"rId{index + 1}\"/>");
                workbookRels.Add(Tuple.Create($"rId{index + 1}", "worksheet", $"worksheets/sheet{index + 1}.xml"));

                var sheetRels = new List<Tuple<string, string, string>>();
                var xml = WriteSheet(sheet, settings, styles, s =>
                {
                    if (!stringIndexes.TryGetValue(s, out var position))
                    {
                        position = strings.Count;
                        strings.Add(s);
                        stringIndexes[s] = position;
                    }
                    return position;
                }, sheetRels);

                if (sheet.Pictures.Count > 0)
                {
                    var drawing = $"xl/drawings/drawing{index + 1}.xml";
                    var drawingRels = new List<Tuple<string, string, string>>();
                    package.Add(drawing, WriteDrawing(sheet, drawingRels, image =>
                    {
                        imageCount++;
                        using (var png = new MemoryStream())
                        {
                            image.Save(png, ImageFormat.Png);
                            package.Add($"xl/media/image{imageCount}.png", png.ToArray(), null);
                        }
                        return $"../media/image{imageCount}.png";
                    }), "application/vnd.openxmlformats-officedocument.drawing+xml");
                    package.AddRelationships(drawing, drawingRels);
                    sheetRels.Add(Tuple.Create("rIdDrawing", "drawing", $"../drawings/drawing{index + 1}.xml"));
                    xml = xml.Replace("</worksheet>", "<drawing r:id=\"rIdDrawing\"/></worksheet>");
                }

                var sheetPart = $"xl/worksheets/sheet{index + 1}.xml";
                package.Add(sheetPart, xml, "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
                if (sheetRels.Count > 0) package.AddRelationships(sheetPart, sheetRels);
            }
            workbook.Append("</sheets></workbook>");

            var shared = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            shared.Append($"<sst xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" count=\"{strings.Count}\" uniqueCount=\"{strings.Count}\">");
            foreach (var text in strings)
                shared.Append($"<si><t xml:space=\"preserve\">{StiOpenXmlPackage.Escape(text)}</t></si>");
            shared.Append("</sst>");

            workbookRels.Add(Tuple.Create("rIdStyles", "styles", "styles.xml"));
            workbookRels.Add(Tuple.Create("rIdStrings", "sharedStrings", "sharedStrings.xml"));

            package.Add("xl/workbook.xml", workbook.ToString(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
            package.AddRelationships("xl/workbook.xml", workbookRels);
            package.Add("xl/styles.xml", styles.GetXml(), "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
            package.Add("xl/sharedStrings.xml", shared.ToString(), "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml");
            package.AddProperties(report, "xl/workbook.xml", "officeDocument", settings.CompanyString, settings.LastModifiedString);
            package.Save(stream, settings.EncryptionPassword);
        }

        private static string WriteSheet(StiExportSheet sheet, StiExcelExportSettings settings, Styles styles, Func<string, int> sharedString, List<Tuple<string, string, string>> rels)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            sb.Append("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">");
            sb.Append("<sheetViews><sheetView workbookViewId=\"0\" showGridLines=\"0\"/></sheetViews>");
            sb.Append("<sheetFormatPr defaultRowHeight=\"15\"/>");

            if (sheet.Columns.Count > 0)
            {
                sb.Append("<cols>");
                for (var index = 0; index < sheet.Columns.Count; index++)
                    sb.Append($"<col min=\"{index + 1}\" max=\"{index + 1}\" width=\"{F(sheet.Columns[index] * 0.96 / 7 + 0.71)}\" customWidth=\"1\"/>");
                sb.Append("</cols>");
            }

            var byRow = sheet.Cells.GroupBy(c => c.Row).ToDictionary(g => g.Key, g => g.OrderBy(c => c.Column).ToList());
            var editable = settings.RestrictEditing == StiExcel2007RestrictEditing.ExceptEditableFields;
            sb.Append("<sheetData>");
            for (var row = 0; row < sheet.Rows.Count; row++)
            {
                sb.Append($"<row r=\"{row + 1}\" ht=\"{F(sheet.Rows[row] * 0.72)}\" customHeight=\"1\">");
                if (byRow.TryGetValue(row, out var cells))
                {
                    foreach (var cell in cells)
                    {
                        var style = styles.Get(cell, editable && cell.Editable);
                        var reference = Reference(row, cell.Column);
                        if (cell.Number != null)
                            sb.Append($"<c r=\"{reference}\" s=\"{style}\"><v>{cell.Number.Value.ToString("R", CultureInfo.InvariantCulture)}</v></c>");
                        else if (!string.IsNullOrEmpty(cell.Text))
                            sb.Append($"<c r=\"{reference}\" s=\"{style}\" t=\"s\"><v>{sharedString(cell.Text)}</v></c>");
                        else
                            sb.Append($"<c r=\"{reference}\" s=\"{style}\"/>");

                        // The covered cells of a merged cell take its borders.
                        for (var x = cell.Column + 1; x <= cell.Column + cell.ColumnSpan; x++)
                            sb.Append($"<c r=\"{Reference(row, x)}\" s=\"{style}\"/>");
                    }
                }
                sb.Append("</row>");
            }
            sb.Append("</sheetData>");

            if (settings.RestrictEditing != StiExcel2007RestrictEditing.No)
            {
                sb.Append("<sheetProtection sheet=\"1\" objects=\"1\" scenarios=\"1\"");
                if (!string.IsNullOrEmpty(settings.ProtectionPassword))
                    sb.Append($" password=\"{GetPasswordHash(settings.ProtectionPassword):X4}\"");
                sb.Append("/>");
            }

            var merged = sheet.Cells.Where(c => c.RowSpan > 0 || c.ColumnSpan > 0).ToList();
            if (merged.Count > 0)
            {
                sb.Append($"<mergeCells count=\"{merged.Count}\">");
                foreach (var cell in merged)
                    sb.Append($"<mergeCell ref=\"{Reference(cell.Row, cell.Column)}:{Reference(cell.Row + cell.RowSpan, cell.Column + cell.ColumnSpan)}\"/>");
                sb.Append("</mergeCells>");
            }

            var links = sheet.Cells.Where(c => c.Text != null && !string.IsNullOrWhiteSpace(c.Hyperlink)).ToList();
            if (links.Count > 0)
            {
                sb.Append("<hyperlinks>");
                for (var index = 0; index < links.Count; index++)
                {
                    var link = links[index].Hyperlink.Trim();
                    if (link.StartsWith("#", StringComparison.Ordinal))
                    {
                        sb.Append($"<hyperlink ref=\"{Reference(links[index].Row, links[index].Column)}\" location=\"{StiOpenXmlPackage.Escape(link.Substring(1))}\"/>");
                    }
                    else
                    {
                        rels.Add(Tuple.Create($"rIdLink{index + 1}", "hyperlink", link));
                        sb.Append($"<hyperlink ref=\"{Reference(links[index].Row, links[index].Column)}\" r:id=\"rIdLink{index + 1}\"/>");
                    }
                }
                sb.Append("</hyperlinks>");
            }

            var margins = sheet.Margins;
            sb.Append($"<pageMargins left=\"{F(margins.Left / 100)}\" right=\"{F(margins.Right / 100)}\" top=\"{F(margins.Top / 100)}\" bottom=\"{F(margins.Bottom / 100)}\" header=\"0\" footer=\"0\"/>");

            if (settings.ExportPageBreaks && sheet.PageBreaks.Count > 0)
            {
                sb.Append($"<rowBreaks count=\"{sheet.PageBreaks.Count}\" manualBreakCount=\"{sheet.PageBreaks.Count}\">");
                foreach (var row in sheet.PageBreaks)
                    sb.Append($"<brk id=\"{row}\" max=\"16383\" man=\"1\"/>");
                sb.Append("</rowBreaks>");
            }
            sb.Append("</worksheet>");
            return sb.ToString();
        }

        private static string WriteDrawing(StiExportSheet sheet, List<Tuple<string, string, string>> rels, Func<Bitmap, string> addImage)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
            sb.Append("<xdr:wsDr xmlns:xdr=\"http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" " +
                "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">");
            for (var index = 0; index < sheet.Pictures.Count; index++)
            {
                var picture = sheet.Pictures[index];
                var id = $"rIdImage{index + 1}";
                using (picture.Image)
                    rels.Add(Tuple.Create(id, "image", addImage(picture.Image)));

                sb.Append("<xdr:twoCellAnchor editAs=\"oneCell\">");
                sb.Append($"<xdr:from><xdr:col>{picture.Column}</xdr:col><xdr:colOff>0</xdr:colOff><xdr:row>{picture.Row}</xdr:row><xdr:rowOff>0</xdr:rowOff></xdr:from>");
                sb.Append($"<xdr:to><xdr:col>{picture.Column + picture.ColumnSpan + 1}</xdr:col><xdr:colOff>0</xdr:colOff><xdr:row>{picture.Row + picture.RowSpan + 1}</xdr:row><xdr:rowOff>0</xdr:rowOff></xdr:to>");
                sb.Append($"<xdr:pic><xdr:nvPicPr><xdr:cNvPr id=\"{index + 2}\" name=\"{StiOpenXmlPackage.Escape(picture.Component.Name)}\"/><xdr:cNvPicPr/></xdr:nvPicPr>");
                sb.Append($"<xdr:blipFill><a:blip r:embed=\"{id}\"/><a:stretch><a:fillRect/></a:stretch></xdr:blipFill>");
                sb.Append("<xdr:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"0\" cy=\"0\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></xdr:spPr></xdr:pic>");
                sb.Append("<xdr:clientData/></xdr:twoCellAnchor>");
            }
            sb.Append("</xdr:wsDr>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the reference of the cell (A1, B2…) of the row and column from 0.
        /// </summary>
        internal static string Reference(int row, int column)
        {
            var name = string.Empty;
            for (var value = column + 1; value > 0; value = (value - 1) / 26)
                name = (char)('A' + (value - 1) % 26) + name;
            return name + (row + 1);
        }

        /// <summary>
        /// Returns the hash of the password that protects a sheet (the XOR hash of Excel).
        /// </summary>
        internal static int GetPasswordHash(string password)
        {
            var hash = 0;
            for (var index = password.Length - 1; index >= 0; index--)
            {
                hash = ((hash >> 14) & 0x01) | ((hash << 1) & 0x7FFF);
                hash ^= password[index];
            }
            hash = ((hash >> 14) & 0x01) | ((hash << 1) & 0x7FFF);
            hash ^= password.Length;
            hash ^= 0xCE4B;
            return hash;
        }

        private static string F(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }

        internal static string Rgb(Color color)
        {
            return $"FF{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        /// <summary>
        /// Returns the line of a side of a border in Excel's names.
        /// </summary>
        internal static string GetBorderStyle(StiPenStyle style, double size)
        {
            switch (style)
            {
                case StiPenStyle.None: return null;
                case StiPenStyle.Dash: return size > 1 ? "mediumDashed" : "dashed";
                case StiPenStyle.Dot: return "dotted";
                case StiPenStyle.DashDot: return size > 1 ? "mediumDashDot" : "dashDot";
                case StiPenStyle.DashDotDot: return size > 1 ? "mediumDashDotDot" : "dashDotDot";
                case StiPenStyle.Double: return "double";
                default: return size >= 3 ? "thick" : size > 1 ? "medium" : "thin";
            }
        }
        #endregion

        #region class Styles
        /// <summary>
        /// The fonts, fills, borders, number formats and cell formats of the workbook, each once.
        /// </summary>
        private sealed class Styles
        {
            private readonly bool formatting;
            private readonly List<string> fonts = new List<string> { "<font><sz val=\"10\"/><name val=\"Arial\"/></font>" };
            private readonly List<string> fills = new List<string> { "<fill><patternFill patternType=\"none\"/></fill>", "<fill><patternFill patternType=\"gray125\"/></fill>" };
            private readonly List<string> borders = new List<string> { "<border><left/><right/><top/><bottom/><diagonal/></border>" };
            private readonly List<string> formats = new List<string>();
            private readonly List<string> xfs = new List<string> { "<xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/>" };

            private static int IndexOf(List<string> list, string item)
            {
                var index = list.IndexOf(item);
                if (index >= 0) return index;
                list.Add(item);
                return list.Count - 1;
            }

            public int Get(StiExportSheet.Cell cell, bool unlocked)
            {
                var numFmtId = 0;
                if (cell.NumberFormat != null)
                    numFmtId = 164 + IndexOf(formats, cell.NumberFormat);

                if (!formatting)
                    return IndexOf(xfs, $"<xf numFmtId=\"{numFmtId}\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\" applyNumberFormat=\"1\"{(unlocked ? " applyProtection=\"1\"><protection locked=\"0\"/></xf>" : "/>")}");

                var fontId = 0;
                var font = cell.Font;
                if (font != null)
                {
                    var color = cell.TextColor;
                    fontId = IndexOf(fonts, "<font>" + (font.Bold ? "<b/>" : "") + (font.Italic ? "<i/>" : "") + (font.Strikeout ? "<strike/>" : "") + (font.Underline ? "<u/>" : "") +
                        $"<sz val=\"{F(font.SizeInPoints)}\"/><color rgb=\"{Rgb(color)}\"/><name val=\"{StiOpenXmlPackage.Escape(font.OriginalFontName ?? font.Name)}\"/></font>");
                }

                var fillId = 0;
                var back = cell.BackColor;
                if (back.A > 0)
                    fillId = IndexOf(fills, $"<fill><patternFill patternType=\"solid\"><fgColor rgb=\"{Rgb(back)}\"/><bgColor indexed=\"64\"/></patternFill></fill>");

                var borderId = IndexOf(borders, GetBorder(cell));

                var alignment = new StringBuilder("<alignment");
                switch (cell.HorAlignment)
                {
                    case StiTextHorAlignment.Center: alignment.Append(" horizontal=\"center\""); break;
                    case StiTextHorAlignment.Right: alignment.Append(" horizontal=\"right\""); break;
                    case StiTextHorAlignment.Width: alignment.Append(" horizontal=\"justify\""); break;
                    default: alignment.Append(" horizontal=\"left\""); break;
                }
                alignment.Append(cell.VertAlignment == StiVertAlignment.Center ? " vertical=\"center\"" : cell.VertAlignment == StiVertAlignment.Bottom ? " vertical=\"bottom\"" : " vertical=\"top\"");
                if (cell.WordWrap) alignment.Append(" wrapText=\"1\"");
                var angle = (int)Math.Round(cell.Angle) % 360;
                if (angle < 0) angle += 360;
                if (angle > 0 && angle <= 90) alignment.Append($" textRotation=\"{angle}\"");
                else if (angle >= 270) alignment.Append($" textRotation=\"{90 + 360 - angle}\"");
                alignment.Append("/>");

                var protection = unlocked ? "<protection locked=\"0\"/>" : string.Empty;
                return IndexOf(xfs, $"<xf numFmtId=\"{numFmtId}\" fontId=\"{fontId}\" fillId=\"{fillId}\" borderId=\"{borderId}\" xfId=\"0\" applyNumberFormat=\"1\" applyFont=\"1\" " +
                    $"applyFill=\"1\" applyBorder=\"1\" applyAlignment=\"1\"{(unlocked ? " applyProtection=\"1\"" : string.Empty)}>{alignment}{protection}</xf>");
            }

            private static string GetBorder(StiExportSheet.Cell cell)
            {
                var border = cell.Border;
                if (border == null) return "<border><left/><right/><top/><bottom/><diagonal/></border>";

                string Side(string name, StiBorderSides side)
                {
                    if ((cell.Sides & side) == 0) return $"<{name}/>";
                    Color color;
                    double size;
                    StiPenStyle style;
                    if (border is StiAdvancedBorder advanced)
                    {
                        var sideBorder = side == StiBorderSides.Left ? advanced.LeftSide : side == StiBorderSides.Right ? advanced.RightSide : side == StiBorderSides.Top ? advanced.TopSide : advanced.BottomSide;
                        color = sideBorder.Color;
                        size = sideBorder.Size;
                        style = sideBorder.Style;
                    }
                    else
                    {
                        if ((border.Side & side) == 0) return $"<{name}/>";
                        color = border.Color;
                        size = border.Size;
                        style = border.Style;
                    }
                    var line = GetBorderStyle(style, size);
                    return line == null ? $"<{name}/>" : $"<{name} style=\"{line}\"><color rgb=\"{Rgb(color)}\"/></{name}>";
                }

                return "<border>" + Side("left", StiBorderSides.Left) + Side("right", StiBorderSides.Right) + Side("top", StiBorderSides.Top) + Side("bottom", StiBorderSides.Bottom) + "<diagonal/></border>";
            }

            public string GetXml()
            {
                var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\n");
                sb.Append("<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">");
                if (formats.Count > 0)
                {
                    sb.Append($"<numFmts count=\"{formats.Count}\">");
                    for (var index = 0; index < formats.Count; index++)
                        sb.Append($"<numFmt numFmtId=\"{164 + index}\" formatCode=\"{StiOpenXmlPackage.Escape(formats[index])}\"/>");
                    sb.Append("</numFmts>");
                }
                sb.Append($"<fonts count=\"{fonts.Count}\">{string.Concat(fonts)}</fonts>");
                sb.Append($"<fills count=\"{fills.Count}\">{string.Concat(fills)}</fills>");
                sb.Append($"<borders count=\"{borders.Count}\">{string.Concat(borders)}</borders>");
                sb.Append("<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>");
                sb.Append($"<cellXfs count=\"{xfs.Count}\">{string.Concat(xfs)}</cellXfs>");
                sb.Append("<cellStyles count=\"1\"><cellStyle name=\"Normal\" xfId=\"0\" builtinId=\"0\"/></cellStyles>");
                sb.Append("</styleSheet>");
                return sb.ToString();
            }

            public Styles(bool formatting)
            {
                this.formatting = formatting;
            }
        }
        #endregion
    }
}
