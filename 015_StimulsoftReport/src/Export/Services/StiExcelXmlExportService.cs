#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// Exports the rendered pages to the XML spreadsheet of Excel 2003 (SpreadsheetML): a
    /// worksheet of each sheet of StiExportSheet with its columns, rows, merged cells, numbers and
    /// the styles of the cells; pictures are not part of the format.
    /// </summary>
    public class StiExcelXmlExportService : StiExcelExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ExcelXml;

        public override string DefaultExtension => "xml";

        public override int Position => 42;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeExcelXmlFile");

        public override string GetFilter()
        {
            return GetFileFilter("ExcelXmlFiles", "*.xml");
        }
        #endregion

        #region Methods.Virtual
        protected override StiExcelExportSettings CreateSettings()
        {
            return new StiExcelXmlExportSettings();
        }

        protected override StiExcelType GetExcelType(StiExcelExportSettings settings)
        {
            return StiExcelType.ExcelXml;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the sheets as an XML spreadsheet to the stream.
        /// </summary>
        internal static void WriteWorkbook(StiReport report, List<StiExportSheet> sheets, Stream stream, StiExcelExportSettings settings)
        {
            var styles = new List<string>();
            var body = new StringBuilder();
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var protect = settings.RestrictEditing != StiExcel2007RestrictEditing.No;

            foreach (var sheet in sheets)
            {
                var name = sheet.Name;
                for (var number = 2; !names.Add(name); number++)
                    name = sheet.Name + " " + number;

                body.Append($"<Worksheet ss:Name=\"{StiOpenXmlPackage.Escape(name)}\"{(protect ? " ss:Protected=\"1\"" : string.Empty)}>");
                body.Append($"<Table ss:ExpandedColumnCount=\"{Math.Max(1, sheet.Columns.Count)}\" ss:ExpandedRowCount=\"{Math.Max(1, sheet.Rows.Count)}\">");
                foreach (var width in sheet.Columns)
                    body.Append($"<Column ss:Width=\"{F(width * 0.72)}\"/>");

                var byRow = sheet.Cells.GroupBy(c => c.Row).ToDictionary(g => g.Key, g => g.OrderBy(c => c.Column).ToList());
                for (var row = 0; row < sheet.Rows.Count; row++)
                {
                    body.Append($"<Row ss:Index=\"{row + 1}\" ss:Height=\"{F(sheet.Rows[row] * 0.72)}\">");
                    if (byRow.TryGetValue(row, out var cells))
                    {
                        foreach (var cell in cells)
                        {
                            var style = GetStyle(cell, settings.ExportObjectFormatting, protect && settings.RestrictEditing == StiExcel2007RestrictEditing.ExceptEditableFields && cell.Editable);
                            var styleIndex = styles.IndexOf(style);
                            if (styleIndex < 0)
                            {
                                styles.Add(style);
                                styleIndex = styles.Count - 1;
                            }

                            body.Append($"<Cell ss:Index=\"{cell.Column + 1}\" ss:StyleID=\"s{styleIndex + 1}\"");
                            if (cell.ColumnSpan > 0) body.Append($" ss:MergeAcross=\"{cell.ColumnSpan}\"");
                            if (cell.RowSpan > 0) body.Append($" ss:MergeDown=\"{cell.RowSpan}\"");
                            var link = cell.Text != null ? cell.Hyperlink : null;
                            if (!string.IsNullOrWhiteSpace(link)) body.Append($" ss:HRef=\"{StiOpenXmlPackage.Escape(link.Trim())}\"");
                            body.Append('>');
                            if (cell.Number != null)
                                body.Append($"<Data ss:Type=\"Number\">{cell.Number.Value.ToString("R", CultureInfo.InvariantCulture)}</Data>");
                            else if (!string.IsNullOrEmpty(cell.Text))
                                body.Append($"<Data ss:Type=\"String\">{StiOpenXmlPackage.Escape(cell.Text).Replace("\r\n", "&#10;").Replace("\n", "&#10;")}</Data>");
                            body.Append("</Cell>");
                        }
                    }
                    body.Append("</Row>");
                }
                body.Append("</Table>");

                body.Append("<WorksheetOptions xmlns=\"urn:schemas-microsoft-com:office:excel\">");
                var margins = sheet.Margins;
                body.Append($"<PageSetup><PageMargins x:Bottom=\"{F(margins.Bottom / 100)}\" x:Left=\"{F(margins.Left / 100)}\" x:Right=\"{F(margins.Right / 100)}\" x:Top=\"{F(margins.Top / 100)}\"/></PageSetup>");
                body.Append("<DoNotDisplayGridlines/>");
                if (protect) body.Append("<ProtectObjects>True</ProtectObjects><ProtectScenarios>True</ProtectScenarios>");
                body.Append("</WorksheetOptions>");
                if (settings.ExportPageBreaks && sheet.PageBreaks.Count > 0)
                {
                    body.Append("<PageBreaks xmlns=\"urn:schemas-microsoft-com:office:excel\"><RowBreaks>");
                    foreach (var row in sheet.PageBreaks)
                        body.Append($"<RowBreak><Row>{row}</Row></RowBreak>");
                    body.Append("</RowBreaks></PageBreaks>");
                }
                body.Append("</Worksheet>");
            }

            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" " +
                "xmlns:x=\"urn:schemas-microsoft-com:office:excel\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:html=\"http://www.w3.org/TR/REC-html40\">");
            var title = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;
            sb.Append($"<DocumentProperties xmlns=\"urn:schemas-microsoft-com:office:office\"><Title>{StiOpenXmlPackage.Escape(title)}</Title><Author>{StiOpenXmlPackage.Escape(report.ReportAuthor)}</Author>" +
                $"<LastAuthor>{StiOpenXmlPackage.Escape(settings.LastModifiedString)}</LastAuthor><Created>{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ssZ}</Created>" +
                $"<Company>{StiOpenXmlPackage.Escape(settings.CompanyString)}</Company></DocumentProperties>");
            sb.Append("<Styles><Style ss:ID=\"Default\" ss:Name=\"Normal\"><Font ss:FontName=\"Arial\" ss:Size=\"10\"/></Style>");
            for (var index = 0; index < styles.Count; index++)
                sb.Append($"<Style ss:ID=\"s{index + 1}\">{styles[index]}</Style>");
            sb.Append("</Styles>");
            sb.Append(body);
            sb.Append("</Workbook>");

            var bytes = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string GetStyle(StiExportSheet.Cell cell, bool formatting, bool unlocked)
        {
            var sb = new StringBuilder();
            if (formatting)
            {
                var horizontal = cell.HorAlignment == StiTextHorAlignment.Center ? "Center" : cell.HorAlignment == StiTextHorAlignment.Right ? "Right" :
                    cell.HorAlignment == StiTextHorAlignment.Width ? "Justify" : "Left";
                var vertical = cell.VertAlignment == StiVertAlignment.Center ? "Center" : cell.VertAlignment == StiVertAlignment.Bottom ? "Bottom" : "Top";
                sb.Append($"<Alignment ss:Horizontal=\"{horizontal}\" ss:Vertical=\"{vertical}\"{(cell.WordWrap ? " ss:WrapText=\"1\"" : string.Empty)}" +
                    $"{(cell.Angle != 0 ? $" ss:Rotate=\"{(int)cell.Angle}\"" : string.Empty)}/>");

                var border = cell.Border;
                if (border != null)
                {
                    sb.Append("<Borders>");
                    foreach (var side in new[] { StiBorderSides.Left, StiBorderSides.Top, StiBorderSides.Right, StiBorderSides.Bottom })
                    {
                        if ((cell.Sides & side) == 0) continue;
                        var sideBorder = border is StiAdvancedBorder advanced
                            ? (side == StiBorderSides.Left ? advanced.LeftSide : side == StiBorderSides.Right ? advanced.RightSide : side == StiBorderSides.Top ? advanced.TopSide : advanced.BottomSide)
                            : (border.Side & side) != 0 ? new StiBorderSide(border.Color, border.Size, border.Style) : null;
                        if (sideBorder == null || sideBorder.Style == StiPenStyle.None) continue;

                        var line = sideBorder.Style == StiPenStyle.Dash ? "Dash" : sideBorder.Style == StiPenStyle.Dot ? "Dot" : sideBorder.Style == StiPenStyle.DashDot ? "DashDot" :
                            sideBorder.Style == StiPenStyle.DashDotDot ? "DashDotDot" : sideBorder.Style == StiPenStyle.Double ? "Double" : "Continuous";
                        var weight = sideBorder.Size >= 3 ? 3 : sideBorder.Size > 1 ? 2 : 1;
                        sb.Append($"<Border ss:Position=\"{side}\" ss:LineStyle=\"{line}\" ss:Weight=\"{weight}\" ss:Color=\"{Color(sideBorder.Color)}\"/>");
                    }
                    sb.Append("</Borders>");
                }

                var font = cell.Font;
                if (font != null)
                {
                    sb.Append($"<Font ss:FontName=\"{StiOpenXmlPackage.Escape(font.OriginalFontName ?? font.Name)}\" ss:Size=\"{F(font.SizeInPoints)}\" ss:Color=\"{Color(cell.TextColor)}\"" +
                        $"{(font.Bold ? " ss:Bold=\"1\"" : string.Empty)}{(font.Italic ? " ss:Italic=\"1\"" : string.Empty)}{(font.Underline ? " ss:Underline=\"Single\"" : string.Empty)}" +
                        $"{(font.Strikeout ? " ss:StrikeThrough=\"1\"" : string.Empty)}/>");
                }

                var back = cell.BackColor;
                if (back.A > 0) sb.Append($"<Interior ss:Color=\"{Color(back)}\" ss:Pattern=\"Solid\"/>");
            }
            if (cell.NumberFormat != null) sb.Append($"<NumberFormat ss:Format=\"{StiOpenXmlPackage.Escape(cell.NumberFormat)}\"/>");
            if (unlocked) sb.Append("<Protection ss:Protected=\"0\"/>");
            return sb.ToString();
        }

        private static string Color(Color color)
        {
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private static string F(double value)
        {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
