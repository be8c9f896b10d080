using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components.TextFormats;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Render
{
    /// <summary>
    /// Turns a chart element with its data into an engine chart: the area of the element's series type and, for each
    /// key of the series column and each value meter, a series of that type with the values of the value's column and
    /// the arguments of the argument's column. The heatmap and financial charts have builders of their own (Create).
    /// </summary>
    internal class StiChartElementBuilder : StiElementBuilder
    {
        #region Methods
        public static StiChartElementBuilder Create(StiChartElement element)
        {
            if (element != null && element.IsHeatmapChart)
                return new StiHeatmapChartElementBuilder();

            if (element != null && element.IsFinancial)
                return new StiFinancialChartElementBuilder();

            return new StiChartElementBuilder();
        }

        /// <summary>
        /// The chart of the element, sized as the element, on its page, under the report's culture.
        /// </summary>
        public StiChart Render(StiChartElement element, StiDataTable dataTable)
        {
            var chart = new StiChart(new RectangleD(0, 0, element.Width, element.Height))
            {
                Page = element.Page
            };

            var culture = StiCultureHelper.Set(element.Report);
            try
            {
                if (dataTable != null)
                    RenderElements(element, chart, dataTable);

                RenderArea(element, chart);
            }
            finally
            {
                StiCultureHelper.Restore(culture);
            }

            return chart;
        }

        /// <summary>
        /// The area of the series type of the element's first value (that of its series).
        /// </summary>
        protected virtual void RenderArea(StiChartElement element, StiChart chart)
        {
            var areaType = element.GetChartSeries().GetDefaultAreaType();
            if (areaType != null && !areaType.IsAbstract && typeof(IStiArea).IsAssignableFrom(areaType))
                chart.Area = (IStiArea)Activator.CreateInstance(areaType);
        }

        protected virtual void RenderElements(StiChartElement element, StiChart chart, StiDataTable dataTable)
        {
            var report = chart?.Report;
            var seriesMeterIndex = GetSeriesMeterIndex(dataTable);
            var seriesKeys = GetSeriesKeys(dataTable, seriesMeterIndex, GetSeriesKeysLimitCount(element)).ToList();
            var valueMeters = GetValueMeters(dataTable).ToList();
            var valueIndexes = GetValueMeterIndexes(dataTable);

            foreach (var seriesKey in seriesKeys)
            {
                for (var valueMeterIndex = 0; valueMeterIndex < valueMeters.Count; valueMeterIndex++)
                {
                    var index = valueIndexes[valueMeterIndex];
                    var series = RenderSeries(element, valueMeters[valueMeterIndex], seriesKey, chart);

                    var rows = (seriesMeterIndex == -1 || seriesKeys.Count <= 1
                        ? dataTable.Rows
                        : dataTable.Rows.WhereArrayItemStringEqualsTo(seriesMeterIndex, seriesKey)).ToList();

                    series.Values = rows.GetArrayItem(index).TryCastToNullableDouble<object>().ToArray();

                    var argumentIndex = GetArgumentIndex(dataTable, valueMeterIndex);
                    series.Arguments = argumentIndex != -1
                        ? rows.GetArrayItem(argumentIndex).Select(a => GetString(element, element.ArgumentFormat, a, report)).Cast<object>().ToArray()
                        : Enumerable.Range(1, rows.Count).Cast<object>().ToArray();

                    RenderSeriesInteraction(series, element, Math.Min(series.Values.Length, series.Arguments.Length), seriesKey);
                }
            }
        }

        /// <summary>
        /// A new series of the value's series type, added to the chart.
        /// </summary>
        protected virtual StiSeries RenderSeries(StiChartElement element, StiMeter value, string groupKey, StiChart chart)
        {
            var series = StiChartSeriesCreator.New((value as StiValueChartMeter)?.SeriesType ?? StiChartSeriesType.ClusteredColumn);
            series.CoreTitle = GetSeriesTitle(element, groupKey, value);
            series.IsDashboard = true;
            chart.Series.Add(series);

            return series;
        }

        /// <summary>
        /// The plain chart keeps the series' own tooltips and drill-down.
        /// </summary>
        protected virtual void RenderSeriesInteraction(StiSeries series, StiChartElement element, int count, string seriesKey)
        {
        }

        protected virtual IEnumerable<StiMeter> GetValueMeters(StiDataTable table)
        {
            return table?.Meters.Where(m => m is StiValueChartMeter).Cast<StiMeter>() ?? Enumerable.Empty<StiMeter>();
        }

        /// <summary>
        /// The columns of the value meters in the table, in the order of the meters.
        /// </summary>
        protected int[] GetValueMeterIndexes(StiDataTable table)
        {
            return table == null ? new int[0] : GetValueMeters(table).Select(m => table.Meters.IndexOf(m)).ToArray();
        }

        protected int GetSeriesMeterIndex(StiDataTable table)
        {
            var meter = table?.Meters.FirstOrDefault(m => m is StiSeriesChartMeter);
            return meter == null ? -1 : table.Meters.IndexOf(meter);
        }

        /// <summary>
        /// The column of the argument of a value: the only argument meter serves every value, else the one at the
        /// value's position; -1 where there is none.
        /// </summary>
        protected int GetArgumentIndex(StiDataTable table, int index)
        {
            if (table == null) return -1;

            var indexes = table.Meters.Where(m => m is StiArgumentChartMeter).Select(m => table.Meters.IndexOf(m)).ToArray();
            if (indexes.Length == 0) return -1;
            if (indexes.Length == 1) return indexes[0];

            return indexes.Length > index ? indexes[index] : -1;
        }

        /// <summary>
        /// The keys of the series column as text (a single null key where the table has no series column).
        /// </summary>
        protected new IEnumerable<string> GetSeriesKeys(StiDataTable table, int seriesIndex, int limit)
        {
            return base.GetSeriesKeys(table, seriesIndex, limit).Select(k => k?.ToString());
        }

        /// <summary>
        /// The title of a series: its series key, or the label of its value where the chart has no series column.
        /// </summary>
        protected string GetSeriesTitle(StiChartElement element, string groupKey, StiMeter value)
        {
            return string.IsNullOrEmpty(groupKey) ? value?.Label : groupKey;
        }

        /// <summary>
        /// A value as the format shows it under the report's culture.
        /// </summary>
        protected string GetString(StiChartElement element, StiFormatService format, object value, StiReport report)
        {
            if (value == null || value == DBNull.Value) return string.Empty;

            return format != null ? format.Format(value) : value.ToString();
        }

        /// <summary>
        /// The fields of the chart's style that a tooltip adds to its own (none: the viewers' tooltips take their
        /// colors from the element).
        /// </summary>
        protected string GetToolTipStyle(IStiChartStyle style)
        {
            return string.Empty;
        }
        #endregion
    }
}
