#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A sheet of a spreadsheet export (Excel, OpenDocument): the pages laid out one under the
    /// other on the rows and columns of the edges of their components; each text a cell (with its
    /// number, when it shows one) spanning the rows and columns it covers, the other components
    /// pictures over their cells.
    /// </summary>
    internal sealed class StiExportSheet
    {
        #region Properties
        public string Name { get; set; }

        /// <summary>
        /// Gets the widths of the columns in hundredths of an inch.
        /// </summary>
        public List<double> Columns { get; } = new List<double>();

        /// <summary>
        /// Gets the heights of the rows in hundredths of an inch.
        /// </summary>
        public List<double> Rows { get; } = new List<double>();

        public List<Cell> Cells { get; } = new List<Cell>();

        public List<Picture> Pictures { get; } = new List<Picture>();

        /// <summary>
        /// Gets the rows at which the pages after the first begin.
        /// </summary>
        public List<int> PageBreaks { get; } = new List<int>();

        /// <summary>
        /// Gets the margins of the first page in hundredths of an inch.
        /// </summary>
        public StiMargins Margins { get; private set; }

        /// <summary>
        /// Gets the page of the sheet (the first one).
        /// </summary>
        public StiPage Page { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Lays the pages out on sheets: one sheet, or a sheet a page with eachPageToSheet; the
        /// components of the bands of the mode, the page headers and footers of the first and last
        /// pages only with onePageHeaderAndFooter; the pictures drawn at the resolution.
        /// </summary>
        public static List<StiExportSheet> Create(List<StiPage> pages, StiDataExportMode mode, bool eachPageToSheet, bool onePageHeaderAndFooter, float resolution,
            Func<int, string> sheetName)
        {
            return Create(pages, mode, eachPageToSheet, onePageHeaderAndFooter, resolution, sheetName, null);
        }

        /// <summary>
        /// Lays the pages out on sheets as Create does, with those components only that include
        /// takes (all when null).
        /// </summary>
        public static List<StiExportSheet> Create(List<StiPage> pages, StiDataExportMode mode, bool eachPageToSheet, bool onePageHeaderAndFooter, float resolution,
            Func<int, string> sheetName, Func<StiComponent, bool> include)
        {
            var sheets = new List<StiExportSheet>();
            var groups = eachPageToSheet ? pages.Select(p => new List<StiPage> { p }).ToList() : new List<List<StiPage>> { pages };
            for (var index = 0; index < groups.Count; index++)
            {
                var sheet = new StiExportSheet { Name = sheetName(index) };
                sheet.Fill(groups[index], mode, onePageHeaderAndFooter, resolution, pages.Count, include);
                sheets.Add(sheet);
            }
            return sheets;
        }

        private void Fill(List<StiPage> pages, StiDataExportMode mode, bool onePageHeaderAndFooter, float resolution, int allPages, Func<StiComponent, bool> include)
        {
            Margins = pages.Count > 0 ? StiExportHelper.GetMargins(pages[0]) : new StiMargins(0, 0, 0, 0);
            Page = pages.FirstOrDefault();

            var components = new List<StiComponent>();
            var places = new List<RectangleD>();
            var pageTops = new List<double>();
            double top = 0, width = 0;
            for (var index = 0; index < pages.Count; index++)
            {
                var page = pages[index];
                pageTops.Add(top);
                double bottom = 0;
                foreach (var comp in StiExportHelper.GetComponents(page))
                {
                    var band = StiExportDataTable.GetBand(comp) ?? comp as StiBand;
                    if (onePageHeaderAndFooter && allPages > 1)
                    {
                        if (band is StiPageHeaderBand && page != pages.First() || band is StiPageFooterBand && page != pages.Last()) continue;
                    }
                    if (mode != StiDataExportMode.AllBands)
                    {
                        if (band == null || (mode & StiExportDataTable.GetKind(band)) == 0) continue;
                    }
                    if (!IsShown(comp) || (include != null && !include(comp))) continue;

                    var rect = StiExportHelper.GetRect(comp);
                    if (rect.Width <= 0 || rect.Height <= 0) continue;
                    components.Add(comp);
                    places.Add(new RectangleD(rect.Left, rect.Top + top, rect.Width, rect.Height));
                    bottom = Math.Max(bottom, rect.Bottom);
                    width = Math.Max(width, rect.Right);
                }
                top += bottom;
            }

            var matrix = new StiMatrix(components, places, width, top, 1, pageTops);
            for (var x = 1; x < matrix.CoordX.Count; x++) Columns.Add(matrix.CoordX[x] - matrix.CoordX[x - 1]);
            for (var y = 1; y < matrix.CoordY.Count; y++) Rows.Add(matrix.CoordY[y] - matrix.CoordY[y - 1]);
            foreach (var pageTop in pageTops.Skip(1))
            {
                var row = matrix.CoordY.IndexOf(pageTop);
                if (row > 0) PageBreaks.Add(row);
            }

            if (Rows.Count == 0 || Columns.Count == 0) return;
            var done = new HashSet<StiComponent>();
            for (var y = 0; y < Rows.Count; y++)
            {
                for (var x = 0; x < Columns.Count; x++)
                {
                    var matrixCell = matrix.Cells[y, x];
                    if (matrixCell == null) continue;

                    var comp = matrixCell.Component;
                    var text = comp is StiContainer ? null : StiExportHelper.GetText(comp);
                    if (comp is StiContainer || text != null || comp is StiText)
                    {
                        var cell = new Cell
                        {
                            Row = y,
                            Column = x,
                            RowSpan = matrixCell.Height,
                            ColumnSpan = matrixCell.Width,
                            Component = comp,
                            Sides = matrixCell.Sides,
                            Text = done.Add(comp) ? text : null
                        };
                        if (cell.Text != null && comp is StiText textComp)
                            SetNumber(cell, textComp);
                        Cells.Add(cell);
                    }
                    else if (done.Add(comp))
                    {
                        var image = StiExportHelper.GetImage(comp, resolution);
                        if (image != null)
                            Pictures.Add(new Picture { Row = y, Column = x, RowSpan = matrixCell.Height, ColumnSpan = matrixCell.Width, Image = image, Component = comp });
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the component shows anything: a container shows its background or
        /// border only.
        /// </summary>
        private static bool IsShown(StiComponent comp)
        {
            if (!(comp is StiContainer)) return true;

            var border = StiExportHelper.GetBorder(comp);
            return StiExportHelper.GetBackColor(comp).A > 0 || (border != null && border.Style != StiPenStyle.None && border.Side != StiBorderSides.None);
        }

        /// <summary>
        /// Gives the cell the number that its text shows (with the percent sign, the group
        /// separators and the decimals of the text as its format); a text that is no number stays
        /// a text.
        /// </summary>
        private static void SetNumber(Cell cell, StiText text)
        {
            var value = cell.Text.Trim();
            if (value.Length == 0 || value.Length > 30) return;

            var culture = CultureInfo.CurrentCulture;
            var percent = value.EndsWith("%", StringComparison.Ordinal);
            if (percent) value = value.Substring(0, value.Length - 1).Trim();

            if (!decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, culture, out var number)
                && !decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                return;

            var separator = culture.NumberFormat.NumberDecimalSeparator;
            var decimalsAt = value.LastIndexOf(separator, StringComparison.Ordinal);
            var decimals = decimalsAt >= 0 ? value.Length - decimalsAt - separator.Length : 0;
            var group = culture.NumberFormat.NumberGroupSeparator;
            var grouped = group.Length > 0 && group != separator && value.Contains(group);

            var format = (grouped ? "#,##0" : "0") + (decimals > 0 ? "." + new string('0', decimals) : string.Empty) + (percent ? "%" : string.Empty);
            cell.Number = (double)(percent ? number / 100 : number);
            cell.NumberFormat = format == "0" ? null : format;
        }
        #endregion

        #region class Cell
        internal sealed class Cell
        {
            public int Row { get; set; }

            public int Column { get; set; }

            /// <summary>
            /// Gets or sets the count of the rows that the cell covers more than one.
            /// </summary>
            public int RowSpan { get; set; }

            /// <summary>
            /// Gets or sets the count of the columns that the cell covers more than one.
            /// </summary>
            public int ColumnSpan { get; set; }

            public StiComponent Component { get; set; }

            /// <summary>
            /// Gets or sets the text of the cell; null for a cell that shows no text (a background
            /// or the rest of a component shown in another cell).
            /// </summary>
            public string Text { get; set; }

            /// <summary>
            /// Gets or sets the number that the text shows; null when it shows none.
            /// </summary>
            public double? Number { get; set; }

            /// <summary>
            /// Gets or sets the format of the number (Excel's codes); null for the general format.
            /// </summary>
            public string NumberFormat { get; set; }

            /// <summary>
            /// Gets or sets the sides of the component that the cell lies on.
            /// </summary>
            public StiBorderSides Sides { get; set; }

            public Font Font => (Component as StiText)?.Font;

            public Color TextColor => Component is StiText text ? StiBrush.ToColor(text.TextBrush) : Color.Black;

            public Color BackColor => StiExportHelper.GetBackColor(Component);

            public StiBorder Border => StiExportHelper.GetBorder(Component);

            public StiTextHorAlignment HorAlignment => (Component as StiText)?.HorAlignment ?? StiTextHorAlignment.Left;

            public StiVertAlignment VertAlignment => (Component as StiText)?.VertAlignment ?? StiVertAlignment.Top;

            public bool WordWrap => (Component as StiText)?.WordWrap ?? false;

            public float Angle => (Component as StiText)?.Angle ?? 0;

            public bool Editable => (Component as StiSimpleText)?.Editable ?? false;

            public string Hyperlink => Component?.HyperlinkValue?.ToString();
        }
        #endregion

        #region class Picture
        internal sealed class Picture
        {
            public int Row { get; set; }

            public int Column { get; set; }

            public int RowSpan { get; set; }

            public int ColumnSpan { get; set; }

            public Bitmap Image { get; set; }

            public StiComponent Component { get; set; }
        }
        #endregion
    }
}
