using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Data grid that keeps the DataTable it shows so blank rows can be appended to it.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataGrid : DataGrid, IStiWpfV3Control
    {
        private DataTable table;

        public StiDataGrid()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDataGrid;
        }

        public void SetDataTable(DataTable table)
        {
            this.table = table;
            // Binds to the table's default view; a null table throws here before DataContext is
            // changed, though the field is already set.
            this.DataContext = table.DefaultView;
        }

        /// <summary>
        /// Pads the table to at least rowsLimit rows; does nothing if no table is set or it already
        /// has that many, and never removes rows.
        /// </summary>
        public void AddNewEmptyRowsUpTo(int rowsLimit)
        {
            if (table == null)
                return;
            while (table.Rows.Count < rowsLimit)
                AddNewEmptyRow();
        }

        /// <summary>
        /// Returns null without adding anything when no table is set.
        /// </summary>
        public DataRow AddNewEmptyRow()
        {
            var row = NewEmptyRow();
            if (row != null)
                table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Builds a detached row whose value-type columns hold their default, e.g. 0 for int and
        /// false for bool, and reference-type columns hold DBNull.
        /// </summary>
        public DataRow NewEmptyRow()
        {
            if (table == null)
                return null;

            var row = table.NewRow();
            foreach (DataColumn col in table.Columns)
            {
                // For reference types null is stored as DBNull; whether the table accepts it depends
                // on each column's AllowDBNull and type rules.
                row[col.ColumnName] = col.DataType.IsValueType ? Activator.CreateInstance(col.DataType) : DBNull.Value;
            }
            return row;
        }
    }

    public static class StiDataGridSizeHelper
    {
        #region Thickness

        /// <summary>
        /// Only right and bottom edges are drawn, so adjacent headers share one scaled line instead
        /// of doubling it.
        /// </summary>
        public static Thickness ColumnHeaderBorderThickness =>
            new Thickness(0.0, 0.0, Base.StiScaleUI.ScaleThickness, Base.StiScaleUI.ScaleThickness);

        public static Thickness RowHeaderBorderThickness =>
            new Thickness(0.0, Base.StiScaleUI.ScaleThickness, Base.StiScaleUI.ScaleThickness, Base.StiScaleUI.ScaleThickness);

        #endregion Thickness
    }
}
