using System;
using System.Collections.Generic;
using System.Globalization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Matches the current row of a data source against a filter (the filters of data bands, of virtual sources and
    /// the conditions of components), reads their sorts and orders values (of rows, of the items of a variable).
    /// </summary>
    internal static class StiDataFilterHelper
    {
        #region Methods
        /// <summary>
        /// Checks the current row against a filter: an expression that is true, or the value of the column (a column
        /// without its source is taken from the given one) compared with the values of the filter, taken as its data type.
        /// The evaluator gives the value of an expression written without braces.
        /// </summary>
        public static bool IsTrue(StiFilter filter, string dataSourceName, Func<string, object> evaluate)
        {
            if (filter.Item == StiFilterItem.Expression)
                return Convert.ToBoolean(evaluate(filter.Expression));

            var column = filter.Column ?? string.Empty;
            var value = evaluate(column.Contains(".") ? column : dataSourceName + "." + column);
            if (value == DBNull.Value) value = null;

            switch (filter.Condition)
            {
                case StiFilterCondition.IsNull:
                    return value == null;

                case StiFilterCondition.IsNotNull:
                    return value != null;
            }

            var value1 = GetFilterValue(filter.Value1, filter.DataType, evaluate);
            if (filter.Condition == StiFilterCondition.EqualToVariableOrVariableIsNull && string.IsNullOrEmpty(value1?.ToString()))
                return true;

            // Strings (and expressions giving a string) compare as text, a null as an empty text; a missing value of
            // another type matches only the negative conditions.
            if (filter.DataType == StiFilterDataType.String || filter.DataType == StiFilterDataType.Expression && value1 is string)
            {
                value = value?.ToString() ?? string.Empty;
                value1 = value1?.ToString() ?? string.Empty;
            }
            else if (value == null)
                return filter.Condition == StiFilterCondition.NotEqualTo || filter.Condition == StiFilterCondition.NotBetween ||
                    filter.Condition == StiFilterCondition.NotContaining;
            else
                value = ToFilterType(value, filter.DataType);

            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            var text1 = Convert.ToString(value1, CultureInfo.InvariantCulture);
            switch (filter.Condition)
            {
                case StiFilterCondition.NotEqualTo: return CompareValues(value, value1) != 0;
                case StiFilterCondition.GreaterThan: return CompareValues(value, value1) > 0;
                case StiFilterCondition.GreaterThanOrEqualTo: return CompareValues(value, value1) >= 0;
                case StiFilterCondition.LessThan: return CompareValues(value, value1) < 0;
                case StiFilterCondition.LessThanOrEqualTo: return CompareValues(value, value1) <= 0;
                case StiFilterCondition.Containing: return text.Contains(text1);
                case StiFilterCondition.NotContaining: return !text.Contains(text1);
                case StiFilterCondition.BeginningWith: return text.StartsWith(text1, StringComparison.CurrentCulture);
                case StiFilterCondition.EndingWith: return text.EndsWith(text1, StringComparison.CurrentCulture);

                case StiFilterCondition.Between:
                case StiFilterCondition.NotBetween:
                    var value2 = GetFilterValue(filter.Value2, filter.DataType, evaluate);
                    var between = CompareValues(value, value1) >= 0 && CompareValues(value, value2) <= 0;
                    return filter.Condition == StiFilterCondition.Between ? between : !between;

                default:
                    return CompareValues(value, value1) == 0;
            }
        }

        /// <summary>
        /// Checks the current row against filters joined by And (each passes) or Or (one passes); without filters
        /// every row passes.
        /// </summary>
        public static bool IsTrue(IEnumerable<StiFilter> filters, StiFilterMode mode, string dataSourceName, Func<string, object> evaluate)
        {
            var and = mode == StiFilterMode.And;
            var any = false;
            foreach (var filter in filters)
            {
                any = true;
                if (IsTrue(filter, dataSourceName, evaluate) != and) return !and;
            }
            return and || !any;
        }

        /// <summary>
        /// Reads a sort (of a data band or a virtual source): "ASC" or "DESC" starts a sort, the strings after it are
        /// the column of the data source (a path of relations and a column, joined with dots) or one {expression}.
        /// Gives the expression of each sort and "descending".
        /// </summary>
        public static List<KeyValuePair<string, bool>> GetSorts(string[] sort, string dataSourceName)
        {
            var sorts = new List<KeyValuePair<string, bool>>();
            var path = new List<string>();
            var descending = false;

            void AddSort()
            {
                if (path.Count == 0) return;
                var column = string.Join(".", path);
                sorts.Add(new KeyValuePair<string, bool>(column.StartsWith("{") ? column : "{" + dataSourceName + "." + column + "}", descending));
                path.Clear();
            }

            foreach (var item in sort ?? new string[0])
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

        /// <summary>
        /// The value of the filter: evaluated for the expression data type, else its text taken as the data type.
        /// </summary>
        private static object GetFilterValue(string value, StiFilterDataType dataType, Func<string, object> evaluate)
        {
            if (dataType == StiFilterDataType.Expression)
            {
                var result = evaluate(value);
                return result == DBNull.Value ? null : result;
            }
            return ToFilterType(value ?? string.Empty, dataType);
        }

        /// <summary>
        /// Takes a value as the data type of a filter; a text that is no value of the type gives null.
        /// </summary>
        private static object ToFilterType(object value, StiFilterDataType dataType)
        {
            var text = value as string;
            switch (dataType)
            {
                case StiFilterDataType.Numeric:
                    if (text == null) return value;
                    return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number) ? number : null;

                case StiFilterDataType.DateTime:
                    if (text == null) return value;
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

                case StiFilterDataType.Boolean:
                    if (text == null) return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                    return bool.TryParse(text, out var flag) ? flag : null;

                case StiFilterDataType.String:
                    return value.ToString();

                default:
                    return value;
            }
        }

        /// <summary>
        /// Orders values: null first, numbers by value, values of one type by their own order, others as strings.
        /// </summary>
        public static int CompareValues(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;

            if (IsNumber(a) && IsNumber(b))
            {
                // Decimal keeps the digits of large integers; float and double may be out of its range.
                return a is double || a is float || b is double || b is float
                    ? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
                    : Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            }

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
