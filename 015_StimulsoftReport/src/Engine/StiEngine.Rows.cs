using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// A band without a data source keeps its rows.
        /// </summary>
        private static List<object[]> PrepareRows(StiDataBand dataBand, List<StiGroupHeaderBand> groupHeaders)
        {
            var source = dataBand.DataSource;
            var sourceRows = source?.Rows;
            var sort = source != null ? GetSortExpressions(dataBand) : new List<KeyValuePair<string, bool>>();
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

            if (source == null || !filter && sort.Count == 0 && groupHeaders.All(g => g.SortDirection == StiGroupSortDirection.None))
                return entries.Select(e => e.Item2).ToList();

            var comparer = Comparer<Tuple<int, object[], object[]>>.Create((a, b) =>
            {
                for (var level = 0; level < groupHeaders.Count; level++)
                {
                    var direction = groupHeaders[level].SortDirection;
                    var result = direction == StiGroupSortDirection.None ? 0 : CompareValues(a.Item2[level], b.Item2[level]);
                    if (result != 0) return direction == StiGroupSortDirection.Descending ? -result : result;
                }
                for (var index = 0; index < sort.Count; index++)
                {
                    var result = CompareValues(a.Item3[index], b.Item3[index]);
                    if (result != 0) return sort[index].Value ? -result : result;
                }
                return 0;
            });

            // OrderBy is stable: rows that compare equal keep their order.
            var ordered = entries.OrderBy(e => e, comparer).ToList();
            source.SetRows(ordered.Select(e => sourceRows[e.Item1]).ToArray());
            return ordered.Select(e => e.Item2).ToList();
        }

        /// <summary>
        /// Reads the Sort of the band: "ASC" or "DESC" starts a sort, the strings after it are the column (a path
        /// of relations and a column, joined with dots) or one {expression}. Gives the expression and "descending".
        /// </summary>
        private static List<KeyValuePair<string, bool>> GetSortExpressions(StiDataBand dataBand)
        {
            var sorts = new List<KeyValuePair<string, bool>>();
            var path = new List<string>();
            var descending = false;

            void AddSort()
            {
                if (path.Count == 0) return;
                var column = string.Join(".", path);
                sorts.Add(new KeyValuePair<string, bool>(column.StartsWith("{") ? column : "{" + dataBand.DataSourceName + "." + column + "}", descending));
                path.Clear();
            }

            foreach (var item in dataBand.Sort ?? new string[0])
            {
                if (item == "ASC" || item == "DESC")
                {
                    AddSort();
                    descending = item == "DESC";
                }
                else
                    path.Add(item);
            }
            AddSort();
            return sorts;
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
                    if (!detail.FilterOn || IsRowVisible(detail)) return true;
                }
            }
            return !hasDetails;
        }

        private static bool IsRowVisible(StiDataBand dataBand)
        {
            var and = dataBand.FilterMode == StiFilterMode.And;
            foreach (var filter in dataBand.Filters)
            {
                if (IsTrue(filter, dataBand, dataBand.DataSourceName) != and) return !and;
            }
            return and;
        }

        /// <summary>
        /// Checks the current row against a filter: an expression that is true, or the value of the column compared
        /// with the values of the filter, taken as its data type.
        /// </summary>
        private static bool IsTrue(StiFilter filter, StiComponent dataBand, string dataSourceName)
        {
            if (filter.Item == StiFilterItem.Expression)
                return Convert.ToBoolean(Evaluate(filter.Expression, dataBand));

            var column = filter.Column.Contains(".") ? filter.Column : dataSourceName + "." + filter.Column;
            var value = Evaluate(column, dataBand);
            if (value == DBNull.Value) value = null;

            switch (filter.Condition)
            {
                case StiFilterCondition.IsNull:
                    return value == null;

                case StiFilterCondition.IsNotNull:
                    return value != null;
            }

            var value1 = GetFilterValue(filter.Value1, filter.DataType, dataBand);
            if (filter.DataType == StiFilterDataType.String) value = value?.ToString() ?? string.Empty;
            else if (filter.DataType == StiFilterDataType.Numeric && value is string str) value = GetFilterValue(str, filter.DataType, dataBand);

            var text = value?.ToString() ?? string.Empty;
            var text1 = value1?.ToString() ?? string.Empty;
            switch (filter.Condition)
            {
                case StiFilterCondition.EqualTo: return CompareValues(value, value1) == 0;
                case StiFilterCondition.NotEqualTo: return CompareValues(value, value1) != 0;
                case StiFilterCondition.GreaterThan: return CompareValues(value, value1) > 0;
                case StiFilterCondition.GreaterThanOrEqualTo: return CompareValues(value, value1) >= 0;
                case StiFilterCondition.LessThan: return CompareValues(value, value1) < 0;
                case StiFilterCondition.LessThanOrEqualTo: return CompareValues(value, value1) <= 0;
                case StiFilterCondition.Containing: return text.Contains(text1);
                case StiFilterCondition.NotContaining: return !text.Contains(text1);
                case StiFilterCondition.BeginningWith: return text.StartsWith(text1, StringComparison.CurrentCulture);
                case StiFilterCondition.EndingWith: return text.EndsWith(text1, StringComparison.CurrentCulture);
                case StiFilterCondition.EqualToVariableOrVariableIsNull: return value1 == null || text1.Length == 0 || CompareValues(value, value1) == 0;
            }

            // Between and NotBetween.
            var value2 = GetFilterValue(filter.Value2, filter.DataType, dataBand);
            var between = CompareValues(value, value1) >= 0 && CompareValues(value, value2) <= 0;
            return filter.Condition == StiFilterCondition.Between ? between : !between;
        }

        private static object GetFilterValue(string value, StiFilterDataType dataType, StiComponent dataBand)
        {
            switch (dataType)
            {
                case StiFilterDataType.Numeric:
                    return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number) ? (object)number : null;

                case StiFilterDataType.DateTime:
                    return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? (object)date : null;

                case StiFilterDataType.Boolean:
                    return bool.TryParse(value, out var flag) ? (object)flag : null;

                case StiFilterDataType.Expression:
                    return Evaluate(value, dataBand);

                default:
                    return value ?? string.Empty;
            }
        }

        /// <summary>
        /// Evaluates an expression written with or without its braces.
        /// </summary>
        private static object Evaluate(string expression, StiComponent component)
        {
            expression = expression?.Trim() ?? string.Empty;
            return StiParser.ParseTextValue(expression.StartsWith("{") && expression.EndsWith("}") ? expression : "{" + expression + "}", component);
        }

        /// <summary>
        /// Orders values: null first, numbers by value, values of one type by their own order, others as strings.
        /// </summary>
        private static int CompareValues(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;

            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));

            if (a.GetType() == b.GetType() && a is IComparable comparable)
                return comparable.CompareTo(b);

            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is decimal || value is double ||
                value is float || value is uint || value is ulong || value is ushort || value is sbyte;
        }
        #endregion
    }
}
