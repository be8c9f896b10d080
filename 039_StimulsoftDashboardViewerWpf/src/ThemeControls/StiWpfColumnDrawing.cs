/*
 * Pairs a table column with the .NET type of its data and carries viewer-side layout state for
 * that column.
 */
using Stimulsoft.Dashboard.Components.Table;
using System;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    public sealed class StiWpfColumnDrawing
    {
        // Determines whether the column is visible or not
        public bool Visible { get; set; } = true;

        public StiWpfColumnDrawing(StiTableColumn column, Type columnType)
        {
            Column = column;
            ColumnType = columnType;
        }

        public StiTableColumn Column { get; }

        public Type ColumnType { get; }

        public bool ChangeVisibleState { get; set; }

        /// <summary>
        /// Index of this column's value in a row's Objs array; each cell reads its value with it.
        /// </summary>
        public int GlobalColumnIndex { get; set; }
    }
}
