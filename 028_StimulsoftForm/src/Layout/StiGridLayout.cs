/*
 * Lays out child items on a grid of rows and columns that grows on demand. Add records each item
 * and files it under the cell where its span ends. Measuring resets all track sizes and measures
 * every item, then sizes columns and rows in ascending order of their ending cells, so the tracks
 * an item spans before its last are already sized. Arranging remeasures and fits the track sizes
 * to the available space, either by stretching one track, by shrinking from the end, or by
 * splitting by shares. It then gives each item a rectangle based on its alignment and margins.
 */
using Stimulsoft.Form.Layout.Grid;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Layout
{
    public class StiGridLayout : IStiLayout, IStiLayoutItem
    {
        /// <summary>
        /// Items in the order they were added; arranging visits them in this order.
        /// </summary>
        private readonly List<StiGridLayoutItem> gridItems = new List<StiGridLayoutItem>();

        private readonly List<StiGridRow> gridRows = new List<StiGridRow>();
        
        private readonly List<StiGridColumn> gridColumns = new List<StiGridColumn>();

        /// <summary>
        /// Index of items by the cell where their span ends, read by MeasureImpl.
        /// </summary>
        private readonly StiGridEndingCellsCollection endingCells = new StiGridEndingCellsCollection();

        /// <summary>
        /// Both axes default to putting surplus space into the last row or column.
        /// </summary>
        private StiGridStretchOptions rowStretch = StiGridStretchOptions.StretchLast;

        private StiGridStretchOptions columnStretch = StiGridStretchOptions.StretchLast;

        public StiPadding Margin { get; set; } = new StiPadding(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero);

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiSizeD Measure()
        {
            return MeasureImpl();
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            ArrangeImpl(availableSpace);
        }

        public StiGridLayout(int rows, int columns)
        {
            // Clamping keeps at least one row and one column, which the stretching code indexes
            // into.
            rows = Math.Max(rows, 1);

            columns = Math.Max(columns, 1);

            EnsureGridSize(rows, columns);
        }

        public StiGridLayout() : this(1, 1)
        {
        }

        public StiGridStretchOptions ColumnStretchOptions
        {
            get
            {
                return columnStretch;
            }

            set
            {
                // Grows the grid so the column index named by the options exists before they are
                // stored; the row count stays as it is.
                EnsureGridSize(gridRows.Count, value.IndexOfItemToStretch + 1);

                columnStretch = value;
            }
        }

        public StiGridStretchOptions RowStretchOptions
        {
            get
            {
                return rowStretch;
            }

            set
            {
                EnsureGridSize(value.IndexOfItemToStretch + 1, gridColumns.Count);

                rowStretch = value;
            }
        }

        /// <summary>
        /// Row and column are zero-based. The grid grows so that every spanned cell exists.
        /// </summary>
        public void Add(IStiLayoutItem newItem, int row, int column, int rowSpan = 1, int columnSpan = 1)
        {
            // Grows rows to row + rowSpan and columns to column + columnSpan, so row 1 with span 2
            // needs three rows.
            EnsureGridSize(row + rowSpan, column + columnSpan);

            StiGridLayoutItem newGridItem = new StiGridLayoutItem(newItem, row, column, rowSpan, columnSpan);

            gridItems.Add(newGridItem);

            // Filing the item under its end cell lets MeasureImpl size the item's last column only
            // after the columns before it.
            endingCells[newGridItem.RowSpanEnd, newGridItem.ColumnSpanEnd].ItemsEndingInThisCell.Add(newGridItem);
        }

        public void SetRowMinHeight(int rowIndex, decimal rowMinHeight)
        {
            // The setters for minimum sizes and shares grow the grid first so the index is valid,
            // leaving the other axis untouched.
            EnsureGridSize(rowIndex + 1, gridColumns.Count);

            gridRows[rowIndex].MinHeight = rowMinHeight;
        }

        public void SetColumnMinWidth(int columnIndex, decimal columnMinWidth)
        {
            EnsureGridSize(gridRows.Count, columnIndex + 1);

            gridColumns[columnIndex].MinWidth = columnMinWidth;
        }

        public void SetRowHeightShare(int rowIndex, decimal rowHeightShare)
        {
            EnsureGridSize(rowIndex + 1, gridColumns.Count);

            gridRows[rowIndex].HeightShare = rowHeightShare;
        }

        public void SetColumnWidthShare(int columnIndex, decimal columnWidthShare)
        {
            EnsureGridSize(gridRows.Count, columnIndex + 1);

            gridColumns[columnIndex].WidthShare = columnWidthShare;
        }

        /// <summary>
        /// Only adds rows and columns; counts at or below the current size leave the grid
        /// unchanged.
        /// </summary>
        private void EnsureGridSize(int rowCount, int columnCount)
        {
            int rowsToAdd = rowCount - gridRows.Count;

            int columnsToAdd = columnCount - gridColumns.Count;

            for (int i = 0; i < rowsToAdd; i++)
            {
                gridRows.Add(new StiGridRow());
            }

            for (int i = 0; i < columnsToAdd; i++)
            {
                gridColumns.Add(new StiGridColumn());
            }
        }

        /// <summary>
        /// Widths and heights start from zero on each call, and each new width is the larger of
        /// the current value and the need, so sizes from an earlier arrange do not carry over.
        /// </summary>
        private StiSizeD MeasureImpl()
        {
            // Items are measured first so RequiredSize is current before any track is sized.
            gridItems.ForEach(item => item.Measure());

            gridColumns.ForEach(c => c.Width = decimal.Zero);

            gridRows.ForEach(r => r.Height = decimal.Zero);

            // Ending cells come in ascending column order, so for an item spanning several
            // columns, every column but its last already has its final width.
            foreach (StiGridEndingCell cellWithEndingColumn in endingCells.ByColumns)
            {
                decimal columnsWidth = gridColumns[cellWithEndingColumn.Column].MinWidth;

                foreach (StiGridLayoutItem endingItem in cellWithEndingColumn.ItemsEndingInThisCell)
                {
                    // The width the item needs beyond the spanned columns before its last goes to
                    // the last column: a required width of 150 over columns 0 and 1, with column 0
                    // at 60, asks 90 of column 1. A result below the minimum width is ignored.
                    decimal skippedWidth = gridColumns.Skip(endingItem.Column).Take(endingItem.ColumnSpan - 1).Sum(c => c.Width);

                    decimal requiredColumnWidth = endingItem.RequiredSize.Width - skippedWidth;

                    columnsWidth = Math.Max(columnsWidth, requiredColumnWidth);
                }

                // A column can have several ending cells, one per row, so the largest requirement
                // across them is kept.
                gridColumns[cellWithEndingColumn.Column].Width = Math.Max(gridColumns[cellWithEndingColumn.Column].Width, columnsWidth);
            }

            foreach (StiGridEndingCell cellWithEndingRow in endingCells.ByRows)
            {
                decimal rowsHeight = gridRows[cellWithEndingRow.Row].MinHeight;

                foreach (var endingItem in cellWithEndingRow.ItemsEndingInThisCell)
                {
                    // Rows follow the same rule as columns, in ascending row order.
                    decimal skippedHeight = gridRows.Skip(endingItem.Row).Take(endingItem.RowSpan - 1).Sum(r => r.Height);

                    decimal requiredRowHeight = endingItem.RequiredSize.Height - skippedHeight;

                    rowsHeight = Math.Max(rowsHeight, requiredRowHeight);
                }

                gridRows[cellWithEndingRow.Row].Height = Math.Max(gridRows[cellWithEndingRow.Row].Height, rowsHeight);
            }

            // The desired size is the sum of all column widths by the sum of all row heights.
            return new StiSizeD(gridColumns.Sum(c => c.Width), gridRows.Sum(r => r.Height));
        }

        private void ArrangeImpl(StiRectangleD availableSpace)
        {
            // Remeasuring makes the track sizes start from the current item sizes rather than
            // those of an earlier arrange.
            StiSizeD gridSize = MeasureImpl();

            CalculateColumnWidth(availableSpace.Width, gridSize.Width);

            CalculateRowHeight(availableSpace.Height, gridSize.Height);

            foreach (StiGridLayoutItem item in gridItems)
            {
                // An item's cell area is the sum of the widths and heights of the tracks it spans.
                decimal itemColumnsWidth = gridColumns.Skip(item.Column).Take(item.ColumnSpan).Sum(c => c.Width);

                decimal itemRowsHeight = gridRows.Skip(item.Row).Take(item.RowSpan).Sum(r => r.Height);

                StiSizeD finalSize = CalculateItemSize(item, itemColumnsWidth, itemRowsHeight);

                StiSizeD position = CalculateItemPosition(item, availableSpace.X, availableSpace.Y, itemColumnsWidth, itemRowsHeight, finalSize.Width, finalSize.Height);

                // position carries X in Width and Y in Height.
                item.Arrange(new StiRectangleD(position.Width, position.Height, finalSize.Width, finalSize.Height));
            }
        }

        private void CalculateColumnWidth(decimal availableWidth, decimal measuredWidth)
        {
            // Proportional mode ignores measured and minimum widths, so 300 available with shares
            // 1 and 2 gives widths 100 and 200.
            if (ColumnStretchOptions == StiGridStretchOptions.ProportionalStretching)
            {
                decimal allShares = gridColumns.Sum(c => c.WidthShare);

                decimal oneShareWidth = availableWidth / allShares;

                gridColumns.ForEach(c => c.Width = c.WidthShare * oneShareWidth);

                return;
            }

            // Otherwise the difference from the measured width decides whether one column grows or
            // columns shrink.
            decimal availableSpace = availableWidth - measuredWidth;

            if (availableSpace >= 0)
            {
                // All surplus goes to one column: the last one for StretchLast, otherwise the
                // index from the options, which the setter made sure exists.
                int columnToStretch = ColumnStretchOptions == StiGridStretchOptions.StretchLast ? gridColumns.Count - 1 : ColumnStretchOptions.IndexOfItemToStretch;

                gridColumns[columnToStretch].Width += availableSpace;
            }
            else
            {
                // Shrinking takes from the last column first and moves left: widths 50 and 80 with
                // 100 available lose 30 from the last column, giving 50 and 50. A larger shortfall
                // empties the last column and continues with the one before it.
                decimal maxWidthToTake = -availableSpace;

                int columnIndexToTakeFrom = gridColumns.Count - 1;

                while (maxWidthToTake > decimal.Zero)
                {
                    decimal widthTaken = Math.Min(maxWidthToTake, gridColumns[columnIndexToTakeFrom].Width);

                    gridColumns[columnIndexToTakeFrom].Width -= widthTaken;

                    maxWidthToTake -= widthTaken;

                    columnIndexToTakeFrom -= 1;
                }
            }
        }

        private void CalculateRowHeight(decimal availableHeight, decimal measuredHeight)
        {
            // Row heights follow the same three cases as column widths.
            if (RowStretchOptions == StiGridStretchOptions.ProportionalStretching)
            {
                decimal allShares = gridRows.Sum(r => r.HeightShare);

                decimal oneShareHeight = availableHeight / allShares;

                gridRows.ForEach(r => r.Height = r.HeightShare * oneShareHeight);

                return;
            }

            decimal availableSpace = availableHeight - measuredHeight;

            if (availableSpace >= 0)
            {
                int rowToStretch = RowStretchOptions == StiGridStretchOptions.StretchLast ? gridRows.Count - 1 : RowStretchOptions.IndexOfItemToStretch;

                gridRows[rowToStretch].Height += availableSpace;
            }
            else
            {
                var maxHeightToTake = -availableSpace;

                var rowIndexToTakeFrom = gridRows.Count - 1;

                while (maxHeightToTake > decimal.Zero)
                {
                    var heightTaken = Math.Min(maxHeightToTake, gridRows[rowIndexToTakeFrom].Height);

                    gridRows[rowIndexToTakeFrom].Height -= heightTaken;

                    maxHeightToTake -= heightTaken;

                    rowIndexToTakeFrom -= 1;
                }
            }
        }

        private StiSizeD CalculateItemSize(StiGridLayoutItem item, decimal itemColumnsWidth, decimal itemRowsHeight)
        {
            decimal finalItemWidth;

            decimal finalItemHeight;

            // The space left for the item is its cell area minus its margins, never below zero.
            decimal maxAvailableItemWidth = Math.Max(decimal.Zero, itemColumnsWidth - item.Margin.Left - item.Margin.Right);

            decimal maxAvailableItemHeight = Math.Max(decimal.Zero, itemRowsHeight - item.Margin.Top - item.Margin.Bottom);

            // Stretch fills that space; other alignments use the measured size, capped by that
            // space.
            if (item.HorizontalAlignment == StiLayoutHorizontalAlignment.Stretch)
            {
                finalItemWidth = maxAvailableItemWidth;
            }
            else
            {
                finalItemWidth = Math.Min(item.MeasuredSize.Width, maxAvailableItemWidth);
            }

            if (item.VerticalAlignment == StiLayoutVerticalAlignment.Stretch)
            {
                finalItemHeight = maxAvailableItemHeight;
            }
            else
            {
                finalItemHeight = Math.Min(item.MeasuredSize.Height, maxAvailableItemHeight);
            }

            return new StiSizeD(finalItemWidth, finalItemHeight);
        }

        private StiSizeD CalculateItemPosition(StiGridLayoutItem item, decimal gridStartX, decimal gridStartY, decimal itemColumnsWidth, decimal itemRowsHeight, decimal itemFinalWidth, decimal itemFinalHeight)
        {
            // The item's cell starts after the widths of all columns before it and the heights of
            // all rows above it.
            decimal finalX = gridStartX + gridColumns.Take(item.Column).Sum(c => c.Width);

            decimal finalY = gridStartY + gridRows.Take(item.Row).Sum(r => r.Height);

            if (item.HorizontalAlignment == StiLayoutHorizontalAlignment.Right)
            {
                // Right alignment puts the item's right edge at the cell's right edge minus the
                // right margin.
                finalX += (itemColumnsWidth - itemFinalWidth) - item.Margin.Right;
            }
            else if (item.HorizontalAlignment == StiLayoutHorizontalAlignment.Center)
            {
                // Centering places the margin-inclusive box in the middle of the cell: a cell
                // width of 100, an item width of 40, a left margin of 10 and a right margin of 0
                // give 10 + 50 - 25 = 35, so the box spans 25 to 75.
                finalX += item.Margin.Left + (itemColumnsWidth / 2) - ((itemFinalWidth + item.Margin.Left + item.Margin.Right) / 2);
            }
            else
            {
                // Every other value, such as Stretch, offsets by the left margin only.
                finalX += item.Margin.Left;
            }

            // The vertical position uses the same rules with the top and bottom margins.
            if (item.VerticalAlignment == StiLayoutVerticalAlignment.Bottom)
            {
                finalY += (itemRowsHeight - itemFinalHeight) - item.Margin.Bottom;
            }
            else if (item.VerticalAlignment == StiLayoutVerticalAlignment.Center)
            {
                finalY += item.Margin.Top + (itemRowsHeight / 2) - ((itemFinalHeight + item.Margin.Top + item.Margin.Bottom) / 2);
            }
            else
            {
                finalY += item.Margin.Top;
            }

            return new StiSizeD(finalX, finalY);
        }
    }
}
