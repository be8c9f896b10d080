using System;
using System.Data;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Fits the columns of a data grid to their headers and cells.
    /// </summary>
    public static class StiTableSizer
    {
        #region Methods
        /// <summary>
        /// Sizes each column to its header and its displayed cells (all cells with allCells), no wider
        /// than MaxColumnWidth; with fill the columns stretch to the grid's width when they are narrower.
        /// A given table without rows sizes the columns by their headers alone.
        /// </summary>
        public static void MakeAutoSize(DataGridView grid, bool allCells, bool fill, DataTable table)
        {
            if (grid == null || grid.ColumnCount == 0)
                return;

            var mode = table != null && table.Rows.Count == 0
                ? DataGridViewAutoSizeColumnsMode.ColumnHeader
                : allCells ? DataGridViewAutoSizeColumnsMode.AllCells : DataGridViewAutoSizeColumnsMode.DisplayedCells;

            grid.AutoResizeColumns(mode);

            var width = 0;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                column.Width = Math.Min(column.Width, MaxColumnWidth);
                width += column.Width;
            }

            if (fill && width < grid.ClientSize.Width)
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }
        #endregion

        #region Fields
        public const int MaxColumnWidth = 300;
        #endregion
    }
}
