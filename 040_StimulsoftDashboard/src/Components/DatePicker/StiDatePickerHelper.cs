/*
 * Turns a date picker element's settings into concrete dates and default filter rules.
 * CalculateRangeFromInitial maps a preset range selection to start and end dates relative to
 * today. FetchDefaultUserFilters picks a rule builder by selection mode and keys each rule on the
 * value meter's expression. Every date placed in a rule passes through GetFormatedDate, so all
 * rule values share one text form. GetDefaultValue and GetInitialValue first look for a variable
 * named by the value meter expression, and only fall back to computed dates when none applies.
 */
using Stimulsoft.Data.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.Serialization;
using Stimulsoft.Base;
using System.Drawing.Design;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.DatePicker
{
    public static class StiDatePickerHelper
    {
        /// <summary>
        /// Every listed case derives both bounds from DateTime.Today, so they carry no time of day.
        /// The Next and Previous presets shift today by one whole period and then snap to that
        /// period's edges. For example, on the 31st of January, AddMonths(1) clamps to the end of
        /// February, so NextMonth still covers all of February. Last7Days on the 10th gives the 3rd
        /// to the 10th.
        /// </summary>
        public static void CalculateRangeFromInitial(StiInitialDateRangeSelection selection, out DateTime start, out DateTime end)
        {
            switch (selection)
            {
                case StiInitialDateRangeSelection.NextDay:
                    start = DateTime.Today.AddDays(1);
                    end = DateTime.Today.AddDays(1);
                    return;

                case StiInitialDateRangeSelection.CurrentDay:
                    start = DateTime.Today;
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.PreviousDay:
                    start = DateTime.Today.AddDays(-1);
                    end = DateTime.Today.AddDays(-1);
                    return;

                case StiInitialDateRangeSelection.Last7Days:
                    start = DateTime.Today.AddDays(-7);
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.Last14Days:
                    start = DateTime.Today.AddDays(-14);
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.Last30Days:
                    start = DateTime.Today.AddDays(-30);
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.NextWeek:
                    start = DateTime.Today.AddDays(7).FirstDayOfWeek();
                    end = DateTime.Today.AddDays(7).LastDayOfWeek();
                    return;

                case StiInitialDateRangeSelection.CurrentWeek:
                    start = DateTime.Today.FirstDayOfWeek();
                    end = DateTime.Today.LastDayOfWeek();
                    return;

                case StiInitialDateRangeSelection.PreviousWeek:
                    start = DateTime.Today.AddDays(-7).FirstDayOfWeek();
                    end = DateTime.Today.AddDays(-7).LastDayOfWeek();
                    return;

                case StiInitialDateRangeSelection.NextMonth:
                    start = DateTime.Today.AddMonths(1).FirstDayOfMonth();
                    end = DateTime.Today.AddMonths(1).LastDayOfMonth();
                    return;

                case StiInitialDateRangeSelection.CurrentMonth:
                    start = DateTime.Today.FirstDayOfMonth();
                    end = DateTime.Today.LastDayOfMonth();
                    return;

                case StiInitialDateRangeSelection.PreviousMonth:
                    start = DateTime.Today.AddMonths(-1).FirstDayOfMonth();
                    end = DateTime.Today.AddMonths(-1).LastDayOfMonth();
                    return;

                case StiInitialDateRangeSelection.NextQuarter:
                    start = DateTime.Today.AddMonths(3).FirstDayOfQuarter();
                    end = DateTime.Today.AddMonths(3).LastDayOfQuarter();
                    return;

                case StiInitialDateRangeSelection.CurrentQuarter:
                    start = DateTime.Today.FirstDayOfQuarter();
                    end = DateTime.Today.LastDayOfQuarter();
                    return;

                case StiInitialDateRangeSelection.PreviousQuarter:
                    start = DateTime.Today.AddMonths(-3).FirstDayOfQuarter();
                    end = DateTime.Today.AddMonths(-3).LastDayOfQuarter();
                    return;

                // Unlike the Next, Current and Previous quarter presets, these four do not shift
                // Today before calling the quarter helpers.
                case StiInitialDateRangeSelection.Next1Quarter:
                    start = DateTime.Today.FirstDayOfFirthQuarter();
                    end = DateTime.Today.LastDayOfFirthQuarter();
                    return;

                case StiInitialDateRangeSelection.Next2Quarter:
                    start = DateTime.Today.FirstDayOfSecondQuarter();
                    end = DateTime.Today.LastDayOfSecondQuarter();
                    return;

                case StiInitialDateRangeSelection.Next3Quarter:
                    start = DateTime.Today.FirstDayOfThirdQuarter();
                    end = DateTime.Today.LastDayOfThirdQuarter();
                    return;

                case StiInitialDateRangeSelection.Next4Quarter:
                    start = DateTime.Today.FirstDayOfFourthQuarter();
                    end = DateTime.Today.LastDayOfFourthQuarter();
                    return;

                case StiInitialDateRangeSelection.NextYear:
                    start = DateTime.Today.AddYears(1).FirstDayOfYear();
                    end = DateTime.Today.AddYears(1).LastDayOfYear();
                    return;

                case StiInitialDateRangeSelection.CurrentYear:
                    start = DateTime.Today.FirstDayOfYear();
                    end = DateTime.Today.LastDayOfYear();
                    return;

                case StiInitialDateRangeSelection.PreviousYear:
                    start = DateTime.Today.AddYears(-1).FirstDayOfYear();
                    end = DateTime.Today.AddYears(-1).LastDayOfYear();
                    return;

                // The till-today presets start at the period's first day and end on today, not on
                // the period's last day.
                case StiInitialDateRangeSelection.WeekTillToday:
                    start = DateTime.Today.FirstDayOfWeek();
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.MonthTillToday:
                    start = DateTime.Today.FirstDayOfMonth();
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.QuarterTillToday:
                    start = DateTime.Today.FirstDayOfQuarter();
                    end = DateTime.Today;
                    return;

                case StiInitialDateRangeSelection.YearTillToday:
                    start = DateTime.Today.FirstDayOfYear();
                    end = DateTime.Today;
                    return;
            }

            // This is reached for any selection not listed above, and both out parameters must be
            // assigned before returning. Here they hold the current time, unlike the midnight
            // values of the listed cases.
            start = DateTime.Now;
            end = DateTime.Now;
        }

        /// <summary>
        /// Returns null when no selection mode matches. Auto range mode, and Single mode shown as a
        /// slider, both take the range from the data rather than from a preset.
        /// </summary>
        public static List<StiDataFilterRule> FetchDefaultUserFilters(StiDatePickerElement datePickerElement)
        {
            // The column name can be null when the element has no value meter, and it is passed
            // into the rules unchanged.
            string columnName = GetValueMeterExpression(datePickerElement);
            // This check must come before the plain Single check below. Otherwise a Single picker
            // shown as a slider would get a one-date rule instead of a data-derived range.
            if (datePickerElement.SelectionMode == StiDateSelectionMode.AutoRange || (datePickerElement.SelectionMode == StiDateSelectionMode.Single && datePickerElement.ViewMode is StiDateViewMode.Slider))
            {
                return GetAutoRangeDefaultUserFilters(datePickerElement, columnName);
            }

            if (datePickerElement.SelectionMode == StiDateSelectionMode.Single)
            {
                return GetSingleDefaultUserFilters(datePickerElement, columnName);
            }

            if (datePickerElement.SelectionMode == StiDateSelectionMode.Range)
            {
                // Only the preset and the column reach the rule, so no other element setting
                // changes the range.
                return GetRangeDefaultUserFilters(datePickerElement.InitialRangeSelection, columnName);
            }

            return null;
        }

        private static List<StiDataFilterRule> GetSingleDefaultUserFilters(StiDatePickerElement datePickerElement, string columnName)
        {
            // Only the date part of Now survives formatting, so the rule compares against today's
            // date.
            string dateString = GetFormatedDate(DateTime.Now);
            // The element's date condition is mapped to a filter condition, and the single rule is
            // returned as a one-item list.
            return new StiDataFilterRule(columnName, GetCondition(datePickerElement), dateString).ToList();
        }

        private static List<StiDataFilterRule> GetRangeDefaultUserFilters(StiInitialDateRangeSelection selection, string columnName)
        {
            // For any day in March, a CurrentMonth preset yields a Between rule from "03/01" to
            // "03/31" of that year.
            CalculateRangeFromInitial(selection, out var start, out var end);
            var startString = GetFormatedDate(start);
            var endString = GetFormatedDate(end);
            return new StiDataFilterRule("", columnName, StiDataFilterCondition.Between, startString, endString, true).ToList();
        }

        private static List<StiDataFilterRule> GetAutoRangeDefaultUserFilters(StiDatePickerElement datePickerElement, string columnName)
        {
            // When the cache yields no table, the method returns null, so no default filter is
            // produced.
            var dataTable = StiElementDataCache.GetOrCreate(datePickerElement, StiDataRequestOption.UserFilters);
            if (dataTable == null)
                return null;

            // Only the first column is read. Cells that are not DateTime, including nulls, are
            // dropped before any bounds are taken.
            var array = dataTable.Rows.Select(r => r[0]).Where(d => d is DateTime);
            if (array == null || !array.Any())
                return null;

            // The bounds are the earliest and latest dates found. For example, the cells 2nd,
            // null, 15th and 9th give a start of the 2nd and an end of the 15th. Any time of day
            // is lost when formatting.
            var start = array.Where(d => d is DateTime).Cast<DateTime>().Min();
            var end = array.Where(d => d is DateTime).Cast<DateTime>().Max();

            var startString = GetFormatedDate(start);
            var endString = GetFormatedDate(end);
            return new StiDataFilterRule("", columnName, StiDataFilterCondition.Between, startString, endString, true).ToList();
        }

        internal static string GetValueMeterExpression(StiDatePickerElement datePickerElement)
        {
            // Without a value meter there is no column to filter on, and the callers then build
            // rules with a null column.
            if (datePickerElement.ValueMeter == null)
                return null;

            return datePickerElement.ValueMeter.Expression;
        }

        internal static StiDataFilterCondition GetCondition(StiDatePickerElement datePickerElement)
        {
            // Most members map to the same-named filter condition, but NotEqualTo maps to
            // NotEquals.
            switch (datePickerElement.Condition)
            {
                case StiDateCondition.EqualTo:
                    return StiDataFilterCondition.EqualTo;

                case StiDateCondition.LessThan:
                    return StiDataFilterCondition.LessThan;

                case StiDateCondition.LessThanOrEqualTo:
                    return StiDataFilterCondition.LessThanOrEqualTo;

                case StiDateCondition.GreaterThan:
                    return StiDataFilterCondition.GreaterThan;

                case StiDateCondition.GreaterThanOrEqualTo:
                    return StiDataFilterCondition.GreaterThanOrEqualTo;

                case StiDateCondition.NotEqualTo:
                    return StiDataFilterCondition.NotEquals;

            }

            // Any date condition not handled above is treated as EqualTo.
            return StiDataFilterCondition.EqualTo;
        }

        internal static string GetFormatedDate(DateTime dateTime)
        {
            // The quoted slashes are literal, and the culture is invariant, so the text is the
            // same on every machine. For example, the 5th of March becomes "03/05/" followed by
            // the four-digit year.
            return dateTime.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static IStiAppVariable GetVariableSpecifiedAsValue(IStiDatePickerElement element)
        {
            // If the element has no value meter, a null expression is passed to the helper.
            return StiVariableExpressionHelper.GetVariableSpecifiedAsExpression(element, element.GetValueMeter()?.Expression);
        }

        internal static bool IsVariableSpecifiedAsValue(IStiDatePickerElement element)
        {
            return StiVariableExpressionHelper.IsVariableSpecifiedAsExpression(element, element.GetValueMeter()?.Expression);
        }


        /// <summary>
        /// Возвращает значение по умолчанию установленное в DatePicker
        /// </summary>
        public static object GetDefaultValue(IStiDatePickerElement element)
        {
            // The value is read from the report dictionary by the variable's name, not from the
            // variable object itself.
            if (GetVariableSpecifiedAsValue(element) is StiVariable variable)
            {
                var value = ((IStiAppDictionary)element.Report.Dictionary).GetVariableValueByName(variable.Name);
                // A variable initialised by an expression stores its text. The text is wrapped in
                // braces so the parser evaluates it as an expression instead of returning the
                // literal text; a date range's text holds its From and To expressions, which the
                // variable evaluates itself.
                if (variable.InitBy == StiVariableInitBy.Expression && !string.IsNullOrEmpty(value as string))
                    value = variable.Type == typeof(DateTimeRange) ? variable.EvalExpression(element.Report) : StiParser.ParseTextValue($"{{{value}}}", element as StiComponent);

                // DateTime and nullable DateTime variables are converted with TryToDateTime. A
                // range variable's value is returned only when it really is a DateTimeRange;
                // otherwise an empty range is returned.
                if (variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?))
                {
                    return StiValueHelper.TryToDateTime(value);
                }
                else if (variable.Type == typeof(DateTimeRange))
                {
                    if (value is not DateTimeRange)
                        return new DateTimeRange();
                    else
                        return value;
                }
            }

            // This is reached when no variable is bound, or when the variable has some other type.
            // It returns the current time with its time of day, whereas GetInitialValue falls back
            // to midnight.
            return DateTime.Now;
        }

        /// <summary>
        /// Возвращает значение по умолчанию установленное в DatePicker
        /// </summary>
        public static object GetInitialValue(StiDatePickerElement element)
        {
            // The variable lookup and expression evaluation follow the same steps as in
            // GetDefaultValue, so a change to one should be mirrored in the other.
            if (GetVariableSpecifiedAsValue(element) is StiVariable variable)
            {
                var value = ((IStiAppDictionary)element.Report.Dictionary).GetVariableValueByName(variable.Name);
                if (variable.InitBy == StiVariableInitBy.Expression && !string.IsNullOrEmpty(value as string))
                    value = variable.Type == typeof(DateTimeRange) ? variable.EvalExpression(element.Report) : StiParser.ParseTextValue($"{{{value}}}", element);

                if (variable.Type == typeof(DateTime) || variable.Type == typeof(DateTime?))
                {
                    return StiValueHelper.TryToDateTime(value);
                }
                else if (variable.Type == typeof(DateTimeRange))
                {
                    if (value is not DateTimeRange)
                        return new DateTimeRange();
                    else
                        return value;
                }
            }

            // This applies when no usable variable decided the value. Range mode then builds its
            // range from the same preset logic the default filter uses, so the shown value and the
            // filter agree.
            if (element.SelectionMode == StiDateSelectionMode.Range)
            {
                CalculateRangeFromInitial(element.InitialRangeSelection, out var start, out var end);
                return new DateTimeRange(start, end);
            }

            // Single and other modes start on today at midnight.
            return DateTime.Today;
        }

        public static string FormatValue(StiDatePickerElement element, DateTime value)
        {
            // A configured text format takes precedence. A null element or a null format falls
            // back to the invariant MM/dd/yyyy text.
            if (element?.TextFormat != null)
                return element.TextFormat.Format(value);

            return GetFormatedDate(value);
        }
    }
}
