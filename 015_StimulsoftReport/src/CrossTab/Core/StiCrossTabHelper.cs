using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// Lays the fields of a cross-tab out in the grid that its designers show: the main titles on top (the left title
    /// over the rows, the right title over the columns), the column headers under the right title, each spanning the
    /// headers and totals of the levels under it with its total beside it, the row headers on the left in the same way
    /// with their titles above them, the summaries where the row and column headers meet, and the summary headers
    /// beside the innermost headers of the direction of the summaries.
    /// </summary>
    public static class StiCrossTabHelper
    {
        #region Methods
        /// <summary>
        /// Builds the grid (crossTab.CrossTabInfo.Cross) of the fields of the cross-tab.
        /// </summary>
        public static void BuildCross(StiCrossTab crossTab, bool designTime)
        {
            var fields = crossTab.Components.OfType<StiCrossField>().ToList();
            var rows = fields.OfType<StiCrossRow>().ToList();
            var columns = fields.OfType<StiCrossColumn>().ToList();
            var summaries = fields.OfType<StiCrossSummary>().ToList();
            var sumHeaders = fields.OfType<StiCrossSummaryHeader>().ToList();
            var titles = fields.OfType<StiCrossTitle>().ToList();
            var leftToRight = crossTab.SummaryDirection == StiSummaryDirection.LeftToRight;

            // The cells of a value of the innermost headers: a column for each summary side by side, or a row for each.
            var unitWidth = leftToRight ? Math.Max(1, summaries.Count) : 1;
            var unitHeight = leftToRight ? 1 : Math.Max(1, summaries.Count);
            var sumHeadersAcross = sumHeaders.Count > 0 && leftToRight;
            var sumHeadersDown = sumHeaders.Count > 0 && !leftToRight;

            var leftWidth = Math.Max(1, rows.Count + (sumHeadersDown ? 1 : 0));
            var topHeight = Math.Max(1, columns.Count + (sumHeadersAcross ? 1 : 0));
            var dataWidth = unitWidth * (columns.Count + 1);
            var dataHeight = unitHeight * (rows.Count + 1);
            var x0 = leftWidth;
            var y0 = 1 + topHeight;

            var cross = new StiCross(x0 + dataWidth, y0 + dataHeight, crossTab.Report.Unit);
            crossTab.CrossTabInfo.Cross = cross;

            foreach (var title in titles)
            {
                if (title.TypeOfComponent.StartsWith("LeftTitle", StringComparison.InvariantCulture))
                    cross.AddField(title, 0, 0, leftWidth, 1);

                else if (title.TypeOfComponent.StartsWith("RightTitle", StringComparison.InvariantCulture))
                    cross.AddField(title, x0, 0, dataWidth, 1);

                else if (title.TypeOfComponent.StartsWith("SummaryTitle", StringComparison.InvariantCulture))
                {
                    if (columns.Count == 0)
                        cross.AddField(title, x0, 1, dataWidth, topHeight);
                    else if (rows.Count == 0)
                        cross.AddField(title, 0, y0, leftWidth, dataHeight);
                }
                else if (title.TypeOfComponent.StartsWith("Row:", StringComparison.InvariantCulture))
                {
                    var level = rows.FindIndex(r => "Row:" + r.Name == title.TypeOfComponent);
                    if (level >= 0)
                        cross.AddField(title, level, 1, 1, topHeight);
                }
                else if (title.TypeOfComponent.StartsWith("Col:", StringComparison.InvariantCulture))
                {
                    var level = columns.FindIndex(c => "Col:" + c.Name == title.TypeOfComponent);
                    if (level >= 0)
                        cross.AddField(title, 0, 1 + level, leftWidth, 1);
                }
            }

            // Column headers: level j spans the headers and totals under it; its total stands beside it down to the last level.
            for (var level = 0; level < columns.Count; level++)
            {
                var count = columns.Count - level;
                cross.AddField(columns[level], x0, 1 + level, unitWidth * count, 1);

                var total = columns[level].Total;
                if (total != null)
                    cross.AddField(total, x0 + unitWidth * count, 1 + level, unitWidth, count);
            }

            for (var level = 0; level < rows.Count; level++)
            {
                var count = rows.Count - level;
                cross.AddField(rows[level], level, y0, 1, unitHeight * count);

                var total = rows[level].Total;
                if (total != null)
                    cross.AddField(total, level, y0 + unitHeight * count, count, unitHeight);
            }

            for (var index = 0; index < sumHeaders.Count; index++)
            {
                if (sumHeadersAcross)
                    cross.AddField(sumHeaders[index], x0 + index, 1 + columns.Count, 1, 1);
                else
                    cross.AddField(sumHeaders[index], rows.Count, y0 + index, 1, 1);
            }

            for (var index = 0; index < summaries.Count; index++)
            {
                if (leftToRight)
                    cross.AddField(summaries[index], x0 + index, y0, 1, 1);
                else
                    cross.AddField(summaries[index], x0, y0 + index, 1, 1);
            }
        }

        /// <summary>
        /// Returns the rectangle of the cell at the column x and the row y of the grid of the cross-tab, in the units of
        /// its report.
        /// </summary>
        /// <summary>
        /// Mirrors the grid of the cross-tab left to right: the first column becomes the last, a cell that spans
        /// columns starts where its span ended.
        /// </summary>
        public static void MakeRightToLeft(StiCrossTab crossTab)
        {
            var cells = crossTab.CrossTabInfo.Cross?.Cells;
            if (cells == null) return;
            var count = cells.Length;
            var mirrored = new StiCell[count][];
            for (var x = 0; x < count; x++) mirrored[x] = new StiCell[cells[x].Length];
            for (var x = 0; x < count; x++)
            for (var y = 0; y < cells[x].Length; y++)
            {
                var cell = cells[x][y];
                if (cell.ParentCell != cell) continue;
                var left = count - x - cell.Width;
                for (var dx = 0; dx < cell.Width; dx++)
                for (var dy = 0; dy < cell.Height; dy++)
                    mirrored[left + dx][y + dy] = dx == 0 && dy == 0 ? cell : new StiCell { ParentCell = cell };
            }
            for (var x = 0; x < count; x++)
            {
                for (var y = 0; y < cells[x].Length; y++) cells[x][y] = mirrored[x][y] ?? new StiCell();
            }
            System.Array.Reverse(crossTab.CrossTabInfo.Cross.Widths);
        }

        public static RectangleM GetCellRect(StiCrossTab crossTab, int x, int y)
        {
            return crossTab.CrossTabInfo.Cross.GetCellRect(x, y);
        }
        #endregion
    }
}
