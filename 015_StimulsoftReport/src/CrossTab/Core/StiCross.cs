using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Stimulsoft.Report.Components;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// The grid of the cells of a cross-tab in the designer: each field of the cross-tab stands in a cell (Fields maps the
    /// field to the Point of its cell: column, row) and may span several columns and rows; the widths of the columns and
    /// the heights of the rows are in the units of the report.
    /// </summary>
    public class StiCross
    {
        #region Fields
        private string[,] texts;
        private Size[,] spans;
        private Font[,] fonts;
        private StiUnit unit;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the cells of the fields: the field is the key, the Point of its cell (column, row) the value.
        /// </summary>
        public Hashtable Fields { get; } = new Hashtable();

        /// <summary>
        /// Gets the widths of the columns of the grid, in the units of the report.
        /// </summary>
        public decimal[] Widths { get; set; }

        /// <summary>
        /// Gets the heights of the rows of the grid, in the units of the report.
        /// </summary>
        public decimal[] Heights { get; set; }

        /// <summary>
        /// Gets the left of each column (the widths of the columns before it), from the widths as they are now.
        /// </summary>
        public decimal[] CoordX => Coords(Widths);

        /// <summary>
        /// Gets the top of each row (the heights of the rows before it), from the heights as they are now.
        /// </summary>
        public decimal[] CoordY => Coords(Heights);

        /// <summary>
        /// Gets or sets whether the sizes were converted to hundredths of inch (by the dashboards' pivot export).
        /// </summary>
        public bool SizesConverted { get; set; }

        /// <summary>
        /// Gets or sets the widest a column may grow when the grid sizes itself, in the units of the report.
        /// </summary>
        public decimal MaxWidth { get; set; }

        /// <summary>
        /// Gets or sets the highest a row may grow when the grid sizes itself, in the units of the report.
        /// </summary>
        public decimal MaxHeight { get; set; }
        #endregion

        #region Methods
        private static decimal[] Coords(decimal[] sizes)
        {
            if (sizes == null) return null;
            var coords = new decimal[sizes.Length];
            for (var index = 1; index < sizes.Length; index++) coords[index] = coords[index - 1] + sizes[index - 1];
            return coords;
        }

        /// <summary>
        /// Puts the field in the cell at the column x and the row y, spanning the given columns and rows.
        /// </summary>
        public void AddField(StiCrossField field, int x, int y, int spanX, int spanY)
        {
            Fields[field] = new Point(x, y);
            spans[x, y] = new Size(Math.Max(1, spanX), Math.Max(1, spanY));
            fonts[x, y] = field.Font;
            texts[x, y] = field.CellText;
        }

        /// <summary>
        /// Sets the text that the cell at the column x and the row y shows.
        /// </summary>
        public void SetTextOfCell(int x, int y, string text)
        {
            texts[x, y] = text;
        }

        /// <summary>
        /// Returns the rectangle of the cell at the column x and the row y (with its span), in the units of the report.
        /// </summary>
        public RectangleM GetCellRect(int x, int y)
        {
            var span = spans[x, y].IsEmpty ? new Size(1, 1) : spans[x, y];
            decimal left = 0, top = 0, width = 0, height = 0;
            for (var index = 0; index < x; index++) left += Widths[index];
            for (var index = 0; index < y; index++) top += Heights[index];
            for (var index = x; index < x + span.Width; index++) width += Widths[index];
            for (var index = y; index < y + span.Height; index++) height += Heights[index];
            return new RectangleM(left, top, width, height);
        }

        /// <summary>
        /// Sizes the columns and rows of the grid to the texts of their cells (in the fonts of their fields), no more
        /// than MaxWidth and MaxHeight; a cell that spans several columns or rows widens the last of them when the
        /// others leave its text too little room.
        /// </summary>
        public void DoAutoSize()
        {
            if (Cells != null) TakeCells();

            var colCount = Widths.Length;
            var rowCount = Heights.Length;
            var sizes = new SizeF[colCount, rowCount];

            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                for (var x = 0; x < colCount; x++)
                for (var y = 0; y < rowCount; y++)
                {
                    if (spans[x, y].IsEmpty) continue;

                    var font = fonts[x, y] ?? SystemFonts.DefaultFont;
                    var text = string.IsNullOrEmpty(texts[x, y]) ? " " : texts[x, y];
                    var size = g.MeasureString(text, font);
                    var margins = (Cells?[x][y].Field as Components.StiText)?.Margins;
                    if (margins != null) size += new SizeF((float)(margins.Left + margins.Right), (float)(margins.Top + margins.Bottom));

                    // Pixels to hundredths of inch, with a margin of four hundredths each side, then to report units.
                    sizes[x, y] = new SizeF(
                        (float)unit.ConvertFromHInches(size.Width * 100 / g.DpiX + 8),
                        (float)unit.ConvertFromHInches(size.Height * 100 / g.DpiY + 4));
                }
            }

            for (var x = 0; x < colCount; x++) Widths[x] = 0;
            for (var y = 0; y < rowCount; y++) Heights[y] = 0;

            // Single cells first, then the spanning ones.
            for (var pass = 0; pass < 2; pass++)
            {
                for (var x = 0; x < colCount; x++)
                for (var y = 0; y < rowCount; y++)
                {
                    var span = spans[x, y];
                    if (span.IsEmpty) continue;

                    if ((span.Width == 1) == (pass == 0))
                    {
                        decimal width = 0;
                        for (var index = x; index < x + span.Width - 1; index++) width += Widths[index];
                        var last = x + span.Width - 1;
                        Widths[last] = Math.Max(Widths[last], (decimal)sizes[x, y].Width - width);
                    }
                    if ((span.Height == 1) == (pass == 0))
                    {
                        decimal height = 0;
                        for (var index = y; index < y + span.Height - 1; index++) height += Heights[index];
                        var last = y + span.Height - 1;
                        Heights[last] = Math.Max(Heights[last], (decimal)sizes[x, y].Height - height);
                    }
                }
            }

            for (var x = 0; x < colCount; x++)
                if (MaxWidth > 0) Widths[x] = Math.Min(Widths[x], MaxWidth);

            for (var y = 0; y < rowCount; y++)
                if (MaxHeight > 0) Heights[y] = Math.Min(Heights[y], MaxHeight);
        }
        #endregion

        #region Grid over data
        /// <summary>
        /// Gets the cells of the grid after Init or Create: Cells[column][row].
        /// </summary>
        public StiCell[][] Cells { get; set; }

        public bool DesignTime { get; set; }

        public bool IsPivot { get; set; }

        public bool AlignToGrid { get; set; } = true;

        public StiComponentsCollection ColFields { get; set; }

        public StiComponentsCollection RowFields { get; set; }

        public StiComponentsCollection SumFields { get; set; }

        public StiComponentsCollection SumHeaderFields { get; set; }

        public StiComponentsCollection ColTitleFields { get; set; }

        public StiComponentsCollection RowTitleFields { get; set; }

        public StiCrossTitle LeftCrossTitle { get; set; }

        public StiCrossTitle RightCrossTitle { get; set; }

        public StiCrossTitle SummaryCrossTitle { get; set; }

        public StiCrossTab CrossTab { get; set; }

        /// <summary>
        /// Gets the report of the last Create.
        /// </summary>
        public StiReport Report { get; private set; }

        /// <summary>
        /// Makes an empty grid of the given columns and rows, with a blank cell in each.
        /// </summary>
        public void Init(int colCount, int rowCount)
        {
            Fields.Clear();
            Widths = new decimal[colCount];
            Heights = new decimal[rowCount];
            texts = new string[colCount, rowCount];
            spans = new Size[colCount, rowCount];
            fonts = new Font[colCount, rowCount];
            Cells = new StiCell[colCount][];
            for (var x = 0; x < colCount; x++)
            {
                Cells[x] = new StiCell[rowCount];
                for (var y = 0; y < rowCount; y++)
                {
                    var cell = new StiCell();
                    cell.ParentCell = cell;
                    Cells[x][y] = cell;
                }
            }
        }

        /// <summary>
        /// Lays the grid out over the rows of the table, whose columns are named after the fields (a header's shown value
        /// in "Display__" and its name): the row headers at the left, the column headers at the top, the summaries of each
        /// pair of groups in the body, with a total after the groups of each header that shows its total.
        /// </summary>
        public void Create(DataTable table, StiReport report, StiSummaryDirection direction, string emptyValue)
        {
            this.Report = report;
            if (report != null) this.unit = report.Unit;

            var rowFields = (RowFields?.Cast<StiCrossRow>() ?? Enumerable.Empty<StiCrossRow>()).ToList();
            var colFields = (ColFields?.Cast<StiCrossColumn>() ?? Enumerable.Empty<StiCrossColumn>()).ToList();
            var sumFields = (SumFields?.Cast<StiCrossSummary>() ?? Enumerable.Empty<StiCrossSummary>()).ToList();
            var rows = table.Rows.Cast<DataRow>().ToList();

            var rowKeys = new List<GroupKey>();
            MakeKeys(rows, rowFields.Cast<StiCrossHeader>().ToList(), 0, new object[0], null, rowKeys);
            var colKeys = new List<GroupKey>();
            MakeKeys(rows, colFields.Cast<StiCrossHeader>().ToList(), 0, new object[0], null, colKeys);

            var sumCount = Math.Max(1, sumFields.Count);
            var upToDown = direction == StiSummaryDirection.UpToDown;
            var rowHeaderCols = Math.Max(1, rowFields.Count) + (sumCount > 1 && upToDown ? 1 : 0);
            var colHeaderRows = colFields.Count + (rowFields.Count > 0 || colFields.Count == 0 ? 1 : 0) + (sumCount > 1 && !upToDown ? 1 : 0);
            var dataCols = colKeys.Count * (upToDown ? 1 : sumCount);
            var dataRows = rowKeys.Count * (upToDown ? sumCount : 1);

            Init(rowHeaderCols + dataCols, colHeaderRows + dataRows);

            // The corner: the titles of the row headers over them.
            for (var index = 0; index < rowFields.Count; index++)
            {
                var title = RowTitleFields?.Cast<StiCrossTitle>().FirstOrDefault(t => t.TypeOfComponent == "Row:" + rowFields[index].Name);
                if (title != null) SetCell(index, colHeaderRows - 1, 1, 1, title, title.CellText, StiCellType.Field);
            }

            // Column headers and their totals.
            for (var index = 0; index < colKeys.Count; index++)
            {
                var key = colKeys[index];
                var x = rowHeaderCols + index * (upToDown ? 1 : sumCount);
                var width = upToDown ? 1 : sumCount;
                var level = key.Values.Length - 1;
                if (colFields.Count == 0)
                {
                    if (SummaryCrossTitle != null) SetCell(x, 0, width, 1, SummaryCrossTitle, SummaryCrossTitle.CellText, StiCellType.ColHeader);
                }
                else if (key.IsTotal)
                {
                    level = key.Values.Length;
                    var total = colFields[level].Total as StiCrossField ?? colFields[level];
                    var cell = SetCell(x, level, width, colFields.Count - level, total, total.CellText, StiCellType.ColTotal);
                    cell.Level = level;
                    cell.ParentGuid = key.ParentGuid;
                    cell.Guid = System.Guid.NewGuid().ToString();
                }
                else
                {
                    var cell = SetCell(x, level, width, 1, colFields[level], key.Text, StiCellType.ColHeader);
                    cell.Value = key.Values[level];
                    cell.Level = level;
                    cell.Guid = key.Guid;
                    cell.ParentGuid = key.ParentGuid;
                    if (!key.IsLast)
                        for (var span = index + 1; span < colKeys.Count && colKeys[span].StartsWith(key); span++)
                            Cells[x][level].Width = (span - index + 1) * width;
                    SpanCell(Cells[x][level]);
                }
                if (!upToDown && sumCount > 1)
                    for (var sum = 0; sum < sumCount; sum++)
                        SetCell(x + sum, colHeaderRows - 1, 1, 1, SumHeader(sum), SumHeader(sum)?.CellText, StiCellType.SumHeader);
            }

            // Row headers and their totals.
            for (var index = 0; index < rowKeys.Count; index++)
            {
                var key = rowKeys[index];
                var y = colHeaderRows + index * (upToDown ? sumCount : 1);
                var height = upToDown ? sumCount : 1;
                if (rowFields.Count == 0)
                {
                    if (SummaryCrossTitle != null) SetCell(0, y, 1, height, SummaryCrossTitle, SummaryCrossTitle.CellText, StiCellType.Header);
                }
                else if (key.IsTotal)
                {
                    var level = key.Values.Length;
                    var total = rowFields[level].Total as StiCrossField ?? rowFields[level];
                    var cell = SetCell(level, y, rowFields.Count - level, height, total, total.CellText, StiCellType.RowTotal);
                    cell.Level = level;
                    cell.Guid = System.Guid.NewGuid().ToString();
                    cell.ParentGuid = key.ParentGuid;
                }
                else
                {
                    var level = key.Values.Length - 1;
                    var cell = SetCell(level, y, 1, height, rowFields[level], key.Text, StiCellType.Header);
                    cell.Value = key.Values[level];
                    cell.Level = level;
                    cell.Guid = key.Guid;
                    cell.ParentGuid = key.ParentGuid;
                    if (!key.IsLast)
                        for (var span = index + 1; span < rowKeys.Count && rowKeys[span].StartsWith(key); span++)
                            cell.Height = (span - index + 1) * height;
                    SpanCell(cell);
                }
                if (upToDown && sumCount > 1)
                    for (var sum = 0; sum < sumCount; sum++)
                        SetCell(rowHeaderCols - 1, y + sum, 1, 1, SumHeader(sum), SumHeader(sum)?.CellText, StiCellType.SumHeader);
            }

            // The body: the summaries of the rows that fall in both groups.
            for (var r = 0; r < rowKeys.Count; r++)
            for (var c = 0; c < colKeys.Count; c++)
            {
                var inGroups = rows.Where(row => rowKeys[r].Holds(row, rowFields) && colKeys[c].Holds(row, colFields)).ToList();
                for (var sum = 0; sum < sumFields.Count; sum++)
                {
                    var field = sumFields[sum];
                    var x = rowHeaderCols + c * (upToDown ? 1 : sumCount) + (upToDown ? 0 : sum);
                    var y = colHeaderRows + r * (upToDown ? sumCount : 1) + (upToDown ? sum : 0);
                    var value = Summarize(inGroups.Select(row => row[field.Name]), field.Summary);
                    var text = value == null ? emptyValue : field.TextFormat != null ? field.TextFormat.Format(value) : value.ToString();
                    var cell = SetCell(x, y, 1, 1, field, text, StiCellType.Field);
                    cell.Value = value;
                    cell.IsCrossSummary = true;
                    cell.IsNegativeColor = value is decimal number && number < 0;
                }
            }
        }

        private StiCrossSummaryHeader SumHeader(int index)
        {
            return SumHeaderFields != null && index < SumHeaderFields.Count ? SumHeaderFields[index] as StiCrossSummaryHeader : null;
        }

        private StiCell SetCell(int x, int y, int width, int height, StiCrossField field, string text, StiCellType type)
        {
            var cell = Cells[x][y];
            cell.Field = field;
            cell.Text = text;
            cell.CellType = type;
            cell.Width = width;
            cell.Height = height;
            SpanCell(cell);
            if (field != null) Fields[field] = new Point(x, y);
            return cell;
        }

        /// <summary>
        /// Points the cells that the span of the given cell covers to it.
        /// </summary>
        private void SpanCell(StiCell cell)
        {
            for (var x = 0; x < Cells.Length; x++)
            for (var y = 0; y < Cells[x].Length; y++)
            {
                if (Cells[x][y] != cell) continue;
                for (var dx = 0; dx < cell.Width; dx++)
                for (var dy = 0; dy < cell.Height; dy++)
                    if ((dx > 0 || dy > 0) && x + dx < Cells.Length && y + dy < Cells[x].Length)
                        Cells[x + dx][y + dy].ParentCell = cell;
                return;
            }
        }

        private void TakeCells()
        {
            for (var x = 0; x < Cells.Length; x++)
            for (var y = 0; y < Cells[x].Length; y++)
            {
                var cell = Cells[x][y];
                var own = cell.ParentCell == cell || cell.ParentCell == null;
                texts[x, y] = own ? cell.Text : null;
                spans[x, y] = own ? new Size(Math.Min(cell.Width, Cells.Length - x), Math.Min(cell.Height, Cells[x].Length - y)) : Size.Empty;
                fonts[x, y] = cell.Field?.Font;
            }
        }

        private static object Summarize(IEnumerable<object> values, StiSummaryType type)
        {
            var list = values.Where(v => v != null && v != DBNull.Value).ToList();
            if (type == StiSummaryType.Count) return (decimal)list.Count;
            if (type == StiSummaryType.CountDistinct) return (decimal)list.Distinct().Count();
            if (type == StiSummaryType.None) return list.FirstOrDefault();
            var numbers = list.Select(v => decimal.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? (decimal?)d : null)
                .Where(d => d != null).Select(d => d.Value).ToList();
            if (numbers.Count == 0) return type == StiSummaryType.Sum ? 0m : null;
            switch (type)
            {
                case StiSummaryType.Average: return numbers.Average();
                case StiSummaryType.Min: return numbers.Min();
                case StiSummaryType.Max: return numbers.Max();
                default: return numbers.Sum();
            }
        }

        /// <summary>
        /// Lists the groups of the headers from the level on, depth first, each followed by its groups under it, and the
        /// total of the level after them when the header shows its total.
        /// </summary>
        private static void MakeKeys(List<DataRow> rows, List<StiCrossHeader> fields, int level, object[] prefix, string parentGuid, List<GroupKey> keys)
        {
            if (level >= fields.Count)
            {
                if (level == 0) keys.Add(new GroupKey { Values = prefix, IsTotal = false, IsLast = true });
                return;
            }

            var field = fields[level];
            var groups = rows.GroupBy(row => row[field.Name] is DBNull ? null : row[field.Name]).ToList();
            var sorted = field.SortDirection == StiSortDirection.None ? groups
                : groups.OrderBy(g => g.Key as IComparable ?? g.Key?.ToString(), Comparer<IComparable>.Create(CompareValues)).ToList();
            if (field.SortDirection == StiSortDirection.Desc) sorted.Reverse();

            foreach (var group in sorted)
            {
                var values = prefix.Concat(new[] { group.Key }).ToArray();
                var display = group.First()[("Display__" + field.Name)];
                var key = new GroupKey
                {
                    Values = values, Guid = System.Guid.NewGuid().ToString(), ParentGuid = parentGuid,
                    Text = display == null || display is DBNull ? group.Key?.ToString() : display.ToString(), IsLast = level == fields.Count - 1
                };
                keys.Add(key);
                MakeKeys(group.ToList(), fields, level + 1, values, key.Guid, keys);
            }

            if (field.IsTotalVisible)
                keys.Add(new GroupKey { Values = prefix, IsTotal = true, ParentGuid = parentGuid });
        }

        private static int CompareValues(IComparable a, IComparable b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a.GetType() == b.GetType()) return a.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// A group of the headers: the values of the headers down to its level (a total: down to the level above it).
        /// </summary>
        private class GroupKey
        {
            public object[] Values;
            public bool IsTotal;
            public bool IsLast;
            public string Text;
            public string Guid;
            public string ParentGuid;

            public bool StartsWith(GroupKey key)
            {
                if (Values.Length < key.Values.Length || (IsTotal && Values.Length == key.Values.Length)) return false;
                for (var index = 0; index < key.Values.Length; index++)
                    if (!Equals(Values[index], key.Values[index])) return false;
                return true;
            }

            public bool Holds(DataRow row, IEnumerable<StiCrossHeader> fields)
            {
                var index = 0;
                foreach (var field in fields)
                {
                    if (index >= Values.Length) break;
                    var value = row[field.Name] is DBNull ? null : row[field.Name];
                    if (!Equals(value, Values[index++])) return false;
                }
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Makes a grid without cells: Init or Create lays them out (the unit is that of the report of Create, else hundredths of inch).
        /// </summary>
        public StiCross()
        {
            this.unit = StiUnit.HundredthsOfInch;
        }

        /// <summary>
        /// Makes an empty grid of the given columns and rows; the unit is that of the report, in which the grid sizes itself.
        /// </summary>
        public StiCross(int colCount, int rowCount, StiUnit unit)
        {
            this.unit = unit;
            Widths = new decimal[colCount];
            Heights = new decimal[rowCount];
            texts = new string[colCount, rowCount];
            spans = new Size[colCount, rowCount];
            fonts = new Font[colCount, rowCount];
        }
    }
}
