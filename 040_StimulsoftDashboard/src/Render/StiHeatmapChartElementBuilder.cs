/*
 * Fills a heatmap chart from a dashboard data table by adding one series for each pair of series
 * key and value meter. Rows are filtered by series key, then each series takes its values from the
 * value meter's column and its X and Y labels from the X and Y meter columns matched to that value
 * meter's position. After the data is in place, the interaction step builds per-cell tooltips
 * coloured from the series' heatmap colour range and enables drill-down. The X and Y index helpers
 * map meters to column positions in the table.
 */
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Dashboard.Render
{
    internal class StiHeatmapChartElementBuilder : StiChartElementBuilder
    {
        #region Methods
        protected override void RenderElements(StiChartElement element, StiChart chart, StiDataTable dataTable)
        {
            var report = chart?.Report;
            var seriesKeyIndex = GetSeriesMeterIndex(dataTable);
            // Series keys are capped by the element's limit; with no series meter the list still
            // drives at least the loop below.
            var seriesKeys = GetSeriesKeys(dataTable, seriesKeyIndex, GetSeriesKeysLimitCount(element));
            var valueMeters = GetValueMeters(dataTable);
            var keysCount = seriesKeys.Count();

            foreach (var seriesKey in seriesKeys)
            {
                var valueMeterIndex = 0;
                foreach (StiMeter valueMeter in valueMeters)
                {
                    // The meter counter advances for every value meter, so each meter reads
                    // its own column index.
                    var valueIndex = GetValueMeterIndexes(dataTable)[valueMeterIndex];
                    // RenderSeries adds every created series to the chart, but only heatmap series
                    // receive data and interaction below.
                    var _series = RenderSeries(element, valueMeter, seriesKey, chart);
                    if (_series is StiHeatmapSeries series)
                    {
                        // Rows are filtered only when there is a series column and more than one
                        // key; otherwise every series shares all rows.
                        var rows = (seriesKeyIndex == -1 || keysCount <= 1) ? dataTable.Rows.Cast<object[]>() :
                            dataTable.Rows.Cast<object[]>().WhereArrayItemStringEqualsTo(seriesKeyIndex, seriesKey);


                        // Each cell of the value column becomes a nullable double, so Values keeps
                        // one entry per row.
                        series.Values = rows.GetArrayItem(valueIndex).TryCastToNullableDouble<object>().ToArray();

                        // With a single X meter every value meter uses it; with several, the value
                        // meter's position picks one, e.g. X meters at columns [0,3] and position
                        // 1 gives 3.
                        var xValueIndex = GetXValueIndex(dataTable, valueMeterIndex);
                        if (xValueIndex != -1)
                        {
                            series.XValues = rows.GetArrayItem(xValueIndex).Select(x => GetString(element, element.ArgumentFormat, x, report)).ToArray();
                        }
                        else
                        {
                            // Without an X column the axis gets one empty label, so XValues is
                            // never empty.
                            series.XValues = new object[] { string.Empty };
                        }

                        var yValueIndex = GetYValueIndex(dataTable, valueMeterIndex);
                        if (yValueIndex != -1)
                        {
                            series.YValues = rows.GetArrayItem(yValueIndex).Select(y => GetString(element, element.ArgumentFormat, y, report)).ToArray();
                        }
                        else
                        {
                            series.YValues = new object[] { string.Empty };
                        }

                        // The count passed is the number of values, so one tooltip is built per
                        // cell.
                        RenderSeriesInteraction(_series, element, _series.Values.Length, seriesKey);
                    }
                    valueMeterIndex++;
                }
            }
        }

        /// <summary>
        /// The meter must be a StiValueChartMeter, otherwise the cast throws; its SeriesType
        /// chooses the series class created.
        /// </summary>
        protected override StiSeries RenderSeries(StiChartElement element, StiMeter value, string groupKey, StiChart chart)
        {
            var series = StiChartSeriesCreator.New(((StiValueChartMeter)value).SeriesType);
            series.CoreTitle = GetSeriesTitle(element, groupKey, value);
            series.IsDashboard = true;
            chart.Series.Add(series);

            return series;
        }

        protected override void RenderSeriesInteraction(StiSeries series, StiChartElement element, int count, string seriesKey)
        {
            // In the designer neither tooltips nor drill-down are set up.
            if (series.Chart.IsDesigning) return;
            if (series is not StiHeatmapSeries) return;

            var coreXF = (StiHeatmapSeriesCoreXF)series.Core;
            var colors = coreXF.GetHeatmapColors();
            var allValues = coreXF.GetAllValues();
            // Min and max span the values returned by GetAllValues, so cell colours are scaled
            // across the whole range that method returns, not just one cell.
            var min = allValues.Min();
            var max = allValues.Max();

            var interaction = element.DashboardInteraction as StiChartDashboardInteraction;
            if (interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                series.ToolTips = new string[count];
                for (var index = 0; index < count; index++)
                {
                    // A missing or null value is shown as 0 and coloured as 0.
                    double? value = 0.0;
                    var xValue = string.Empty;
                    var yValue = string.Empty;

                    if ((index < series.Values.Length) && series.Values[index].HasValue)
                        value = series.Values[index];

                    // Label arrays can be shorter than Values, e.g. the single empty label when no
                    // X column exists; the index checks then leave an empty string.
                    if (index < series.XValues.Length)
                        xValue = series.XValues[index].ToString();

                    if (index < series.YValues.Length)
                        yValue = series.YValues[index].ToString();

                    // With no custom tooltip text, a default JSON-like entry carries the cell
                    // colour, value, X and Y labels, with the chart's tooltip style appended.
                    if (string.IsNullOrEmpty(interaction.ToolTip))
                    {
                        var toolTipFormat = "{{\"StiColor\":\"{0}\",\"StiValue\":\"{1}\",\"StiXValue\":\"{2}\",\"StiYValue\":\"{3}\"{4}}}";
                        var toolTipStyle = GetToolTipStyle(series.Chart.Style);
                        var color = StiHeatmapHelper.GetColorFromRange(colors, min, max, (float)(value.GetValueOrDefault()));
                        series.ToolTips[index] = string.Format(toolTipFormat, ColorTranslator.ToHtml(color), value, xValue, yValue, toolTipStyle);
                    }
                    else
                    {
                        // A custom tooltip is an expression parsed with the cell's value, labels
                        // and series key as variables.
                        series.ToolTips[index] = GetHyperlink(element, interaction.ToolTip, value.ToString(), xValue, yValue, seriesKey);
                    }
                }
            }

            // Drill-down is enabled whatever the hover mode is.
            series.DrillDownEnabled = true;
        }

        string GetHyperlink(StiChartElement element, string hyperlink, string value, string xValue, string yValue, string series)
        {
            // A null series key becomes an empty string so the Series variable is always a string.
            series = series ?? "";
            var variables = new Dictionary<string, object>() { { "Value", value }, { "XValue", xValue }, { "YValue", yValue }, { "Series", series } };
            return StiReportParser.Parse(hyperlink, element, false, variables, true, false);
        }

        protected int GetYValueIndex(StiDataTable table, int index)
        {
            if (table == null) return -1;
            var indexes = GetYMeterIndexes(table);
            if (indexes == null || !indexes.Any()) return -1;
            // A single Y meter is shared by every value meter, the same as for X.
            if (indexes.Length == 1) return indexes.FirstOrDefault();
            // The index here is the position of the value meter among the value meters.
            if (indexes.Length > index) return (int)indexes.GetValue(index);

            // E.g. two Y meters and value meter position 2 give -1, and the series gets an empty Y
            // label.
            return -1;
        }

        protected int[] GetYMeterIndexes(StiDataTable table)
        {
            // Indexes follow the order of Y meters in the table's meter list, which is what lines
            // them up with value meter positions.
            return table == null ? null : GetYMeters(table).Select(r => table.Meters.IndexOf(r)).ToArray();
        }

        protected IEnumerable<StiMeter> GetYMeters(StiDataTable table)
        {
            return table == null ? null : table.Meters.Where(m => m is StiYChartMeter).Cast<StiYChartMeter>();
        }

        protected int GetXValueIndex(StiDataTable table, int index)
        {
            if (table == null) return -1;
            var indexes = GetXMeterIndexes(table);
            if (indexes == null || !indexes.Any()) return -1;
            if (indexes.Length == 1) return indexes.FirstOrDefault();
            if (indexes.Length > index) return (int)indexes.GetValue(index);

            return -1;
        }

        protected int[] GetXMeterIndexes(StiDataTable table)
        {
            return table == null ? null : GetXMeters(table).Select(r => table.Meters.IndexOf(r)).ToArray();
        }

        protected IEnumerable<StiMeter> GetXMeters(StiDataTable table)
        {
            return table == null ? null : table.Meters.Where(m => m is StiXChartMeter).Cast<StiXChartMeter>();
        }
        #endregion
    }
}
