using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    public partial class StiEngine
    {
        #region Methods.Rows
        /// <summary>
        /// Gives the data source of the band the rows it walks: the rows that pass its filters, in the order of
        /// its groups (by their sort direction) and of its sort. Returns the group condition values of each row.
        /// A business object walks its objects (of the current master row) in the order of the groups and the sort.
        /// A band without a data source or business object keeps its rows.
        /// </summary>
        private static List<object[]> PrepareRows(StiDataBand dataBand, List<StiGroupHeaderBand> groupHeaders)
        {
            var source = dataBand.DataSource;
            var sourceRows = source?.Rows;
            var businessObject = source == null ? dataBand.BusinessObject : null;
            businessObject?.Connect();
            var objects = businessObject?.GetItems();
            var sort = source != null ? StiDataFilterHelper.GetSorts(dataBand.Sort, dataBand.DataSourceName)
                : businessObject != null ? StiDataFilterHelper.GetSorts(dataBand.Sort, businessObject.GetFullName())
                : new List<KeyValuePair<string, bool>>();
            var filter = source != null && (dataBand.FilterOn && dataBand.Filters.Count > 0 || !dataBand.PrintIfDetailEmpty && GetDetails(dataBand).Any());

            var entries = new List<Tuple<int, object[], object[]>>();
            for (var index = 0; index < dataBand.Count; index++)
            {
                dataBand.Position = index;
                if (filter && (!IsRowVisible(dataBand) || !dataBand.PrintIfDetailEmpty && !HasDetailRows(dataBand))) continue;

                var keys = groupHeaders.Select(GetConditionValue).ToArray();
                var sortValues = sort.Select(s => StiParser.ParseTextValue(s.Key, dataBand)).ToArray();
                entries.Add(Tuple.Create(index, keys, sortValues));
            }

            if (source == null && businessObject == null || !filter && sort.Count == 0 && groupHeaders.All(g => g.SortDirection == StiGroupSortDirection.None))
                return entries.Select(e => e.Item2).ToList();

            var comparer = Comparer<Tuple<int, object[], object[]>>.Create((a, b) =>
            {
                for (var level = 0; level < groupHeaders.Count; level++)
                {
                    var direction = groupHeaders[level].SortDirection;
                    var result = direction == StiGroupSortDirection.None ? 0 : StiDataFilterHelper.CompareValues(a.Item2[level], b.Item2[level]);
                    if (result != 0) return direction == StiGroupSortDirection.Descending ? -result : result;
                }
                for (var index = 0; index < sort.Count; index++)
                {
                    var result = StiDataFilterHelper.CompareValues(a.Item3[index], b.Item3[index]);
                    if (result != 0) return sort[index].Value ? -result : result;
                }
                return 0;
            });

            // OrderBy is stable: rows that compare equal keep their order.
            var ordered = entries.OrderBy(e => e, comparer).ToList();
            if (source != null)
                source.SetRows(ordered.Select(e => sourceRows[e.Item1]).ToArray());
            else
                businessObject.SetItems(ordered.Select(e => objects[e.Item1]).ToArray());
            return ordered.Select(e => e.Item2).ToList();
        }

        private static IEnumerable<StiDataBand> GetDetails(StiDataBand master)
        {
            return master.Parent.Components.OfType<StiDataBand>().Where(d => d.Enabled && d.MasterComponent == master);
        }

        /// <summary>
        /// Checks that a detail of the current row of the master has a row that passes its filters (or that the master
        /// has no details).
        /// </summary>
        private static bool HasDetailRows(StiDataBand master)
        {
            var hasDetails = false;
            foreach (var detail in GetDetails(master))
            {
                hasDetails = true;
                var source = detail.DataSource;
                if (source == null) return true;

                source.SetDetails(detail.DataRelationName);
                for (var index = 0; index < source.Count; index++)
                {
                    source.Position = index;
                    if (IsRowVisible(detail)) return true;
                }
            }
            return !hasDetails;
        }

        private static bool IsRowVisible(StiDataBand dataBand)
        {
            return !dataBand.FilterOn || StiDataFilterHelper.IsTrue(dataBand.Filters, dataBand.FilterMode, dataBand.DataSourceName, e => Evaluate(e, dataBand));
        }

        /// <summary>
        /// Evaluates an expression written with or without its braces.
        /// </summary>
        private static object Evaluate(string expression, StiComponent component)
        {
            expression = expression?.Trim() ?? string.Empty;
            return StiParser.ParseTextValue(expression.StartsWith("{") && expression.EndsWith("}") ? expression : "{" + expression + "}", component);
        }
        #endregion
    }
}
