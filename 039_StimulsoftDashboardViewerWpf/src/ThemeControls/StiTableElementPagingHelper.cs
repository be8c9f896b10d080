using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    /// <summary>
    /// Sorts the rows of a table element's view by the user's sorts and cuts them into pages.
    /// </summary>
    internal static class StiTableElementPagingHelper
    {
        /// <summary>
        /// The table's rows ordered by the sorts; the keys name the table's columns in their order.
        /// </summary>
        public static DataTable GetSortedTable(DataTable table, List<string> keys, List<StiDataSortRule> sorts)
        {
            var sort = string.Join(", ", (sorts ?? new List<StiDataSortRule>())
                .Where(s => s.Direction != StiDataSortDirection.None && keys.IndexOf(s.Key) >= 0 && keys.IndexOf(s.Key) < table.Columns.Count)
                .Select(s => $"[{table.Columns[keys.IndexOf(s.Key)].ColumnName}] {(s.Direction == StiDataSortDirection.Ascending ? "ASC" : "DESC")}"));
            if (sort.Length == 0) return table;

            var view = new DataView(table) { Sort = sort };
            return view.ToTable();
        }

        public static int GetNumberOfPages(int rowCount, int rowsPerPage)
        {
            return Math.Max(1, (rowCount + rowsPerPage - 1) / rowsPerPage);
        }

        public static DataTable GetTableForCurrentPage(DataTable table, int rowsPerPage, int pageIndex)
        {
            var page = table.Clone();
            foreach (var row in table.Rows.Cast<DataRow>().Skip(pageIndex * rowsPerPage).Take(rowsPerPage))
                page.ImportRow(row);
            return page;
        }
    }
}
