using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.CrossTab.Core;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Renders a cross-tab: the rows of its data source are split by the values of its row and column fields
    /// (sorted as the fields say), the values of its summaries are totalled for each row and column value, with
    /// the totals of the fields that show them (the total of the first row or column is the grand total), and
    /// each cell becomes a copy of its field, placed in the grid of the rendered cross-tab.
    /// </summary>
    public class StiCrossTabV2Builder : StiComponentV2Builder
    {
        #region Methods.Collapsing
        /// <summary>
        /// Returns true when the header is collapsed: the collapsing states of the report hold true for
        /// the name of the header (its collapsing index 0).
        /// </summary>
        public static bool IsCollapsed(StiCrossHeader header)
        {
            var report = header?.Report?.CompiledReport ?? header?.Report;
            var states = report?.InteractionCollapsingStates?[header.Name] as System.Collections.Hashtable;
            return states != null && states[0] is bool collapsed && collapsed;
        }

        /// <summary>
        /// Keeps whether the header is collapsed in the collapsing states of the report.
        /// </summary>
        public static void SetCollapsed(StiCrossHeader header, bool collapsed)
        {
            var report = header?.Report?.CompiledReport ?? header?.Report;
            if (report == null)
                return;

            if (report.InteractionCollapsingStates == null)
                report.InteractionCollapsingStates = new System.Collections.Hashtable();

            var states = report.InteractionCollapsingStates[header.Name] as System.Collections.Hashtable;
            if (states == null)
            {
                states = new System.Collections.Hashtable();
                report.InteractionCollapsingStates[header.Name] = states;
            }
            states[0] = collapsed;
        }
        #endregion

        #region Methods
        public override StiComponent InternalRender(StiComponent masterComp)
        {
            var crossTab = (StiCrossTab)masterComp.Clone();
            RenderCells((StiCrossTab)masterComp, crossTab);
            return crossTab;
        }

        /// <summary>
        /// Puts the cells of the template's cross-tab into the copy (in place of its fields) and sizes it to them.
        /// </summary>
        public static void RenderCells(StiCrossTab template, StiCrossTab copy)
        {
            var rows = template.Components.OfType<StiCrossRow>().ToList();
            var columns = template.Components.OfType<StiCrossColumn>().ToList();
            var summaries = template.Components.OfType<StiCrossSummary>().ToList();
            var sumHeaders = template.Components.OfType<StiCrossSummaryHeader>().ToList();
            var leftToRight = template.SummaryDirection == StiSummaryDirection.LeftToRight;

            // The values of each data row: its row values, column values, display values and summary values.
            var records = new List<Record>();
            var source = template.DataSource;
            if (source != null)
            {
                var position = source.Position;
                for (var index = 0; index < source.Count; index++)
                {
                    source.Position = index;
                    records.Add(new Record
                    {
                        Rows = rows.Select(r => Evaluate(r.Value, template)).ToArray(),
                        RowNames = rows.Select(r => Evaluate(string.IsNullOrEmpty(r.DisplayValue?.Value) ? r.Value : r.DisplayValue, template)).ToArray(),
                        Columns = columns.Select(c => Evaluate(c.Value, template)).ToArray(),
                        ColumnNames = columns.Select(c => Evaluate(string.IsNullOrEmpty(c.DisplayValue?.Value) ? c.Value : c.DisplayValue, template)).ToArray(),
                        Values = summaries.Select(s => Evaluate(s.Value, template)).ToArray()
                    });
                }
                source.Position = position;
            }

            var rowLines = GetLines(records, rows.Cast<StiCrossHeader>().ToList(), r => r.Rows, r => r.RowNames);
            var columnLines = GetLines(records, columns.Cast<StiCrossHeader>().ToList(), r => r.Columns, r => r.ColumnNames);
            var sumCount = Math.Max(1, summaries.Count);
            var showSumHeaders = summaries.Count > 1;

            // The grid: the header columns of the rows, then the data columns (a column for each summary when they
            // are side by side); the header rows of the columns (and of the summaries), then the data rows.
            var headerCols = Math.Max(1, rows.Count);
            var headerRows = Math.Max(1, columns.Count) + (showSumHeaders && leftToRight ? 1 : 0);
            var widths = new List<double>();
            var heights = new List<double>();
            for (var level = 0; level < headerCols; level++)
                widths.Add(rows.Count > level ? rows[level].Width : summaries.FirstOrDefault()?.Width ?? 50);
            if (showSumHeaders && !leftToRight)
                widths.Add(sumHeaders.FirstOrDefault()?.Width ?? summaries[0].Width);
            foreach (var line in columnLines)
            {
                for (var sum = 0; sum < (leftToRight ? sumCount : 1); sum++)
                    widths.Add(summaries.Count > sum ? summaries[sum].Width : columns.Count > 0 ? columns.Last().Width : 50);
            }
            for (var level = 0; level < headerRows; level++)
                heights.Add(columns.Count > level ? columns[level].Height : summaries.FirstOrDefault()?.Height ?? 20);
            foreach (var line in rowLines)
            {
                for (var sum = 0; sum < (leftToRight ? 1 : sumCount); sum++)
                    heights.Add(summaries.Count > sum ? summaries[sum].Height : rows.Count > 0 ? rows.Last().Height : 20);
            }

            copy.Components.Clear();
            var firstDataCol = headerCols + (showSumHeaders && !leftToRight ? 1 : 0);

            // The titles of the rows above their header columns.
            for (var level = 0; level < rows.Count; level++)
            {
                var title = template.Components.OfType<StiCrossTitle>().FirstOrDefault(t => t.TypeOfComponent == "Row:" + rows[level].Name);
                if (title != null)
                    AddCell(copy, title, title.Text?.Value, widths, heights, level, 0, 1, headerRows);
            }

            // The headers of the columns: a value spans the data columns of its lines, a total its own lines.
            for (var index = 0; index < columnLines.Count; index++)
            {
                var line = columnLines[index];
                var col = firstDataCol + index * (leftToRight ? sumCount : 1);
                var span = leftToRight ? sumCount : 1;
                if (line.IsTotal)
                {
                    var total = line.Level < columns.Count ? columns[line.Level].Total as StiCrossField ?? columns[line.Level] : null;
                    AddCell(copy, total, total?.Text?.Value, widths, heights, col, line.Level, span, Math.Max(1, columns.Count) - line.Level);
                }
                else
                {
                    for (var level = 0; level < columns.Count; level++)
                    {
                        if (index > 0 && !columnLines[index - 1].IsTotal && SamePrefix(columnLines[index - 1].Keys, line.Keys, level + 1)) continue;

                        var count = 1;
                        while (index + count < columnLines.Count && !columnLines[index + count].IsTotal && SamePrefix(columnLines[index + count].Keys, line.Keys, level + 1)) count++;
                        AddCell(copy, columns[level], line.Names[level], widths, heights, col, level, span * count, 1);
                    }
                }
                if (showSumHeaders && leftToRight)
                {
                    for (var sum = 0; sum < sumCount; sum++)
                        AddCell(copy, sumHeaders.ElementAtOrDefault(sum) ?? (StiCrossField)summaries[sum], sumHeaders.ElementAtOrDefault(sum)?.Text?.Value ?? summaries[sum].Name, widths, heights, col + sum, headerRows - 1, 1, 1);
                }
            }

            // The headers of the rows and the cells.
            for (var index = 0; index < rowLines.Count; index++)
            {
                var line = rowLines[index];
                var rowIndex = headerRows + index * (leftToRight ? 1 : sumCount);
                var span = leftToRight ? 1 : sumCount;
                if (line.IsTotal)
                {
                    var total = line.Level < rows.Count ? rows[line.Level].Total as StiCrossField ?? rows[line.Level] : null;
                    AddCell(copy, total, total?.Text?.Value, widths, heights, line.Level, rowIndex, Math.Max(1, rows.Count) - line.Level, span);
                }
                else
                {
                    for (var level = 0; level < rows.Count; level++)
                    {
                        if (index > 0 && !rowLines[index - 1].IsTotal && SamePrefix(rowLines[index - 1].Keys, line.Keys, level + 1)) continue;

                        var count = 1;
                        while (index + count < rowLines.Count && !rowLines[index + count].IsTotal && SamePrefix(rowLines[index + count].Keys, line.Keys, level + 1)) count++;
                        AddCell(copy, rows[level], line.Names[level], widths, heights, level, rowIndex, 1, span * count);
                    }
                }
                if (showSumHeaders && !leftToRight)
                {
                    for (var sum = 0; sum < sumCount; sum++)
                        AddCell(copy, sumHeaders.ElementAtOrDefault(sum) ?? (StiCrossField)summaries[sum], sumHeaders.ElementAtOrDefault(sum)?.Text?.Value ?? summaries[sum].Name, widths, heights, headerCols, rowIndex + sum, 1, 1);
                }

                for (var colIndex = 0; colIndex < columnLines.Count; colIndex++)
                {
                    var columnLine = columnLines[colIndex];
                    var cellRecords = records.Where(r => SamePrefix(r.Rows, line.Keys, line.Keys.Length) && SamePrefix(r.Columns, columnLine.Keys, columnLine.Keys.Length)).ToList();
                    for (var sum = 0; sum < summaries.Count; sum++)
                    {
                        var value = Summarize(summaries[sum].Summary, cellRecords.Select(r => r.Values[sum]).ToList());
                        var col = firstDataCol + colIndex * (leftToRight ? sumCount : 1) + (leftToRight ? sum : 0);
                        var cell = AddCell(copy, summaries[sum], null, widths, heights, col, rowIndex + (leftToRight ? 0 : sum), 1, 1);
                        cell.SetText(cell, value, true, null, false);
                        cell.Text = new StiExpression(cell.TextValue ?? string.Empty);
                    }
                }
            }

            copy.Width = widths.Sum();
            copy.Height = heights.Sum();
        }

        /// <summary>
        /// Places the cells of the laid-out grid of the cross-tab (CrossTabInfo.Cross: its widths and heights in the units
        /// of the container), from the start column and row of the parameters, into their container as texts in the look
        /// of their fields, the first at the corner of their destination rectangle. A cell that starts beyond the bounds
        /// is left out; unless ForceNoBreak, the page that holds the container gets the segments that the cells run over.
        /// </summary>
        public void RenderCrossTabUnlimitedBreakable(StiCrossTabParams pars, StiCrossTab crossTab, StiContainer container, RectangleM bounds)
        {
            var cross = crossTab.CrossTabInfo?.Cross;
            if (cross?.Cells == null) return;

            var target = pars.DestinationContainer ?? container;
            var coordX = cross.CoordX;
            var coordY = cross.CoordY;
            var left = pars.DestinationRectangle.Left - (pars.StartColumn < coordX.Length ? coordX[pars.StartColumn] : 0);
            var top = pars.DestinationRectangle.Top - (pars.StartRow < coordY.Length ? coordY[pars.StartRow] : 0);
            decimal right = 0, bottom = 0;

            for (var x = pars.StartColumn; x < cross.Cells.Length; x++)
            for (var y = pars.StartRow; y < cross.Cells[x].Length; y++)
            {
                var cell = cross.Cells[x][y];
                if (cell == null || cell.ParentCell != null && cell.ParentCell != cell) continue;

                var rect = new RectangleM(left + coordX[x], top + coordY[y],
                    cross.Widths.Skip(x).Take(cell.Width).Sum(), cross.Heights.Skip(y).Take(cell.Height).Sum());
                if (rect.Left >= bounds.Right || rect.Top >= bounds.Bottom) continue;

                var text = new StiText(rect.ToRectangleD()) { Text = new StiExpression(cell.Text ?? string.Empty), Page = target.Page };
                var field = cell.Field;
                if (field != null)
                {
                    text.Name = field.Name;
                    text.Border = field.Border?.Clone() as StiBorder;
                    text.Brush = (field.ConditionBrush ?? field.Brush)?.Clone() as StiBrush;
                    text.TextBrush = (field.ConditionTextBrush ?? field.TextBrush)?.Clone() as StiBrush;
                    text.Font = field.Font;
                    text.HorAlignment = field.HorAlignment;
                    text.VertAlignment = field.VertAlignment;
                    text.Margins = field.Margins?.Clone() as StiMargins;
                    text.TextOptions = field.TextOptions;
                }
                target.Components.Add(text);
                right = Math.Max(right, rect.Right);
                bottom = Math.Max(bottom, rect.Bottom);
            }

            var page = target as StiPage;
            for (var parent = target.Parent; page == null && parent != null; parent = parent.Parent) page = parent as StiPage;
            if (pars.ForceNoBreak || page == null || page.Width <= 0 || page.Height <= 0) return;

            page.SegmentPerWidth = Math.Max(page.SegmentPerWidth, (int)Math.Ceiling((double)(target.Left + (double)right) / page.Width));
            page.SegmentPerHeight = Math.Max(page.SegmentPerHeight, (int)Math.Ceiling((double)(target.Top + (double)bottom) / page.Height));
        }

        private class Record
        {
            public object[] Rows;
            public object[] RowNames;
            public object[] Columns;
            public object[] ColumnNames;
            public object[] Values;
        }

        /// <summary>
        /// A line of the rows (or columns): the values of its fields, or a total of the values of a level within the
        /// values of the levels above it.
        /// </summary>
        private class Line
        {
            public object[] Keys;
            public string[] Names;
            public bool IsTotal;
            public int Level;
        }

        /// <summary>
        /// The lines of the fields in their order: the distinct values of the fields sorted level by level, after the
        /// values of a group the total of its inner field (when that field shows it), and the grand total (the total of
        /// the first field) at the end. Without fields there is one line over all the data.
        /// </summary>
        private static List<Line> GetLines(List<Record> records, IList<StiCrossHeader> fields, Func<Record, object[]> keys, Func<Record, object[]> names)
        {
            var lines = new List<Line>();
            if (fields.Count == 0)
            {
                lines.Add(new Line { Keys = new object[0], Names = new string[0] });
                return lines;
            }

            AddLines(lines, records, fields, keys, names, 0);
            if (fields[0].ShowTotal)
                lines.Add(new Line { Keys = new object[0], IsTotal = true, Level = 0 });
            return lines;
        }

        private static void AddLines(List<Line> lines, List<Record> records, IList<StiCrossHeader> fields, Func<Record, object[]> keys, Func<Record, object[]> names, int level)
        {
            var field = fields[level];
            var groups = records.GroupBy(r => keys(r)[level] ?? string.Empty, new ValueComparer()).ToList();
            if (field.SortDirection != StiSortDirection.None)
            {
                Func<IGrouping<object, Record>, object> sortKey = g => field.SortType == StiSortType.ByDisplayValue ? names(g.First())[level] : g.Key;
                groups = (field.SortDirection == StiSortDirection.Desc ? groups.OrderByDescending(sortKey, Comparer<object>.Create(StiDataFilterHelper.CompareValues))
                    : groups.OrderBy(sortKey, Comparer<object>.Create(StiDataFilterHelper.CompareValues))).ToList();
            }

            foreach (var group in groups)
            {
                var groupRecords = group.ToList();
                if (level == fields.Count - 1)
                {
                    lines.Add(new Line
                    {
                        Keys = keys(groupRecords[0]).Take(level + 1).ToArray(),
                        Names = names(groupRecords[0]).Select(n => Convert.ToString(n)).ToArray()
                    });
                }
                else
                {
                    AddLines(lines, groupRecords, fields, keys, names, level + 1);
                    if (fields[level + 1].ShowTotal)
                        lines.Add(new Line { Keys = keys(groupRecords[0]).Take(level + 1).ToArray(), IsTotal = true, Level = level + 1 });
                }
            }
        }

        private static bool SamePrefix(object[] values, object[] keys, int count)
        {
            for (var index = 0; index < count && index < keys.Length; index++)
            {
                if (StiDataFilterHelper.CompareValues(values[index] ?? string.Empty, keys[index] ?? string.Empty) != 0) return false;
            }
            return true;
        }

        private class ValueComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) => StiDataFilterHelper.CompareValues(x, y) == 0;

            public int GetHashCode(object obj) => Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture).GetHashCode();
        }

        private static object Summarize(StiSummaryType type, List<object> values)
        {
            var numbers = values.Where(DecimalHelper.CanConvertToDecimal).Select(DecimalHelper.ConvertToDecimal).ToList();
            if (numbers.Count < values.Count(v => v != null && v != DBNull.Value))
                numbers = values.Where(v => v != null && v != DBNull.Value).Select(DecimalHelper.ConvertToDecimal).ToList();

            switch (type)
            {
                case StiSummaryType.Count:
                    return values.Count;

                case StiSummaryType.CountDistinct:
                    return values.Distinct(new ValueComparer()).Count();

                case StiSummaryType.Average:
                    return numbers.Count == 0 ? 0m : numbers.Average();

                case StiSummaryType.Min:
                    return numbers.Count == 0 ? 0m : numbers.Min();

                case StiSummaryType.Max:
                    return numbers.Count == 0 ? 0m : numbers.Max();

                case StiSummaryType.None:
                    return values.FirstOrDefault();

                default:
                    return numbers.Sum();
            }
        }

        private static object Evaluate(StiExpression expression, StiComponent component)
        {
            var text = expression?.Value?.Trim();
            if (string.IsNullOrEmpty(text)) return null;
            return StiParser.ParseTextValue(text.Contains("{") ? text : "{" + text + "}", component);
        }

        /// <summary>
        /// Adds a copy of the field (a plain text with its look) spanning the cells of the grid, with the text.
        /// </summary>
        private static StiText AddCell(StiCrossTab copy, StiCrossField field, string text, List<double> widths, List<double> heights, int col, int row, int colSpan, int rowSpan)
        {
            var cell = new StiText();
            if (field != null)
            {
                cell.Border = field.Border?.Clone() as StiBorder;
                cell.Brush = field.Brush?.Clone() as StiBrush;
                cell.TextBrush = field.TextBrush?.Clone() as StiBrush;
                cell.Font = field.Font;
                cell.HorAlignment = field.HorAlignment;
                cell.VertAlignment = field.VertAlignment;
                cell.TextFormat = field.TextFormat;
                cell.TextOptions = field.TextOptions;
                cell.Name = field.Name;
            }
            cell.ClientRectangle = new RectangleD(widths.Take(col).Sum(), heights.Take(row).Sum(),
                widths.Skip(col).Take(colSpan).Sum(), heights.Skip(row).Take(rowSpan).Sum());
            cell.Text = new StiExpression(text ?? string.Empty);
            copy.Components.Add(cell);
            return cell;
        }
        #endregion
    }
}
