using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Data.Comparers;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataSorter
    {
        #region Methods
        /// <summary>
        /// Returns a new table with the rows ordered by the rules, the first rule deciding first.
        /// A rule without a direction, or whose key names no meter of the table, is skipped; rows
        /// that all rules find equal keep their order.
        /// </summary>
        /// <summary>
        /// The sorts of an element's request: the user sorts count where the option asks for them (the report and the
        /// level of drill-down take no part in the order).
        /// </summary>
        public static StiDataTable Sort(StiDataTable table, List<StiDataSortRule> sorts, object report, int level, StiDataRequestOption option)
        {
            return (option & StiDataRequestOption.UserSorts) > 0 ? Sort(table, sorts) : table;
        }

        public static StiDataTable Sort(StiDataTable table, List<StiDataSortRule> sorts)
        {
            IOrderedEnumerable<object[]> rows = null;
            var comparer = Comparer<object>.Create(StiArrayComparer.CompareValues);

            foreach (var sort in sorts ?? new List<StiDataSortRule>())
            {
                var index = table.Meters.FindIndex(m => m.Key == sort.Key);
                if (index == -1 || sort.Direction == StiDataSortDirection.None)
                    continue;

                var descending = sort.Direction == StiDataSortDirection.Descending;

                if (rows == null)
                    rows = descending ? table.Rows.OrderByDescending(r => r[index], comparer) : table.Rows.OrderBy(r => r[index], comparer);
                else
                    rows = descending ? rows.ThenByDescending(r => r[index], comparer) : rows.ThenBy(r => r[index], comparer);
            }

            return new StiDataTable(table.Meters, rows?.ToList() ?? table.Rows.ToList());
        }
        #endregion
    }
}
