#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Connects StiVirtualSource data sources: builds their table from the rows of the source they stand over.
    /// </summary>
    public class StiVirtualAdapterService : StiDataAdapterService
    {
        #region Methods
        public override Type GetDataSourceType()
        {
            return typeof(StiVirtualSource);
        }

        public override bool Edit(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().VirtualAdapterEdit(this, dictionary, dataSource);
        }

        public override bool New(StiDictionary dictionary, StiDataSource dataSource)
        {
            return StiDataEditorsHelper.Get().VirtualAdapterNew(this, dictionary, dataSource);
        }

        public override void ConnectDataSourceToData(StiDictionary dictionary, StiDataSource dataSource, bool loadData)
        {
            StiDataLeader.Disconnect(dataSource);

            var virtualSource = dataSource as StiVirtualSource;
            var baseSource = dictionary.DataSources[virtualSource?.NameInSource];
            if (baseSource == null || baseSource == dataSource) return;

            if (!baseSource.IsConnected)
                baseSource.Connect(loadData);

            var isGrouped = virtualSource.GroupColumns.Length > 0 || virtualSource.Results.Length > 0;
            var columns = (virtualSource.Columns.Count > 0 ? virtualSource.Columns : baseSource.Columns).ToList()
                .Where(c => !(c is StiCalcDataColumn)).ToList();

            var table = new DataTable(dataSource.Name);
            foreach (var column in columns.Where(c => !table.Columns.Contains(c.NameInSource)))
                table.Columns.Add(column.NameInSource, isGrouped ? typeof(object) : column.Type ?? typeof(object));

            if (loadData && baseSource.IsConnected)
            {
                var savedPosition = baseSource.Position;
                var indexes = GetRows(dictionary.Report, virtualSource, baseSource);

                if (isGrouped)
                    FillGroups(table, columns, virtualSource, baseSource, indexes);
                else
                {
                    foreach (var index in indexes)
                        table.Rows.Add(columns.Select(c => baseSource.GetData(c.Name, index) ?? DBNull.Value).ToArray());
                }

                baseSource.Position = savedPosition;
            }

            dataSource.DataTable = table;
        }

        /// <summary>
        /// Returns the indexes of the base source's rows which pass the filters, in the order of the sorting.
        /// </summary>
        private static List<int> GetRows(StiReport report, StiVirtualSource virtualSource, StiDataSource baseSource)
        {
            var indexes = new List<int>();
            for (var index = 0; index < baseSource.Count; index++)
            {
                baseSource.Position = index;
                if (StiDataFilterHelper.IsTrue(virtualSource.Filters, virtualSource.FilterMode, baseSource.Name, e => Evaluate(report, baseSource, e)))
                    indexes.Add(index);
            }

            IOrderedEnumerable<int> ordered = null;
            var comparer = Comparer<object>.Create(StiDataFilterHelper.CompareValues);
            foreach (var sort in StiDataFilterHelper.GetSorts(virtualSource.Sort, baseSource.Name))
            {
                Func<int, object> key = index =>
                {
                    baseSource.Position = index;
                    return Evaluate(report, baseSource, sort.Key.Substring(1, sort.Key.Length - 2));
                };
                var descending = sort.Value;
                if (ordered == null)
                    ordered = descending ? indexes.OrderByDescending(key, comparer) : indexes.OrderBy(key, comparer);
                else
                    ordered = descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer);
            }

            return ordered?.ToList() ?? indexes;
        }

        /// <summary>
        /// Groups the rows by the group columns and fills a row for each group: the values of the group columns and the totals.
        /// </summary>
        private static void FillGroups(DataTable table, List<StiDataColumn> columns, StiVirtualSource virtualSource, StiDataSource baseSource, List<int> indexes)
        {
            var groupColumns = virtualSource.GroupColumns
                .Select(g => (g.StartsWith("DESC") || g.StartsWith("NONE")) && (baseSource.Columns[g] == null || baseSource.Columns[g.Substring(4)] != null) ? new { Name = g.Substring(4), Order = g.Substring(0, 4) } : new { Name = g, Order = "ASC" })
                .ToList();

            var groups = new List<List<int>>();
            var groupByKey = new Dictionary<string, List<int>>();
            foreach (var index in indexes)
            {
                var key = string.Join("\u0001", groupColumns.Select(g => Convert.ToString(baseSource.GetData(g.Name, index), CultureInfo.InvariantCulture)));
                if (!groupByKey.TryGetValue(key, out var group))
                {
                    group = new List<int>();
                    groupByKey[key] = group;
                    groups.Add(group);
                }
                group.Add(index);
            }

            IEnumerable<List<int>> ordered = groups;
            IOrderedEnumerable<List<int>> sorted = null;
            var comparer = Comparer<object>.Create(StiDataFilterHelper.CompareValues);
            foreach (var groupColumn in groupColumns.Where(g => g.Order != "NONE"))
            {
                Func<List<int>, object> key = g => baseSource.GetData(groupColumn.Name, g[0]);
                var descending = groupColumn.Order == "DESC";
                sorted = sorted == null
                    ? (descending ? groups.OrderByDescending(key, comparer) : groups.OrderBy(key, comparer))
                    : (descending ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer));
            }
            if (sorted != null) ordered = sorted;

            foreach (var group in ordered)
            {
                var row = table.NewRow();
                foreach (var groupColumn in groupColumns.Where(g => table.Columns.Contains(g.Name)))
                    row[groupColumn.Name] = baseSource.GetData(groupColumn.Name, group[0]) ?? DBNull.Value;

                var results = virtualSource.Results;
                for (var pos = 0; pos + 2 < results.Length; pos += 3)
                {
                    if (!table.Columns.Contains(results[pos + 2])) continue;

                    var function = GetFunction(results[pos + 1]);
                    function.Init();
                    foreach (var index in group)
                        function.CalcItem(baseSource.GetData(results[pos], index));

                    row[results[pos + 2]] = function.GetValue() ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
        }

        private static StiAggregateFunctionService GetFunction(string name)
        {
            switch (name)
            {
                case "Sum": return new StiSumDecimalFunctionService();
                case "Count": return new StiCountFunctionService();
                case "CountDistinct": return new StiCountDistinctFunctionService();
                case "Min": return new StiMinDecimalFunctionService();
                case "Max": return new StiMaxDecimalFunctionService();
                case "MinDate": return new StiMinDateFunctionService();
                case "MaxDate": return new StiMaxDateFunctionService();
                case "Avg": return new StiAvgDecimalFunctionService();
                case "Last": return new StiLastFunctionService();
                default: return new StiFirstFunctionService();
            }
        }

        /// <summary>
        /// Evaluates an expression for the current row of the base source; a column of the base source is read from it
        /// directly, so that names which are no identifiers ("Unit Price") are read too.
        /// </summary>
        private static object Evaluate(StiReport report, StiDataSource baseSource, string expression)
        {
            var prefix = baseSource.Name + ".";
            if (expression.StartsWith(prefix) && baseSource.Columns[expression.Substring(prefix.Length)] != null)
                return baseSource.GetData(expression.Substring(prefix.Length));

            return StiParser.ParseTextValue(report, new StiExpression("{" + expression + "}"));
        }
        #endregion
    }
}
