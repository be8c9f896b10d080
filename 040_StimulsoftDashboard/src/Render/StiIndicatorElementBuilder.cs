/*
 * Builds the rows of an indicator element, one for each series key, holding the series label, the
 * value and an optional target read from the matching meter columns. The rows can then be sorted
 * by the ratio of value to target when a variation user sort is present, and cut to the top or
 * bottom N by value, with the rest merged into one "others" row. Everything, including the final
 * materialisation, runs under the report's culture.
 */
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Visuals.Indicator;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Render
{
    internal class StiIndicatorElementBuilder : StiElementBuilder
    {
        #region Methods
        public IEnumerable<StiIndicatorIteration> Render(StiIndicatorElement element, StiDataTable dataTable)
        {
            // The report culture is set while parsing and formatting and restored in finally.
            var prevCulture = StiCultureHelper.Set(element?.Report);
            try
            {
                var valueIndex = GetValueMeterIndex(dataTable);
                var targetIndex = GetTargetMeterIndex(dataTable);
                var seriesIndex = GetSeriesMeterIndex(dataTable);
                var seriesKeys = GetSeriesKeys(dataTable, seriesIndex, GetSeriesKeysLimitCount(element));
                var seriesKeysCount = seriesKeys.Count();

                // Select is lazy; the ToList at the end, inside the try, forces parsing and
                // formatting to happen before the culture is restored.
                var iterations = seriesKeys.Select(seriesKey => new StiIndicatorIteration
                {
                    Series = GetSeries(dataTable, seriesIndex, seriesKey, element.Report),
                    Value = GetValue(dataTable, valueIndex, seriesIndex, seriesKeysCount, seriesKey, false),
                    Target = GetNullableValue(dataTable, targetIndex, seriesIndex, seriesKeysCount, seriesKey),
                });

                iterations = ProcessVariationSort(element, iterations);
                iterations = ProcessTopNElements(element, iterations);

                return iterations.ToList();
            }
            finally
            {
                StiCultureHelper.Restore(prevCulture);
            }
        }

        private static IEnumerable<StiIndicatorIteration> ProcessVariationSort(StiIndicatorElement element, IEnumerable<StiIndicatorIteration> iterations)
        {
            var sorts = element.UserSorts;
            if (sorts != null)
            {
                // The sort applies only when some user sort carries the variation identifier.
                if (sorts.Any(r => r.Key == StiDataSortVariation.Ident))
                {
                    var direction = sorts.FirstOrDefault().Direction;

                    // The key is value divided by target, e.g. 50 over 200 gives 0.25, while a
                    // zero target gives 0 instead of dividing by zero.
                    if (direction == StiDataSortDirection.Ascending)
                        iterations = iterations.OrderBy(i => i.Target == 0 ? 0 : i.Value / i.Target);
                    else
                        iterations = iterations.OrderByDescending(i => i.Target == 0 ? 0 : i.Value / i.Target);
                }
            }

            return iterations;
        }

        internal static IEnumerable<StiIndicatorIteration> ProcessTopNElements(StiIndicatorElement element, IEnumerable<StiIndicatorIteration> iterations)
        {
            var topN = element.TopN;
            if (topN.Mode == StiDataTopNMode.None)
                return iterations;

            // The ordered list is materialised so that Take, Count and Skip below reuse one sorted
            // result.
            iterations = (topN.Mode == StiDataTopNMode.Bottom
                        ? iterations.OrderBy(e => e.Value)
                        : iterations.OrderByDescending(e => e.Value)).ToList();

            var resultIterations = iterations.Take(topN.Count).ToList();

            // E.g. five rows with a count of 3 give the top three plus one others row summing the
            // remaining two.
            if (iterations.Count() > topN.Count && topN.ShowOthers)
            {
                var otherValue = iterations.Skip(topN.Count).Sum(c => StiValueHelper.TryToDecimal(c.Value));

                var skippedIteration = iterations.Skip(topN.Count);
                // The others target is null when no skipped row has a target; otherwise nullable
                // Sum ignores missing targets, so targets null and 40 give 40.
                decimal? otherTarget = skippedIteration.All(c => c == null || !c.Target.HasValue) ?
                    null :
                    skippedIteration.Sum(c => StiValueHelper.TryToNullableDecimal(c.Target));

                // Without custom text the others row uses the localized "Others" label; otherwise
                // the text is parsed as an expression.
                var otherName = string.IsNullOrEmpty(topN.OthersText) ? Loc.Get("FormDesigner", "Others") :
                    StiReportParser.Parse(topN.OthersText, element, true, null, true, false);

                resultIterations.Add(new StiIndicatorIteration
                {
                    Series = otherName,
                    Value = otherValue,
                    Target = otherTarget,
                });
            }

            return resultIterations;
        }

        /// <summary>
        /// Each of these index helpers returns the position of the first meter of its type in the
        /// table's meters, or -1 when the table is null or no such meter exists.
        /// </summary>
        private int GetValueMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;
            var meter = table.Meters.FirstOrDefault(f => f is StiValueIndicatorMeter);
            return meter == null ? -1 : table.Meters.IndexOf(meter);
        }

        private int GetTargetMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;
            var meter = table.Meters.FirstOrDefault(f => f is StiTargetIndicatorMeter);
            return meter == null ? -1 : table.Meters.IndexOf(meter);
        }

        private int GetSeriesMeterIndex(StiDataTable table)
        {
            if (table == null) return -1;
            var meter = table.Meters.FirstOrDefault(f => f is StiSeriesIndicatorMeter);
            return meter == null ? -1 : table.Meters.IndexOf(meter);
        }
        #endregion
    }
}
