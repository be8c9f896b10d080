/*
 * Turns a prepared data table into financial (open/close/low/high) chart series for a dashboard
 * chart element. RenderElements walks each series key and each open-value meter, creates a series
 * through RenderSeries, and fills its four value arrays from table columns that the Get*ValueIndex
 * helpers find by meter type. RenderSeriesInteraction then builds per-point tooltips from those
 * arrays, and RenderArea scans every financial series on the chart to fix the Y axis range and
 * label step. The index helpers share one rule: a single close, low or high meter serves every
 * open meter, while several are matched to open meters by ordinal.
 */
using Stimulsoft.Data.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Render
{
    internal class StiFinancialChartElementBuilder : StiChartElementBuilder
    {
        protected override void RenderElements(StiChartElement element, StiChart chart, StiDataTable dataTable)
        {
            var report = chart?.Report;

            var seriesMeterIndex = GetSeriesMeterIndex(dataTable);

            // The limit from GetSeriesKeysLimitCount caps how many series keys are rendered, so
            // each key yields one set of series.
            var seriesKeys = GetSeriesKeys(dataTable, seriesMeterIndex, GetSeriesKeysLimitCount(element)).ToList();

            var valueMeters = GetValueMeters(dataTable).ToList();

            var seriesKeysCount = seriesKeys.Count();

            foreach (var seriesKey in seriesKeys)
            {
                // Ordinal of the current open-value meter; it must advance on every path,
                // including skipped series, so that the close, low, high and argument lookups stay
                // aligned with the right open meter.
                var valueMeterIndex = 0;

                foreach (var valueMeter in valueMeters)
                {
                    // This is the column position of the current open-value meter within the
                    // table. It is not the ordinal of the meter in valueMeters. The close, low and
                    // high lookups below are keyed by the ordinal valueMeterIndex.
                    var index = GetValueMeterIndexes(dataTable)[valueMeterIndex];

                    var series = RenderSeries(element, valueMeter, seriesKey, chart);
                    // RenderSeries already added the series to the chart, so a non-financial
                    // result stays on the chart but gets no values here.
                    if (series is not IStiFinancialSeries finSeries)
                    {
                        valueMeterIndex++;
                        continue;
                    }

                    // When there is no series column or at most one key, every row belongs to this
                    // series; otherwise only rows whose series column equals the key as a string
                    // are kept.
                    var rows = (seriesMeterIndex == -1 || seriesKeysCount <= 1
                        ? dataTable.Rows
                        : dataTable.Rows.WhereArrayItemStringEqualsTo(seriesMeterIndex, seriesKey)).ToList();

                    finSeries.ValuesOpen = rows.GetArrayItem(index).TryCastToNullableDouble<object>().ToArray();

                    finSeries.ValuesClose = null;

                    var closeMeterIndex = GetCloseValueIndex(dataTable, valueMeterIndex);
                    if (closeMeterIndex != -1)
                    {
                        finSeries.ValuesClose = rows.GetArrayItem(closeMeterIndex).TryCastToNullableDouble<object>().ToArray();
                    }
                    if (finSeries.ValuesClose == null)
                    {
                        // With no close column, the array is filled with the constant 10, one
                        // entry per current argument; its length comes from Arguments as they
                        // stand before the argument column is applied further down.
                        finSeries.ValuesClose = Enumerable.Repeat<double?>(10, series.Arguments.Length).ToArray();
                    }

                    finSeries.ValuesLow = null;

                    var lowMeterIndex = GetLowValueIndex(dataTable, valueMeterIndex);
                    if (lowMeterIndex != -1)
                    {
                        finSeries.ValuesLow = rows.GetArrayItem(lowMeterIndex).TryCastToNullableDouble<object>().ToArray();
                    }
                    if (finSeries.ValuesLow == null)
                    {
                        finSeries.ValuesLow = Enumerable.Repeat<double?>(10, series.Arguments.Length).ToArray();
                    }

                    finSeries.ValuesHigh = null;

                    var highMeterIndex = GetHighValueIndex(dataTable, valueMeterIndex);
                    if (highMeterIndex != -1)
                    {
                        finSeries.ValuesHigh = rows.GetArrayItem(highMeterIndex).TryCastToNullableDouble<object>().ToArray();
                    }
                    if (finSeries.ValuesHigh == null)
                    {
                        finSeries.ValuesHigh = Enumerable.Repeat<double?>(10, series.Arguments.Length).ToArray();
                    }

                    // Arguments are replaced only when an argument column exists, formatted with
                    // the element's argument format; otherwise the series keeps whatever Arguments
                    // it already had.
                    var argumentsIndex = GetArgumentIndex(dataTable, valueMeterIndex);
                    if (argumentsIndex != -1)
                    {
                        series.Arguments = rows.GetArrayItem(argumentsIndex).Select(argument => GetString(element, element.ArgumentFormat, argument, report)).ToArray();
                    }

                    valueMeterIndex++;

                    // Tooltips are built only for positions present in both Values and Arguments.
                    var count = Math.Min(series.Values.Length, series.Arguments.Length);

                    RenderSeriesInteraction(series, element, count, seriesKey);
                }
            }
        }

        protected override StiSeries RenderSeries(StiChartElement element, StiMeter value, string groupKey, StiChart chart)
        {
            // The cast holds for meters supplied by GetValueMeters, which yields only open-value
            // meters; the meter's SeriesType picks the concrete series class.
            var series = StiChartSeriesCreator.New(((StiOpenValueChartMeter) value).SeriesType);
            series.CoreTitle = GetSeriesTitle(element, groupKey, value);
            series.IsDashboard = true;
            // The series joins the chart before its values are filled, so RenderArea later sees it
            // in chart.Series.
            chart.Series.Add(series);

            return series;
        }

        protected override void RenderSeriesInteraction(StiSeries series, StiChartElement element, int count, string seriesKey)
        {
            // No tooltips or drill-down are set while the chart is in the designer.
            if (series.Chart.IsDesigning)
            {
                return;
            }

            if (series is not IStiFinancialSeries finSeries)
            {
                return;
            }

            var interaction = element.DashboardInteraction as StiChartDashboardInteraction;

            if (interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                // One tooltip per point, sized by count from RenderElements.
                series.ToolTips = new string[count];

                for (var k = 0; k < count; k++)
                {
                    var valueOpen = string.Empty;
                    var valueClose = string.Empty;
                    var valueLow = string.Empty;
                    var valueHigh = string.Empty;
                    var argument = string.Empty;

                    if (k < finSeries.ValuesOpen.Length)
                    {
                        // A missing open value leaves the tooltip field empty.
                        if (finSeries.ValuesOpen[k].HasValue)
                        {
                            valueOpen = finSeries.ValuesOpen[k].ToString();
                        }
                    }

                    if (k < finSeries.ValuesClose.Length)
                    {
                        // Nullable<double>.ToString returns an empty string when there is no
                        // value, so missing close, low and high values also show as empty.
                        valueClose = finSeries.ValuesClose[k].ToString();
                    }

                    if (k < finSeries.ValuesLow.Length)
                    {
                        valueLow = finSeries.ValuesLow[k].ToString();
                    }

                    if (k < finSeries.ValuesHigh.Length)
                    {
                        valueHigh = finSeries.ValuesHigh[k].ToString();
                    }

                    if (k < series.Arguments.Length && series.Arguments[k] != null)
                    {
                        argument = $"{series.Arguments[k]}";
                    }

                    if (string.IsNullOrEmpty(interaction.ToolTip))
                    {
                        // Doubled braces are escapes for string.Format, so the result is a single
                        // JSON-like object; slot {6} takes the style text from GetToolTipStyle,
                        // appended after the argument field.
                        var defaultTooltip = "{{\"StiColor\":\"{0}\",\"StiOpenValue\":\"{1}\",\"StiCloseValue\":\"{2}\",\"StiLowValue\":\"{3}\",\"StiHighValue\":\"{4}\",\"StiArgument\":\"{5}\"{6}}}";
                        var style = GetToolTipStyle(series.Chart.Style);
                        series.ToolTips[k] = string.Format(defaultTooltip, "#ffffff", valueOpen, valueClose, valueLow, valueHigh, argument, style);
                    }
                    else
                    {
                        // A custom tooltip is treated as an expression and evaluated per point
                        // with the same strings exposed as named values.
                        series.ToolTips[k] = GetHyperlink(element, interaction.ToolTip, argument,
                            valueOpen, valueClose, valueLow, valueHigh, seriesKey);
                    }
                }
            }

            // Drill-down is switched on for every financial series outside the designer, whatever
            // the hover mode.
            series.DrillDownEnabled = true;
        }

        private string GetHyperlink(StiChartElement element, string hyperlink,
            string argument, string openValue, string closeValue, string lowValue, string highValue, string series)
        {
            // Null argument and series key become empty strings; the four value strings are passed
            // through as given.
            argument ??= "";
            series ??= "";

            // These keys are the names the tooltip expression can refer to.
            var args = new Dictionary<string, object>
            {
                { "Argument", argument },
                { "OpenValue", openValue },
                { "CloseValue", closeValue },
                { "LowValue", lowValue },
                { "HighValue", highValue },
                { "Series", series }
            };
            return StiReportParser.Parse(hyperlink, element, false, args, true, false);
        }

        protected override void RenderArea(StiChartElement element, StiChart chart)
        {
            // The base area setup runs first; the Y axis range set below then overrides it.
            base.RenderArea(element, chart);

            double? min = null;
            double? max = null;

            foreach (var tmpSeries in chart.Series)
            {
                if (tmpSeries is IStiFinancialSeries series)
                {
                    // Nullable Min and Max skip null entries and return null when every entry is
                    // null.
                    var vOpenMin = series.ValuesOpen.Min();
                    var vCloseMin = series.ValuesClose.Min();
                    var vLowMin = series.ValuesLow.Min();
                    var vHighMin = series.ValuesHigh.Min();

                    var vOpenMax = series.ValuesOpen.Max();
                    var vCloseMax = series.ValuesClose.Max();
                    var vLowMax = series.ValuesLow.Max();
                    var vHighMax = series.ValuesHigh.Max();

                    // Per-series extremes across all four value arrays; a null extreme is treated
                    // as 0 when merged below.
                    var mn = new List<double?> {vOpenMin, vCloseMin, vLowMin, vHighMin}
                        .Min();
                    
                    var mx = new List<double?> {vOpenMax, vCloseMax, vLowMax, vHighMax}
                        .Max();

                    // The first financial series seeds min and max; later series only widen them.
                    // Example: series with ranges 5..20 and 3..12 give min 3 and max 20.
                    min ??= mn ?? 0;
                    max ??= mx ?? 0;

                    min = Math.Min(min ?? 0, mn ?? 0);
                    max = Math.Max(max ?? 0, mx ?? 0);
                }
            }

            var area = (IStiAxisArea)chart.Area;
            // Auto range is disabled so the axis uses exactly the merged extremes, or 0..0 when
            // the chart has no financial series.
            area.YAxis.Range.Auto = false;
            area.YAxis.Range.Minimum = min ?? 0;
            area.YAxis.Range.Maximum = max ?? 0;

            // set best step for labels on axis
            var scale = area.YAxis.Range.Maximum - area.YAxis.Range.Minimum;
            // About ten label steps across the range: a range of 17 gives Math.Round(1.7) = 2,
            // while a range of 1.5 gives 0.15 kept to four decimals so small ranges do not round
            // to a zero step; Math.Round rounds halves to even, so 25 gives 2.
            area.YAxis.Labels.Step = scale > 2 
                ? (float) Math.Round(scale / 10) 
                : (float) Math.Round(scale / 10, 4);
        }

        protected override IEnumerable<StiMeter> GetValueMeters(StiDataTable table)
        {
            // Only open-value meters drive series creation; close, low and high meters are looked
            // up separately.
            return table?.Meters.Where(m => m is StiOpenValueChartMeter).Cast<StiOpenValueChartMeter>();
        }

        /// <summary>
        /// Maps an open-meter ordinal to the table column of its close meter: one close meter is
        /// shared by all ordinals, several are matched by position, and -1 means none. Example:
        /// close meters at columns 4 and 6 give 6 for ordinal 1 and -1 for ordinal 2.
        /// </summary>
        protected int GetCloseValueIndex(StiDataTable table, int index)
        {
            if (table == null)
            {
                return -1;
            }

            var indexies = GetCloseMeterIndexes(table);
            if (indexies == null || !indexies.Any())
            {
                return -1;
            }

            if (indexies.Length == 1)
            {
                return indexies.FirstOrDefault();
            }

            if (indexies.Length > index)
            {
                return (int) indexies.GetValue(index);
            }

            return -1;
        }

        protected int[] GetCloseMeterIndexes(StiDataTable table)
        {
            if (table == null)
            {
                return null;
            }

            // Positions come from IndexOf in table.Meters, so they are column positions in the
            // table rows, in meter order.
            return GetCloseMeters(table).Select(r => table.Meters.IndexOf(r)).ToArray();
        }

        protected IEnumerable<StiCloseValueChartMeter> GetCloseMeters(StiDataTable table)
        {
            return table?.Meters.Where(m => m is StiCloseValueChartMeter).Cast<StiCloseValueChartMeter>();
        }

        /// <summary>
        /// Same lookup rule as GetCloseValueIndex, applied to low-value meters.
        /// </summary>
        protected int GetLowValueIndex(StiDataTable table, int index)
        {
            if (table == null)
            {
                return -1;
            }

            var indexies = GetLowMeterIndexes(table);
            if (indexies == null || !indexies.Any())
            {
                return -1;
            }

            if (indexies.Length == 1)
            {
                return indexies.FirstOrDefault();
            }

            if (indexies.Length > index)
            {
                return (int) indexies.GetValue(index);
            }

            return -1;
        }

        protected int[] GetLowMeterIndexes(StiDataTable table)
        {
            if (table == null)
            {
                return null;
            }

            // Column positions of low-value meters within table.Meters.
            return GetLowMeters(table).Select(r => table.Meters.IndexOf(r)).ToArray();
        }

        protected IEnumerable<StiLowValueChartMeter> GetLowMeters(StiDataTable table)
        {
            return table?.Meters.Where(m => m is StiLowValueChartMeter).Cast<StiLowValueChartMeter>();
        }

        /// <summary>
        /// Same lookup rule as GetCloseValueIndex, applied to high-value meters; the null and empty
        /// checks are simply split into two steps.
        /// </summary>
        protected int GetHighValueIndex(StiDataTable table, int index)
        {
            if (table == null)
            {
                return -1;
            }

            var indexies = GetHighMeterIndexes(table);
            if (indexies == null)
            {
                return -1;
            }

            if (!indexies.Any())
            {
                return -1;
            }

            if (indexies.Length == 1)
            {
                return indexies.FirstOrDefault();
            }

            if (indexies.Length > index)
            {
                return (int) indexies.GetValue(index);
            }

            return -1;
        }

        protected int[] GetHighMeterIndexes(StiDataTable table)
        {
            if (table == null)
            {
                return null;
            }

            // Column positions of high-value meters within table.Meters.
            return GetHighMeters(table).Select(r => table.Meters.IndexOf(r)).ToArray();
        }

        protected IEnumerable<StiHighValueChartMeter> GetHighMeters(StiDataTable table)
        {
            return table?.Meters.Where(m => m is StiHighValueChartMeter).Cast<StiHighValueChartMeter>();
        }
    }
}
