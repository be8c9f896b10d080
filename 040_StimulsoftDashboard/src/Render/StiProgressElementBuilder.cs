/*
 * Turns a progress dashboard element and its data table into a list of progress iterations, each
 * with a series label, a value and an optional target. Render finds the value, target and series
 * meter columns by their type and builds one iteration per series key. It then applies the user's
 * variation sort and the element's Top N filter, in that order, all while the report's culture is
 * active.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Visuals.Progress;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Render
{
    internal class StiProgressElementBuilder : StiElementBuilder
    {
        public IEnumerable<StiProgressIteration> Render(StiProgressElement element, StiDataTable dataTable)
        {
            // The previous culture is restored in the finally block, so it is put back even when
            // building the iterations throws.
            var oldCulture = StiCultureHelper.Set(element?.Report);

            try
            {
                // An index of -1 means the table is null or has no meter of that kind.
                var valueIndex = GetValueMeterIndex(dataTable);
                var targetIndex = GetTargetMeterIndex(dataTable);
                var seriesIndex = GetSeriesMeterIndex(dataTable);

                var seriesKeys = GetSeriesKeys(dataTable, seriesIndex, GetSeriesKeysLimitCount(element));
                var seriesKeysCount = seriesKeys.Count();

                // Select is lazy, so these values are only computed when ToList runs below, while
                // the report culture is still set.
                var iterations = seriesKeys.Select(seriesKey => new StiProgressIteration
                {
                    Series = GetSeries(dataTable, seriesIndex, seriesKey, element.Report),
                    Value = GetValue(dataTable, valueIndex, seriesIndex, seriesKeysCount, seriesKey, false),
                    Target = GetNullableValue(dataTable, targetIndex, seriesIndex, seriesKeysCount, seriesKey)
                });

                iterations = ProcessVariationSort(element, iterations);

                // ToList forces evaluation inside the try block, before the culture is restored.
                return ProcessTopNElements(element, iterations).ToList();
            }
            finally
            {
                StiCultureHelper.Restore(oldCulture);
            }
        }

        private static IEnumerable<StiProgressIteration> ProcessVariationSort(StiProgressElement element, IEnumerable<StiProgressIteration> iterations)
        {
            var sorts = element.UserSorts;
            if (sorts != null && sorts.Any(r => r.Key == StiDataSortVariation.Ident))
            {
                // The sort key is Value divided by Target, with a zero target giving 0. For
                // example, a value of 30 against a target of 60 sorts as 0.5. The direction comes
                // from the first user sort in the list.
                if (sorts.FirstOrDefault().Direction == StiDataSortDirection.Ascending)
                    iterations = iterations.OrderBy(i => i.Target == 0 ? 0m : i.Value / i.Target);
                else
                    iterations = iterations.OrderByDescending(i => i.Target == 0 ? 0m : i.Value / i.Target);
            }

            return iterations;
        }

        internal static IEnumerable<StiProgressIteration> ProcessTopNElements(StiProgressElement element, IEnumerable<StiProgressIteration> iterations)
        {
            // With no Top N mode, the incoming order is kept untouched.
            if (element.TopN.Mode == StiDataTopNMode.None)
                return iterations;

            // Bottom keeps the smallest values and every other mode keeps the largest. The list is
            // materialised so the Take, Count and Skip calls below share one sorted pass.
            iterations = element.TopN.Mode == StiDataTopNMode.Bottom
                ? iterations.OrderBy(e => e.Value).ToList()
                : iterations.OrderByDescending(e => e.Value).ToList();

            var newIterations = iterations.Take(element.TopN.Count).ToList();

            // For example, values 50, 40, 30 and 20 with a count of 2 and ShowOthers keep 50 and
            // 40, then add an Others row with a value of 50.
            if (iterations.Count() > element.TopN.Count && element.TopN.ShowOthers)
            {
                var otherSum = iterations.Skip(element.TopN.Count).Sum(c => StiValueHelper.TryToDecimal(c.Value));
                var skippedIterations = iterations.Skip(element.TopN.Count);

                // The Others target stays null when none of the skipped rows has a target.
                // Otherwise it sums the targets that are present.
                var otherTargetSum = !skippedIterations.All(c => c == null || !c.Target.HasValue)
                    ? skippedIterations.Sum(c => StiValueHelper.TryToNullableDecimal(c.Target))
                    : null;

                // A custom OthersText is parsed as an expression in the element's context. An
                // empty one falls back to the localized "Others" label.
                var seriesText = string.IsNullOrEmpty(element.TopN.OthersText)
                    ? Loc.Get("FormDesigner", "Others")
                    : StiReportParser.Parse(element.TopN.OthersText, element, true);

                newIterations.Add(new StiProgressIteration { Series = seriesText, Value = otherSum, Target = otherTargetSum });
            }

            return newIterations;
        }

        /// <summary>
        /// Returns the position of the first value meter among the table's meters.
        /// </summary>
        private int GetValueMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            var meter = table.Meters.FirstOrDefault(f => f is StiValueProgressMeter);

            if(meter == null)
                return -1;

            return table.Meters.IndexOf(meter);
        }

        private int GetTargetMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            var meter = table.Meters.FirstOrDefault(f => f is StiTargetProgressMeter);

            if (meter == null)
                return -1;

            return table.Meters.IndexOf(meter);
        }

        private int GetSeriesMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            var meter = table.Meters.FirstOrDefault(f => f is StiSeriesProgressMeter);

            if (meter == null)
                return -1;

            return table.Meters.IndexOf(meter);
        }
    }
}
