/*
 * Computes a range selector's data range, initial selection, tick positions and label text.
 * GetAutoRange reads the element's cached rows and turns the argument column into decimals. It
 * then takes their minimum and maximum, falling back to 0..100. Date arguments travel as DateTime
 * tick counts throughout. TryToNullableDecimal and FormatValue switch on IsArgumentDateTime and
 * convert ticks back to dates only for labels. CalculateNiceTicks relies on CalculateAutoStep for
 * numeric spacing.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Stimulsoft.Dashboard.Components.RangeSelector
{
    public static class StiRangeSelectorHelper
    {
        /// <summary>
        /// Returns null when the element has no Arguments meter.
        /// </summary>
        internal static string GetValueMeterExpression(StiRangeSelectorElement sliderElement)
        {
            return sliderElement.Arguments?.Expression;
        }

        public static DecimalRange GetRangeInitialValue(StiRangeSelectorElement element)
        {
            var autoRange = GetAutoRange(element);
            // Both bounds are evaluated as report expressions against element.Report before
            // conversion, so they need not be literals.
            decimal initialValue =  StiReportParser.Parse(element.InitialValue, element.Report, true, null, true, false).TryToNullableDecimal() ?? autoRange.From;
            decimal initialToValue = StiReportParser.Parse(element.InitialToValue, element.Report, true, null, true, false).TryToNullableDecimal() ?? autoRange.To;
            // Max and Min clamp the initial range into the auto range, so a configured start
            // below the data minimum yields the data minimum; an empty value takes the bound.
            initialValue = Math.Max(initialValue, autoRange.From);
            initialToValue = Math.Min(initialToValue, autoRange.To);
            // Example: with an auto range of 10..50, configured values 5 and 80 give 10..50, while
            // 20 and 40 pass unchanged.
            return new DecimalRange(initialValue, initialToValue);
        }

        /// <summary>
        /// Returns 0..100 in four cases: there is no argument expression, there are no cached rows,
        /// the meter is absent from cache.Meters, or no cell converts to a decimal. For date
        /// columns the bounds are tick counts.
        /// </summary>
        public static DecimalRange GetAutoRange(StiRangeSelectorElement element)
        {
            var valueMeter = element.Arguments;
            if (valueMeter == null || string.IsNullOrEmpty(valueMeter.Expression))
                return new DecimalRange(0, 100);

            var cache = StiElementDataCache.GetOrCreate(element, StiDataRequestOption.All);
            if (cache != null && cache.Rows.Count > 0)
            {
                // The meter's position in cache.Meters serves as the column index into each row.
                var argumentIndex = cache.Meters.IndexOf(valueMeter);
                if (argumentIndex < 0)
                    return new DecimalRange(0, 100);

                // Null cells and unconvertible values are dropped before Min and Max. The query is
                // deferred, so Any, Min and Max each enumerate the rows again.
                var values = cache.Rows
                    .Select(r => r[argumentIndex])
                    .Where(v => v != null)
                    .Select(v1 => TryToNullableDecimal(element, v1))
                    .Where(v => v.HasValue)
                    .Cast<decimal>();

                if (values.Any())
                {
                    decimal min = values.Min();
                    decimal max = values.Max();
                    return new DecimalRange(min, max);
                }
            }

            return new DecimalRange(0, 100);
        }

        /// <summary>
        /// Date arguments become the DateTime's tick count, so dates order and subtract as plain
        /// numbers. For them the value must be a boxed DateTime, or the cast throws.
        /// </summary>
        public static decimal?TryToNullableDecimal(StiRangeSelectorElement element, object value)
        {
            if (!IsArgumentDateTime(element))
            {
                return value.TryToNullableDecimal();
            }

            return ((DateTime)value).Ticks.TryToNullableDecimal();
        }

        /// <summary>
        /// For dates, min, max and every returned tick are DateTime tick counts. maxTicks steers
        /// the step choice but does not cap the list, which can hold a few more entries.
        /// </summary>
        public static List<decimal> CalculateNiceTicks(decimal min, decimal max, bool isDateTime, int maxTicks = 29)
        {
            if (!isDateTime)
            {
                // Logic for numeric
                decimal range = max - min;
                // A zero or negative range, or fewer than two requested ticks, gives only the two
                // end points; equal bounds give the same value twice.
                if (range <= 0 || maxTicks < 2)
                {
                    // Fallback to min and max if invalid
                    return new List<decimal> { min, max };
                }

                // We need to find a "nice" step size
                decimal step = CalculateAutoStep(min, max, isDateTime, maxTicks);

                // Floor and Ceiling widen outward to multiples of step, so the end ticks can fall
                // outside min..max. Example: min 3, max 97 and maxTicks 29 give step 5 and 21
                // ticks, 0 through 100.
                decimal firstTick = Math.Floor(min / step) * step; // Align to step
                decimal lastTick = Math.Ceiling(max / step) * step;

                // Ensure we cover the range
                var ticks = new List<decimal>();
                for (decimal i = firstTick; i <= lastTick; i += step)
                {
                    ticks.Add(i);
                }
                return ticks;
            }
            else
            {
                // Date logic
                var start = new DateTime((long)min);
                var end = new DateTime((long)max);
                // Calculate differences
                double diffMilliseconds = (end - start).TotalMilliseconds;
                double diffSeconds = (end - start).TotalSeconds;
                double diffMinutes = (end - start).TotalMinutes;
                double diffHours = (end - start).TotalHours;
                double diffDays = (end - start).TotalDays;
                // Month and year differences count calendar boundaries crossed, not elapsed time.
                int diffMonths = (end.Year - start.Year) * 12 + end.Month - start.Month;
                int diffYears = end.Year - start.Year;

                // Determine optimal interval strategy
                TimeSpan interval = TimeSpan.FromDays(1);
                // The chain picks the smallest unit whose span is below maxTicks. The span is then
                // fewer than maxTicks units, so diff / maxTicks is below 1 and Math.Max makes the
                // interval exactly one unit. A 20-second span gets 1-second ticks, 21 in all.
                if (diffMilliseconds < maxTicks)
                {
                    interval = TimeSpan.FromMilliseconds(Math.Max(1, diffMilliseconds / maxTicks));
                }
                else if (diffSeconds < maxTicks)
                {
                    interval = TimeSpan.FromSeconds(Math.Max(1, diffSeconds / maxTicks));
                }
                else if (diffMinutes < maxTicks)
                {
                    interval = TimeSpan.FromMinutes(Math.Max(1, diffMinutes / maxTicks));
                }
                else if (diffHours < maxTicks)
                {
                    interval = TimeSpan.FromHours(Math.Max(1, diffHours / maxTicks));
                }
                else if (diffDays < maxTicks)
                {
                    interval = TimeSpan.FromDays(Math.Max(1, diffDays / maxTicks));
                }
                else
                {
                    // Handle Months or Years differently as they are variable length and might not accurately convert to TimeSpan
                    if (diffMonths < maxTicks)
                    {
                        // Integer division makes this 1, since diffMonths is below maxTicks.
                        // AddMonths clamps the day to the month's length, and each step starts
                        // from the previous tick. A start on the 31st therefore drifts to an
                        // earlier day and stays there.
                        int step = Math.Max(1, (int)(diffMonths / maxTicks));
                        var list = new List<decimal>();
                        var current = start;
                        while (current <= end)
                        {
                            list.Add(current.Ticks);
                            current = current.AddMonths(step);
                        }

                        // Forcing max as the last tick makes the final label land on the end value
                        // even when steps skip past it.
                        if (list.Count == 0 || list[list.Count - 1] != max)
                        {
                            list.Add(max);
                        }

                        return list;
                    }
                    else
                    // Default to Years
                    {
                        // Example: a 100-year span with maxTicks 29 steps every 3 years, ending at
                        // year 99 from start, then max.
                        int step = Math.Max(1, (int)(diffYears / maxTicks));
                        var list = new List<decimal>();
                        var current = start;
                        while (current <= end)
                        {
                            list.Add(current.Ticks);
                            current = current.AddYears(step);
                        }

                        if (list.Count == 0 || list[list.Count - 1] != max)
                        {
                            list.Add(max);
                        }

                        return list;
                    }
                }

                // Final interval calculation for TimeSpan-based intervals
                var ticks = new List<decimal>();
                // Ticks start exactly at min rather than at a rounded boundary, so labels keep
                // min's time of day.
                var t = start;
                while (t <= end)
                {
                    ticks.Add(t.Ticks);
                    t = t.Add(interval);
                }

                // When min exceeds max the loop adds nothing and the list holds only max.
                if (ticks.Count == 0 || ticks[ticks.Count - 1] != max)
                {
                    ticks.Add(max);
                }

                return ticks;
            }
        }

        /// <summary>
        /// Returns tick spacing: for numbers, 1, 2, 5 or 10 times a power of ten; for dates, a
        /// length in DateTime ticks, chosen by the same unit rules as CalculateNiceTicks.
        /// </summary>
        public static decimal CalculateAutoStep(decimal min, decimal max, bool isDateTime, int maxTicks = 29)
        {
            if (!isDateTime)
            {
                decimal range =  max - min;
                if (range <= 0 || maxTicks < 2)
                    return 1;

                // The range is divided by maxTicks - 1 because maxTicks points span that many
                // gaps. Example: range 1000 and maxTicks 29 give a rawStep near 35.7 and a ratio
                // of 3.57, so the step is 50.
                decimal rawStep = range / (maxTicks - 1);
                double powerOfTen = Math.Pow(10, Math.Floor(Math.Log10((double)rawStep)));
                double ratio = (double)rawStep / powerOfTen;
                double niceStep;

                // A ratio just under 1.5 rounds down to 1, so the step can be up to 1.5 times
                // smaller than rawStep and the tick count can exceed maxTicks.
                if (ratio < 1.5)
                {
                    niceStep = 1 * powerOfTen;
                }
                else if (ratio < 3)
                {
                    niceStep = 2 * powerOfTen;
                }
                else if (ratio < 7)
                {
                    niceStep = 5 * powerOfTen;
                }
                else
                {
                    niceStep = 10 * powerOfTen;
                }

                return (decimal)niceStep;
            }
            else
            {
                var start = new DateTime((long)min);
                var end = new DateTime((long)max);
                double diffMilliseconds = (end - start).TotalMilliseconds;
                double diffSeconds = (end - start).TotalSeconds;
                double diffMinutes = (end - start).TotalMinutes;
                double diffHours = (end - start).TotalHours;
                double diffDays = (end - start).TotalDays;
                int diffMonths = (end.Year - start.Year) * 12 + end.Month - start.Month;
                int diffYears = end.Year - start.Year;

                // Each branch yields exactly one unit in ticks, for example 10,000,000 for one
                // second.
                if (diffMilliseconds < maxTicks)
                {
                    double step = Math.Max(1, diffMilliseconds / maxTicks);
                    return TimeSpan.FromMilliseconds(step).Ticks;
                }
                else if (diffSeconds < maxTicks)
                {
                    double step = Math.Max(1, diffSeconds / maxTicks);
                    return TimeSpan.FromSeconds(step).Ticks;
                }
                else if (diffMinutes < maxTicks)
                {
                    double step = Math.Max(1, diffMinutes / maxTicks);
                    return TimeSpan.FromMinutes(step).Ticks;
                }
                else if (diffHours < maxTicks)
                {
                    double step = Math.Max(1, diffHours / maxTicks);
                    return TimeSpan.FromHours(step).Ticks;
                }
                else if (diffDays < maxTicks)
                {
                    double step = Math.Max(1, diffDays / maxTicks);
                    return TimeSpan.FromDays(step).Ticks;
                }
                else if (diffMonths < maxTicks)
                {
                    // Month and year lengths are measured from start, so one month from the start
                    // of a 31-day month is 31 days of ticks.
                    int step = Math.Max(1, (int)(diffMonths / maxTicks));
                    var temp = start.AddMonths(step);
                    return decimal.Parse((temp - start).Ticks.ToString());
                }
                else
                {
                    int step = Math.Max(1, (int)(diffYears / maxTicks));
                    var temp = start.AddYears(step);
                    return decimal.Parse((temp - start).Ticks.ToString());
                }
            }
        }

        /// <summary>
        /// Date values arrive as tick counts counted from the zero DateTime; counts outside
        /// DateTime's range make AddTicks throw.
        /// </summary>
        public static string FormatValue(StiRangeSelectorElement element, decimal value)
        {
            if (IsArgumentDateTime(element))
            {
                DateTime dateTimeRangeFrom = new DateTime();
                dateTimeRangeFrom = dateTimeRangeFrom.AddTicks((long)value);
                return FormatValue(element, dateTimeRangeFrom);
            }

            // Without a TextFormat, "G" uses the current culture, so the decimal separator can
            // vary.
            if (element?.TextFormat != null)
            {
                return element.TextFormat.Format(value);
            }

            return value.ToString("G");
        }

        public static string FormatValue(StiRangeSelectorElement element, DateTime value)
        {
            if (element?.TextFormat != null)
                return element.TextFormat.Format(value);

            return GetFormatedDate(value);
        }

        public static string FormatValue(StiRangeSelectorElement element, object value)
        {
            if (IsArgumentDateTime(element))
            {
                var dateTime = value.TryToDateTime();
                return FormatValue(element, dateTime);
            }
            else
            {
                var num = value.TryToDecimal();
                return FormatValue(element, num);
            }
        }

        internal static string GetFormatedDate(DateTime dateTime)
        {
            // Quoted slashes stay literal, and the invariant culture fixes the order to two-digit
            // month, two-digit day and four-digit year.
            return dateTime.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// TryToNullableDecimal and the FormatValue overloads branch on this result.
        /// </summary>
        public static bool IsArgumentDateTime(StiRangeSelectorElement element)
        {
            return StiDataExpressionHelper.IsDateDataColumnInExpression(element, element?.Arguments?.Expression);
        }
    }
}
