using System.Collections.Generic;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Changes the sorting of a data band (its Sort: "ASC" or "DESC" followed by the parts of a column path)
    /// when a viewer sorts by a column.
    /// </summary>
    public static class StiSortHelper
    {
        /// <summary>
        /// Returns the sorting with the column (a path like "Relation.Column") added at its end in the direction.
        /// </summary>
        public static string[] AddColumnToSorting(string[] sort, string column, bool ascending)
        {
            var list = new List<string>(sort ?? new string[0]);
            list.Add(ascending ? "ASC" : "DESC");
            list.AddRange(column.Split('.'));
            return list.ToArray();
        }

        /// <summary>
        /// Returns the index of the column among the sorted columns, -1 when the sorting does not hold it.
        /// </summary>
        public static int GetColumnIndexInSorting(string[] sort, string column)
        {
            var sorts = GetSorts(sort);
            for (var index = 0; index < sorts.Count; index++)
            {
                if (sorts[index].Key == column) return index;
            }
            return -1;
        }

        /// <summary>
        /// Returns the direction in which the sorting sorts the column (ascending when it does not hold it).
        /// </summary>
        public static StiInteractionSortDirection GetColumnSortDirection(string[] sort, string column)
        {
            foreach (var item in GetSorts(sort))
            {
                if (item.Key == column)
                    return item.Value ? StiInteractionSortDirection.Ascending : StiInteractionSortDirection.Descending;
            }
            return StiInteractionSortDirection.Ascending;
        }

        /// <summary>
        /// Returns the sorting with the direction of the column turned over.
        /// </summary>
        public static string[] ChangeColumnSortDirection(string[] sort, string column)
        {
            var result = new string[0];
            foreach (var item in GetSorts(sort))
            {
                var ascending = item.Key == column ? !item.Value : item.Value;
                result = AddColumnToSorting(result, item.Key, ascending);
            }
            return result;
        }

        /// <summary>
        /// The sorted columns: the column path and whether it is sorted ascending.
        /// </summary>
        private static List<KeyValuePair<string, bool>> GetSorts(string[] sort)
        {
            var sorts = new List<KeyValuePair<string, bool>>();
            var path = new List<string>();
            var ascending = true;

            void AddSort()
            {
                if (path.Count == 0) return;
                sorts.Add(new KeyValuePair<string, bool>(string.Join(".", path), ascending));
                path.Clear();
            }

            foreach (var item in sort ?? new string[0])
            {
                if (item == "ASC" || item == "DESC")
                {
                    AddSort();
                    ascending = item == "ASC";
                }
                else
                    path.Add(item);
            }
            AddSort();
            return sorts;
        }
    }
}
