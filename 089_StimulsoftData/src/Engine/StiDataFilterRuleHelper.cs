using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Stimulsoft.Data.Comparers;
using Stimulsoft.Data.Filters;

namespace Stimulsoft.Data.Engine
{
    public static class StiDataFilterRuleHelper
    {
        #region Methods
        /// <summary>
        /// The enabled rules as one text joined with " and " ("Region EqualTo North and Amount Between 1 - 5"), as the
        /// viewer shows an element's filters. The callers give no column names, types or culture (the rules' paths and
        /// values are written as they stand).
        /// </summary>
        public static string GetDataTableFilterQuery(List<StiDataFilterRule> rules, List<string> columnNames, List<Type> columnTypes, CultureInfo culture)
        {
            return string.Join(" and ", (rules ?? new List<StiDataFilterRule>()).Where(r => r != null && r.IsEnabled).Select(r => r.GetStringRepresentation()));
        }

        /// <summary>
        /// Makes the filter that checks a rule's condition. The rule's values are read as numbers
        /// in the invariant culture ("2.5"), or as dates as the date picker writes them ("03/15/2026"),
        /// checked against date cells; a value that is neither matches nothing.
        /// </summary>
        public static StiFilter GetFilter(StiDataFilterRule rule)
        {
            var value = ParseNumber(rule.Value);

            switch (rule.Condition)
            {
                case StiDataFilterCondition.EqualTo:
                    return new StiNumberEqualToFilter { Value = value };

                case StiDataFilterCondition.GreaterThan:
                    return new StiNumberGreaterThanFilter { Value = value };

                case StiDataFilterCondition.GreaterThanOrEqualTo:
                    return new StiNumberGreaterThanOrEqualToFilter { Value = value };

                case StiDataFilterCondition.LessThan:
                    return new StiNumberLessThanFilter { Value = value };

                case StiDataFilterCondition.Between:
                    return new StiNumberBetweenFilter { MinValue = value, MaxValue = ParseNumber(rule.Value2) };

                default:
                    throw new NotSupportedException($"The filter condition {rule.Condition} is not supported.");
            }
        }

        /// <summary>
        /// Returns a new table with the same columns and the rows that pass the enabled rules of the columns: all
        /// columns in the And mode, at least one in the Or mode. The rules of one column set by one element (ElementKey) join
        /// by GetFilterOperation: all its And rules hold and one of its Or rules (two picked values pass the rows of both);
        /// those of two elements join as two columns do (each element's pick narrows the rows). A cell holding a number of any type
        /// is checked as a double, a date as its OLE Automation date; an empty or other cell passes no number rule (see GetCheck). A rule whose column is
        /// not in the table passes no row. Without enabled rules every row passes.
        /// </summary>
        public static DataTable Filter(DataTable table, List<StiDataFilterRule> rules, StiDataFilterMode mode = StiDataFilterMode.And)
        {
            var columns = (rules ?? new List<StiDataFilterRule>())
                .Where(r => r.IsEnabled)
                .GroupBy(r => new { r.Path, r.ElementKey })
                .Select(g => g.Select(r => new
                {
                    IsOr = GetFilterOperation(r) == StiDataFilterOperation.Or,
                    Index = table.Columns.IndexOf(r.Path),
                    Index2 = r.Condition == StiDataFilterCondition.PairEqualTo ? table.Columns.IndexOf(r.Path2) : -1,
                    Check = GetCheck(r),
                    Check2 = r.Condition == StiDataFilterCondition.PairEqualTo ? GetCheck(new StiDataFilterRule(r.Path2, StiDataFilterCondition.EqualTo, r.Value2)) : null
                }).ToList())
                .ToList();

            var result = table.Clone();

            foreach (DataRow row in table.Rows)
            {
                var passes = columns
                    .Select(g => g.Select(c => new { c.IsOr, Holds = c.Index != -1 && c.Check(row[c.Index]) && (c.Check2 == null || c.Index2 != -1 && c.Check2(row[c.Index2])) }).ToList())
                    .Select(g => g.All(c => c.IsOr || c.Holds) && (g.All(c => !c.IsOr) || g.Any(c => c.IsOr && c.Holds)));

                if (columns.Count == 0 || (mode == StiDataFilterMode.And ? passes.All(p => p) : passes.Any(p => p)))
                    result.ImportRow(row);
            }

            return result;
        }

