/*
 * Works out the starting value of a number box element and the default filter rules built from it.
 * IsRange chooses between a single decimal and a from/to DecimalRange. When the value meter
 * expression names a variable, the variable's type decides; otherwise the selection mode decides.
 * Both paths clamp parsed values into GetMinMaxRange. In Auto mode that range comes from the
 * element's cached data, and otherwise it is parsed from the Min and Max expressions.
 * FetchDefaultUserFilters formats those initial values with the element's TextFormat into filter
 * rules on the value meter column.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using System;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.NumberBox
{
    public static class StiNumberBoxHelper
    {
        #region Methods

        /// <summary>
        /// Because the choice goes through IsRange, a variable of numeric range type yields a
        /// DecimalRange even when SelectionMode is Single.
        /// </summary>
        public static object GetInitialValue(this StiNumberBoxElement element)
        {
            if (IsRange(element))
                return GetRangeInitialValue(element);

            return GetSingleInitialValue(element);
        }

        public static DecimalRange GetRangeInitialValue(StiNumberBoxElement element)
        {
            var fromValue = StiValueHelper.TryToDecimal(StiReportParser.Parse(element.InitialValue, element.Report));
            var initialToValue = StiValueHelper.TryToNullableDecimal(StiReportParser.Parse(element.InitialToValue, element.Report));

            var range = GetMinMaxRange(element);
            // An empty or unparsable upper value takes the maximum, so the upper handle starts at
            // the end of the range rather than at its minimum.
            var toValue = initialToValue ?? range.To;
            // Each bound is clamped into the range on its own, and nothing orders them against
            // each other; e.g. range 0..100 with from 150 gives from 100.
            fromValue = Math.Max(fromValue, range.From);
            fromValue = Math.Min(fromValue, range.To);

            toValue = Math.Max(toValue, range.From);
            toValue = Math.Min(toValue, range.To);

            return new (fromValue, toValue);
        }

        public static decimal GetSingleInitialValue(StiNumberBoxElement element)
        {
            decimal? value = null;

            // A variable named by the value meter takes precedence over InitialValue, and its
            // current dictionary value is used.
            if (GetVariableSpecifiedAsValue(element) is StiVariable variable)
            {
                var result = element.Report.Dictionary.GetVariableValueByName(variable.Name);

                // An expression-initialized variable yields expression text, so it is wrapped in
                // braces and evaluated in the element's context.
                if (variable.InitBy == StiVariableInitBy.Expression && !string.IsNullOrEmpty(result as string))
                    result = StiParser.ParseTextValue($"{{{result}}}", element);

                // A non-numeric variable type leaves value null, which later falls back to the
                // range minimum.
                if (TypeExt.IsNumericOrIntegerType(variable.Type))
                    value = StiValueHelper.TryToNullableDecimal(result);
            }
            else if (!string.IsNullOrEmpty(element.InitialValue))
            {
                value = StiValueHelper.TryToNullableDecimal(StiReportParser.Parse(element.InitialValue, element.Report));
            }

            // This returns before GetMinMaxRange, so the designer never scans data for an Auto
            // range.
            if (element.IsDesigning && element.MinMaxMode == StiNumberMinMaxMode.Auto)
                return decimal.Zero;

            var minMaxRange = GetMinMaxRange(element);

            if (value.HasValue)
            {
                // Clamps into the range; e.g. with Min 10 and Max 50, a value of 70 becomes 50 and
                // 3 becomes 10.
                value = Math.Max(value ?? 0, minMaxRange.From);
                value = Math.Min(value ?? 0, minMaxRange.To);
            }
            else
            {
                // With no usable value the box starts at the minimum, which is decimal.MinValue
                // when Auto mode finds no numeric data.
                value = minMaxRange.From;
            }

            return value ?? 0;
        }

        public static System.Collections.Generic.List<StiDataFilterRule> FetchDefaultUserFilters(StiNumberBoxElement numberBoxElement)
        {
            var columnName = GetValueMeterExpression(numberBoxElement);

            // The choice here goes by SelectionMode alone, not by IsRange, so a bound range
            // variable does not change it.
            if (numberBoxElement.SelectionMode == StiNumberSelectionMode.Single)
                return GetSingleDefaultUserFilters(numberBoxElement, columnName);

            return GetRangeDefaultUserFilters(numberBoxElement, columnName);
        }

        private static System.Collections.Generic.List<StiDataFilterRule> GetSingleDefaultUserFilters(StiNumberBoxElement element, string columnName)
        {
            decimal value = GetSingleInitialValue(element);

            return new StiDataFilterRule(columnName, GetCondition(element), element.TextFormat.Format(value)).ToList();
        }

        private static System.Collections.Generic.List<StiDataFilterRule> GetRangeDefaultUserFilters(StiNumberBoxElement element, string columnName)
        {
            var value = GetRangeInitialValue(element);

            return new StiDataFilterRule(
                "",
                 columnName,
                 StiDataFilterCondition.Between,
                 element.TextFormat.Format(value.From),
                 element.TextFormat.Format(value.To),
                 true,
                 false).ToList();
        }

        /// <summary>
        /// Reads all data for the element through StiElementDataCache and takes the smallest and
        /// largest numeric cell. The full decimal range is returned when there is no expression, no
        /// table, or no numeric value.
        /// </summary>
        private static DecimalRange GetAutoRange(StiNumberBoxElement element)
        {
            var columnName = element.ValueMeter?.Expression;

            if (!string.IsNullOrEmpty(columnName))
            {
                var dataTable = StiElementDataCache.GetOrCreate(element, StiDataRequestOption.AllData);

                if (dataTable != null)
                {
                    // Only the first cell of each row is read, and null or non-numeric cells are
                    // dropped before conversion.
                    var values = ((System.Collections.Generic.List<object[]>)dataTable.Rows)
                        .Select(r => r[0])
                        .Where(v => v != null && TypeExt.IsNumericOrIntegerType(v.GetType()))
                        .Select(v => StiValueHelper.TryToDecimal(v));

                    // The query is deferred, so Any, Min and Max each enumerate the rows again.
                    if (values != null && values.Any())
                        return new DecimalRange(values.Min(), values.Max());
                }
            }

            return new DecimalRange(decimal.MinValue, decimal.MaxValue);
        }

        #endregion

        #region Helper Methods

        public static string GetValueMeterExpression(this StiNumberBoxElement numberBoxElement)
        {
            return numberBoxElement.ValueMeter?.Expression;
        }

        /// <summary>
        /// Conditions without a mapping fall back to EqualTo.
        /// </summary>
        public static StiDataFilterCondition GetCondition(this StiNumberBoxElement numberBoxElement)
        {
            switch (numberBoxElement.Condition)
            {
                case StiNumberCondition.Equal:
                    return StiDataFilterCondition.EqualTo;

                case StiNumberCondition.NotEqual:
                    return StiDataFilterCondition.NotEquals;

                case StiNumberCondition.Greater:
                    return StiDataFilterCondition.GreaterThan;

                case StiNumberCondition.LessThan:
                    return StiDataFilterCondition.LessThan;

                case StiNumberCondition.GreaterThanOrEqualTo:
                    return StiDataFilterCondition.GreaterThanOrEqualTo;

                case StiNumberCondition.LessThanOrEqualTo:
                    return StiDataFilterCondition.LessThanOrEqualTo;

                default:
                    return StiDataFilterCondition.EqualTo;
            }
        }

        public static IStiAppVariable GetVariableSpecifiedAsValue(this StiNumberBoxElement element)
        {
            return StiVariableExpressionHelper.GetVariableSpecifiedAsExpression(element, element.GetValueMeter()?.Expression);
        }

        /// <summary>
        /// When a variable is bound, SelectionMode is ignored. A bound item that is not a
        /// StiVariable gives false.
        /// </summary>
        public static bool IsRange(this StiNumberBoxElement element)
        {
            if (IsVariableSpecifiedAsValue(element))
            {
                var variable = GetVariableSpecifiedAsValue(element) as StiVariable;
                return variable != null && RangeTypeExt.IsNumericRangeType(variable.Type);
            }

            return element.SelectionMode == StiNumberSelectionMode.Range;
        }

        public static bool IsVariableSpecifiedAsValue(this StiNumberBoxElement element)
        {
            return StiVariableExpressionHelper.IsVariableSpecifiedAsExpression(element, element.GetValueMeter()?.Expression);
        }

        /// <summary>
        /// Outside Auto mode, an unset bound defaults to the decimal extreme in slider view and to
        /// zero otherwise. For example, a non-slider view with only Max "100" gives 0..100, and a
        /// slider with neither set gives MinValue..MaxValue.
        /// </summary>
        public static DecimalRange GetMinMaxRange(this StiNumberBoxElement element)
        {
            if (element.MinMaxMode == StiNumberMinMaxMode.Auto)
                return GetAutoRange(element);

            decimal? min = element.ViewMode == StiNumberViewMode.Slider
                ? decimal.MinValue
                : (decimal?)null;

            // Empty or whitespace-only text counts as unset and keeps the default.
            if (!string.IsNullOrWhiteSpace(element.Min))
                min = StiReportParser.ParseDecimal(element.Min, element.Report);

            decimal? max = element.ViewMode == StiNumberViewMode.Slider
                ? decimal.MaxValue
                : (decimal?)null;

            if (!string.IsNullOrWhiteSpace(element.Max))
                max = StiReportParser.ParseDecimal(element.Max, element.Report);

            return new(min ?? decimal.Zero, max ?? decimal.Zero);
        }

        #endregion
    }
}
