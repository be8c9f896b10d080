/*
 * Tracks a selected column index and row index per table in two static dictionaries keyed by the
 * table's Key string. Selecting a column clears the row entry and selecting a row clears the
 * column entry, while SelectCell sets both. Callers can therefore tell a whole-column, whole-row
 * or single-cell selection apart by which getter returns null. Entries last until ResetSelection
 * clears both.
 */
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.App
{
    public static class StiTableUISelectionHelper
    {
        #region Fields
        private static readonly Dictionary<string, int> tableKeyToSelectedColumn = new Dictionary<string, int>();
        private static readonly Dictionary<string, int> tableKeyToSelectedRow = new Dictionary<string, int>();
        #endregion

        #region Properties
        #endregion

        #region Methods
        public static void SelectColumn(IStiTableUI table, int columnIndex)
        {
            var key = GetKey(table);
            tableKeyToSelectedColumn[key] = columnIndex;
            // Removing the row marks a whole-column selection. For example, SelectCell(t, 2, 5)
            // then SelectColumn(t, 3) leaves column 3 and no row.
            tableKeyToSelectedRow.Remove(key);
        }

        public static void SelectRow(IStiTableUI table, int rowIndex)
        {
            var key = GetKey(table);
            tableKeyToSelectedRow[key] = rowIndex;
            tableKeyToSelectedColumn.Remove(key);
        }

        public static void SelectCell(IStiTableUI table, int columnIndex, int rowIndex)
        {
            var key = GetKey(table);
            tableKeyToSelectedColumn[key] = columnIndex;
            tableKeyToSelectedRow[key] = rowIndex;
        }

        public static int? GetSelectedColumn(IStiTableUI table)
        {
            // A null table yields null here, while the Select methods do not check for null.
            if (table == null)
                return null;

            if (!tableKeyToSelectedColumn.TryGetValue(GetKey(table), out var columnIndex))
                return null;

            return columnIndex;
        }

        public static int? GetSelectedRow(IStiTableUI table)
        {
            if (table == null)
                return null;

            if (!tableKeyToSelectedRow.TryGetValue(GetKey(table), out var rowIndex))
                return null;

            return rowIndex;
        }

        public static void ResetSelection(IStiTableUI table)
        {
            if (table == null)
                return;

            var key = GetKey(table);
            tableKeyToSelectedColumn.Remove(key);
            tableKeyToSelectedRow.Remove(key);
        }

        private static string GetKey(IStiTableUI table)
        {
            // Assigning the key back to the table keeps both dictionaries indexed by the same
            // string for that table.
            table.Key = Base.StiKeyHelper.GetOrGeneratedKey(table.Key);

            return table.Key;
        }
        #endregion
    }
}