        /// <summary>
        /// The check of a cell for a rule. The number conditions go through GetFilter (LessThanOrEqualTo,
        /// NotBetween and NotEquals through its opposite); EqualTo and NotEquals with a value that is no
        /// number or date compare the cell's text. The text conditions ignore case; a missing cell holds no text.
        /// </summary>
        private static Func<object, bool> GetCheck(StiDataFilterRule rule)
        {
            var value = rule.Value ?? string.Empty;

            switch (rule.Condition)
            {
                case StiDataFilterCondition.MapEqualTo:
                case StiDataFilterCondition.PairEqualTo:
                    return GetCheck(Copy(rule, StiDataFilterCondition.EqualTo));

                case StiDataFilterCondition.EqualTo:
                    if (double.IsNaN(ParseNumber(rule.Value)))
                        return v => !IsNull(v) && v.ToString() == value;
                    break;

                case StiDataFilterCondition.NotEquals:
                    var equals = GetCheck(Copy(rule, StiDataFilterCondition.EqualTo));
                    return v => !equals(v);

                case StiDataFilterCondition.LessThanOrEqualTo:
                    var greater = GetFilter(Copy(rule, StiDataFilterCondition.GreaterThan));
                    return v => ToNumber(v) is double && !greater.Check(ToNumber(v));

                case StiDataFilterCondition.NotBetween:
                    var between = GetFilter(Copy(rule, StiDataFilterCondition.Between));
                    return v => ToNumber(v) is double && !between.Check(ToNumber(v));

                case StiDataFilterCondition.Contains:
                    return v => !IsNull(v) && v.ToString().IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;

                case StiDataFilterCondition.NotContains:
                    return v => IsNull(v) || v.ToString().IndexOf(value, StringComparison.OrdinalIgnoreCase) < 0;

                case StiDataFilterCondition.BeginsWith:
                    return v => !IsNull(v) && v.ToString().StartsWith(value, StringComparison.OrdinalIgnoreCase);

                case StiDataFilterCondition.EndsWith:
                    return v => !IsNull(v) && v.ToString().EndsWith(value, StringComparison.OrdinalIgnoreCase);

                case StiDataFilterCondition.IsNull:
                    return IsNull;

                case StiDataFilterCondition.IsNotNull:
                    return v => !IsNull(v);

                case StiDataFilterCondition.IsEmpty:
                    return v => v is string s && s.Length == 0;

                case StiDataFilterCondition.IsNotEmpty:
                    return v => !(v is string s && s.Length == 0);

                case StiDataFilterCondition.IsBlank:
                    return v => IsNull(v) || string.IsNullOrWhiteSpace(v.ToString());

                case StiDataFilterCondition.IsNotBlank:
                    return v => !IsNull(v) && !string.IsNullOrWhiteSpace(v.ToString());

                case StiDataFilterCondition.IsAlwaysFalse:
                    return v => false;
            }

            var filter = GetFilter(rule);
            return v => filter.Check(ToNumber(v));
        }

        /// <summary>
        /// How a rule of a column joins the column's other rules, by its condition: the rules that pick
        /// values (equal to, containing, beginning or ending with, null, empty or blank) join with Or, so
        /// any of the picked values passes; the others (the not- and range conditions) join with And.
        /// </summary>
        public static StiDataFilterOperation GetFilterOperation(StiDataFilterRule rule)
        {
            switch (rule?.Condition)
            {
                case StiDataFilterCondition.EqualTo:
                case StiDataFilterCondition.MapEqualTo:
                case StiDataFilterCondition.PairEqualTo:
                case StiDataFilterCondition.Contains:
                case StiDataFilterCondition.BeginsWith:
                case StiDataFilterCondition.EndsWith:
                case StiDataFilterCondition.IsNull:
                case StiDataFilterCondition.IsEmpty:
                case StiDataFilterCondition.IsBlank:
                    return StiDataFilterOperation.Or;

                default:
                    return StiDataFilterOperation.And;
            }
        }

        private static StiDataFilterRule Copy(StiDataFilterRule rule, StiDataFilterCondition condition)
        {
            var copy = (StiDataFilterRule)rule.Clone();
            copy.Condition = condition;
            return copy;
        }

        private static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// A new list of the rules whose column is among the keys (all of them without keys); a rule named
        /// by its path alone stays.
        /// </summary>
        public static List<StiDataFilterRule> Validate(List<StiDataFilterRule> filters, List<string> columnKeys)
        {
            return filters?.Where(r => r.Key == null || columnKeys == null || columnKeys.Contains(r.Key)).ToList() ?? new List<StiDataFilterRule>();
        }

        private static double ParseNumber(string value)
        {
            if (DateTime.TryParseExact(value, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return date.ToOADate();

            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : double.NaN;
        }

        private static object ToNumber(object value)
        {
            if (value is DateTime date)
                return date.ToOADate();

            if (value == null || value == DBNull.Value || !StiArrayComparer.IsNumber(value))
                return value;

            return Convert.ToDouble(value);
        }
        #endregion
    }
}
