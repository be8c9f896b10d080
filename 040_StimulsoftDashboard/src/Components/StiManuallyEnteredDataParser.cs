/*
 * Turns manually entered dashboard data into StiDataTable results for indicator, progress, gauge,
 * chart, online map and region map elements. Each builder first asks StiStringsTableHelper for
 * string rows cached for the element and unpacks the packed content string only when the cache
 * returns null. It then builds a list of meters describing the output columns. Cells containing an
 * opening brace are evaluated as report expressions against the element's report before being
 * converted to decimal, DateTime or string. The indicator, progress and gauge builders sum values
 * per series themselves. The chart and map builders fill an ADO.NET DataTable named T, whose
 * columns T.<name> match the meter expressions, and pass it to StiDataGrouper; most charts are
 * also sorted by the chart's user sorts.
 */
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// Every member is static, so nothing is kept between calls. The constants serve both as the
    /// column names expected in the entered data and, prefixed with T., as meter expressions and
    /// DataTable column names.
    /// </summary>
    public class StiManuallyEnteredDataParser
    {
        #region Helpers
        /// <summary>
        /// Sums only the non-null entries and returns null when the input is null or holds no
        /// non-null value, so an all-blank group gives null instead of 0. For example, { 5, null, 3
        /// } gives 8, and { null, null } gives null. The filtered sequence is enumerated twice, by
        /// Any and by Sum, so callers pass a materialised list.
        /// </summary>
        private static decimal? SumNullable(IEnumerable<decimal?> values)
        {
            if (values == null)
                return null;

            values = values.Where(v => v != null);

            if (!values.Any())
                return null;

            return values.Sum();
        }

        /// <summary>
        /// Same rule for nullable longs, such as the tick counts from ParseNullableDateTime. LINQ's
        /// long Sum is checked, so a total beyond the long range throws OverflowException before
        /// the result is widened to decimal.
        /// </summary>
        private static decimal? SumNullable(IEnumerable<long?> values)
        {
            if (values == null)
                return null;

            values = values.Where(v => v != null);

            if (!values.Any())
                return null;

            return values.Sum();
        }

        /// <summary>
        /// When the text contains an opening brace, it is first evaluated as a report expression
        /// against element.Report and the result is converted; otherwise the text is converted
        /// directly. A null str skips the expression branch because the null-conditional test
        /// yields null, not true.
        /// </summary>
        private static decimal ParseDecimal(string str, IStiElement element)
        {
            if (str?.Contains("{") == true)
                return StiValueHelper.TryToDecimal(StiReportParser.Parse(str, element.Report, true, null, true));

            return StiValueHelper.TryToDecimal(str);
        }

        /// <summary>
        /// DateTime counterpart of ParseDecimal with the same brace test; only the gauge's
        /// date-time mode uses it here.
        /// </summary>
        private static DateTime ParseDateTime(string str, IStiElement element)
        {
            if (str?.Contains("{") == true)
                return StiValueHelper.TryToDateTime(StiReportParser.Parse(str, element.Report, true, null, true));

            return StiValueHelper.TryToDateTime(str);
        }

        /// <summary>
        /// Unlike ParseDecimal, a cell that is null, empty or whitespace, either as typed or after
        /// expression evaluation, yields null. This keeps a blank target apart from a target of
        /// zero when SumNullable totals a group.
        /// </summary>
        private static decimal? ParseNullableDecimal(string str, IStiElement element)
        {
            if (str?.Contains("{") == true)
                str = StiReportParser.Parse(str, element.Report, true, null, true);

            if (!string.IsNullOrWhiteSpace(str))
                return StiValueHelper.TryToDecimal(str);

            return null;
        }

        /// <summary>
        /// Returns the parsed date as DateTime ticks, or null for a blank cell or a blank
        /// expression result, following the same rules as ParseNullableDecimal.
        /// </summary>
        private static long? ParseNullableDateTime(string str, IStiElement element)
        {
            if (str?.Contains("{") == true)
                str = StiReportParser.Parse(str, element.Report, true, null, true);

            if (!string.IsNullOrWhiteSpace(str))
                return StiValueHelper.TryToDateTime(str).Ticks;

            return null;
        }

        /// <summary>
        /// Null becomes an empty string, and non-string values go through ToString. Text containing
        /// an opening brace is replaced by the report parser's evaluation; any other text is
        /// returned unchanged.
        /// </summary>
        public static string ParseString(object value, IStiElement element)
        {
            if (value == null)
                return "";

            var str = value is string ? value as string : value.ToString();

            if (str?.Contains("{") == true)
                return StiReportParser.Parse(str, element.Report, true, null, true);

            return str;
        }

        /// <summary>
        /// Builds the label of the online map color meter. With LocationColorType Group it is the
        /// localized Color followed by localized Group, and with Value it is Color followed by
        /// Value. For a null element or any other color type it is Color alone.
        /// </summary>
        private static string GetLocLocationColor(StiOnlineMapElement element)
        {
            if (element != null && element.LocationColorType == StiOnlineMapLocationColorType.Group)
                return $"{Loc.GetMain(ColumnColor)} {Loc.GetMain("Group")}";

            if (element != null && element.LocationColorType == StiOnlineMapLocationColorType.Value)
                return $"{Loc.GetMain(ColumnColor)} {Loc.GetMain(ColumnValue)}";

            return Loc.GetMain(ColumnColor);
        }
        #endregion

        /// <summary>
        /// Column names recognized in manually entered data. The chart builder also uses them as
        /// meter keys, and each builder uses them after a T. prefix to match the DataTable named T.
        /// </summary>
        public const string ColumnValue = "Value";
        public const string ColumnEndValue = "EndValue";
        public const string ColumnTarget = "Target";
        public const string ColumnCloseValue = "CloseValue";
        public const string ColumnLowValue = "LowValue";
        public const string ColumnHighValue = "HighValue";
        public const string ColumnArgument = "Argument";
        public const string ColumnX = "X";
        public const string ColumnY = "Y";
        public const string ColumnWeight = "Weight";
        public const string ColumnSeries = "Series";
        public const string ColumnLocation = "Location";
        public const string ColumnLongitude = "Longitude";
        public const string ColumnLatitude = "Latitude";
        public const string ColumnColor = "Color";

        #region GetDataTable
        /// <summary>
        /// Produces one row per distinct series: the summed value, the summed target (null when
        /// every target in the group is blank) and the series text. The three meters are returned
        /// even when there is no data, giving an empty table with the expected columns.
        /// </summary>
        public static StiDataTable GetIndicatorDataTable(string content, IStiElement element)
        {
            var rows = StiStringsTableHelper.LoadStringRowsFromCache(element);

            // Cached rows win. The content is unpacked only when the cache has none, using the
            // fixed order Value, Target, Series that r[0], r[1] and r[2] below rely on.
            if (rows == null)
                rows = StiStringsTableHelper.LoadStringRowsFromPackedString(content, new string[] { ColumnValue, ColumnTarget, ColumnSeries });

            var meters = new List<IStiMeter> { new StiValueIndicatorMeter { Label = Loc.GetMain(ColumnValue) }, new StiTargetIndicatorMeter { Label = Loc.GetMain(ColumnTarget) }, new StiSeriesIndicatorMeter { Label = Loc.Get("Chart", ColumnSeries) } };

            if (rows == null)
                return new StiDataTable(meters, new List<object[]>());

            // Groups on the raw series text before expression evaluation, so two different
            // expressions that evaluate to the same text stay separate groups. Groups keep the
            // order in which their series first appears. For example, rows (10, 5, A), (20, blank,
            // A) and (7, 3, B) give (30, 5, A) and (7, 3, B).
            var dataGroup = rows
                .GroupBy(r => r[2])
                .Select(g => new object[]
                {
                    g.Sum(r => ParseDecimal(r[0], element)),
                    SumNullable(g.Select(r => ParseNullableDecimal(r[1], element)).ToList()),
                    ParseString(g.Key, element)
                });

            return new StiDataTable(meters, dataGroup.ToList());
        }

        /// <summary>
        /// Same cache-then-content loading, grouping and summing as GetIndicatorDataTable, with
        /// progress meters in place of indicator meters.
        /// </summary>
        public static StiDataTable GetProgressDataTable(string content, IStiElement element)
        {
            var rows = StiStringsTableHelper.LoadStringRowsFromCache(element);

            if (rows == null)
                rows = StiStringsTableHelper.LoadStringRowsFromPackedString(content, new string[] { ColumnValue, ColumnTarget, ColumnSeries });

            var meters = new List<IStiMeter> { new StiValueProgressMeter { Label = Loc.GetMain(ColumnValue) }, new StiTargetProgressMeter { Label = Loc.GetMain(ColumnTarget) }, new StiSeriesProgressMeter { Label = Loc.Get("Chart", ColumnSeries) } };

            if (rows == null)
                return new StiDataTable(meters, new List<object[]>());

            var dataGroup = rows
                .GroupBy(r => r[2])
                .Select(g => new object[]
                {
                    g.Sum(r => ParseDecimal(r[0], element)),
                    SumNullable(g.Select(r => ParseNullableDecimal(r[1], element)).ToList()),
                    ParseString(g.Key, element)
                });

            return new StiDataTable(meters, dataGroup.ToList());
        }

        /// <summary>
        /// With dateTimeMode false this matches GetIndicatorDataTable apart from the gauge meters.
        /// With dateTimeMode true it returns a single unsummed row of dates.
        /// </summary>
        public static StiDataTable GetGaugeDataTable(string content, bool dateTimeMode, IStiElement element)
        {
            var rows = StiStringsTableHelper.LoadStringRowsFromCache(element);

            if (rows == null)
                rows = StiStringsTableHelper.LoadStringRowsFromPackedString(content, new string[] { ColumnValue, ColumnTarget, ColumnSeries });

            var meters = new List<IStiMeter> { new StiValueGaugeMeter { Label = Loc.GetMain(ColumnValue) }, new StiTargetGaugeMeter { Label = Loc.GetMain(ColumnTarget) }, new StiSeriesGaugeMeter { Label = Loc.Get("Chart", ColumnSeries) } };

            if (rows == null)
                return new StiDataTable(meters, new List<object[]>());

            IEnumerable<object[]> dataGroup = null;

            // In date-time mode no grouping or summing happens. Only the first row is used, and
            // all three of its cells, including the third, are parsed as DateTime. With no rows
            // the result is an empty list.
            if (dateTimeMode)
            {
                dataGroup = new List<object[]>();
                var r = rows.FirstOrDefault();
                if (r != null)
                {
                    (dataGroup as List<object[]>).Add(new object[]
                    {
                        ParseDateTime(r[0], element),
                        ParseDateTime(r[1], element),
                        ParseDateTime(r[2], element)
                    });
                }
            }
            else
            {
                // Numeric mode uses the same per-series grouping as the indicator table: summed
                // values, nullable summed targets and the evaluated series text.
                dataGroup = rows
                    .GroupBy(r => r[2])
                    .Select(g => new object[]
                    {
                        g.Sum(r => ParseDecimal(r[0], element)),
                        SumNullable(g.Select(r => ParseNullableDecimal(r[1], element)).ToList()),
                        ParseString(g.Key, element)
                    });
            }

            return new StiDataTable(meters, dataGroup.ToList());
        }

        /// <summary>
        /// The element must be a StiChartElement, because the as-cast gives null otherwise and the
        /// first flag read fails. Unlike the fixed-layout tables, the column names arrive with the
        /// rows, so any subset and order of the known columns can be entered.
        /// </summary>
        public static StiDataTable GetChartDataTable(string content, IStiElement element)
        {
            var chart = element as StiChartElement;

            // Column names come with the rows; the element's cache is tried before the packed
            // content.
            var rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromCache(element, out var columnNames);

            if (rows == null)
                rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromPackedString(content, out columnNames);

            // The chart kind flags decide which meter, if any, each column becomes. For the Value
            // column the checks run bubble, heatmap, range, financial in that order, so the first
            // matching kind wins.
            var isBubbleChart = chart.IsBubbleChart;
            var isScatterChart = chart.IsScatterChart;
            var isRange = chart.IsRange;
            var isFinancial = chart.IsFinancial;
            var isHeatmapChart = chart.IsHeatmapChart;
            // The manually entered chart meter supplies the series type for the heatmap, range and
            // financial value meters. For ordinary charts it is cloned as the template.
            var meter = chart.ManuallyEnteredChartMeter;

            // A name is added to columns only when it produced a meter, so columns[k] is the
            // source of meters[k]. Names that are unknown or do not fit the chart kind are
            // dropped.
            var columns = new List<string>();
            var meters = new List<IStiMeter>();

            foreach (var column in columnNames)
            {
                var beforeCount = meters.Count;

                switch (column)
                {
                    case ColumnValue:
                        {
                            // Bubble and heatmap meters read the cell directly without Sum,
                            // because those charts are not grouped at the end. The range,
                            // financial and ordinary meters wrap the column in Sum for the
                            // grouper.
                            if (isBubbleChart)
                            {
                                meters.Add(new StiYChartMeter { Expression = $"T.{ColumnValue}", Label = "Y", Key = ColumnValue });
                            }
                            else if (isHeatmapChart)
                            {
                                meters.Add(new StiValueChartMeter { Expression = $"T.{ColumnValue}", SeriesType = meter.SeriesType, Label = Loc.GetMain("Values"), Key = ColumnValue });
                            }
                            else if (isRange)
                            {
                                meters.Add(new StiStartValueChartMeter { Expression = $"Sum(T.{ColumnValue})", SeriesType = meter.SeriesType, Label = Loc.GetMain("Values"), Key = ColumnValue });
                            }
                            else if (isFinancial)
                            {
                                meters.Add(new StiOpenValueChartMeter { Expression = $"Sum(T.{ColumnValue})", SeriesType = meter.SeriesType, Label = Loc.GetMain("OpenValues"), Key = ColumnValue });
                            }
                            else
                            {
                                // Cloning keeps the remaining settings of the configured meter.
                                // Expression, label and key are overwritten, and both null and
                                // zero values are shown as empty.
                                var valueMeter = meter.Clone() as StiValueChartMeter;
                                valueMeter.Expression = $"Sum(T.{ColumnValue})";
                                valueMeter.Label = Loc.GetMain("Values");
                                valueMeter.Key = ColumnValue;
                                valueMeter.ShowNulls = StiEmptyCellsAs.Empty;
                                valueMeter.ShowZeros = StiEmptyCellsAs.Empty;
                                meters.Add(valueMeter);
                            }
                        }
                        break;

                    case ColumnEndValue:
                        {
                            // EndValue is used only by range charts. The break leaves the switch
                            // without adding a meter, so the column is dropped.
                            if (!isRange)
                                break;

                            meters.Add(new StiEndValueChartMeter { Expression = $"Sum(T.{ColumnEndValue})", Label = Loc.GetMain("EndValues"), Key = ColumnEndValue });
                        }
                        break;

                    // CloseValue, LowValue and HighValue each become a meter only for financial
                    // charts, alongside the open meter made from Value.
                    case ColumnCloseValue:
                        {
                            if (!isFinancial)
                                break;

                            meters.Add(new StiCloseValueChartMeter { Expression = $"Sum(T.{ColumnCloseValue})", Label = Loc.GetMain("CloseValues"), Key = ColumnCloseValue });
                        }
                        break;

                    case ColumnLowValue:
                        {
                            if (!isFinancial)
                                break;
                            meters.Add(new StiLowValueChartMeter { Expression = $"Sum(T.{ColumnLowValue})", Label = Loc.GetMain("LowValues"), Key = ColumnLowValue });
                        }
                        break;

                    case ColumnHighValue:
                        {
                            if (!isFinancial)
                                break;

                            meters.Add(new StiHighValueChartMeter { Expression = $"Sum(T.{ColumnHighValue})", Label = Loc.GetMain("HighValues"), Key = ColumnHighValue });
                        }
                        break;

                    // Bubble charts take a numeric X from Argument. Heatmaps ignore Argument and
                    // use the X and Y columns instead. Every other kind gets a string argument
                    // meter.
                    case ColumnArgument:
                        {
                            if (isBubbleChart)
                            {
                                meters.Add(new StiXChartMeter { Expression = $"T.{ColumnArgument}", Label = "X", Key = ColumnArgument });
                            }
                            else if (!isHeatmapChart)
                            {
                                meters.Add(new StiArgumentChartMeter { Expression = $"T.{ColumnArgument}", Label = Loc.GetMain("Arguments"), Key = ColumnArgument });
                            }
                        }
                        break;

                    case ColumnWeight:
                        {
                            // Weight gives bubble sizes, so it is kept only for bubble charts.
                            if (!isBubbleChart)
                                break;

                            meters.Add(new StiWeightChartMeter { Expression = $"Sum(T.{ColumnWeight})", Label = Loc.GetMain("Weights"), Key = ColumnWeight });
                        }
                        break;

                    case ColumnSeries:
                        {
                            // Heatmaps take no series; every other chart kind groups by this
                            // column.
                            if (isHeatmapChart)
                                break;
                            meters.Add(new StiSeriesChartMeter { Expression = $"T.{ColumnSeries}", Label = Loc.GetMain(ColumnSeries), Key = ColumnSeries });
                        }
                        break;

                    case ColumnX:
                        {
                            // X and Y are read only by heatmaps, whose axes come from these two
                            // string columns.
                            if (!isHeatmapChart)
                                break;

                            meters.Add(new StiXChartMeter { Expression = "T.X", Label = "X", Key = "X" });
                        }
                        break;

                    case ColumnY:
                        {
                            if (isHeatmapChart)
                                meters.Add(new StiYChartMeter { Expression = "T.Y", Label = "Y", Key = "Y" });
                        }
                        break;
                }

                // Keeping columns parallel to meters is what lets each row below place its value
                // at columns.IndexOf(column).
                if (meters.Count != beforeCount)
                    columns.Add(column);
            }

            // Without rows the meters are still returned, so the chart sees its column structure
            // over an empty data set.
            if (rows == null || !rows.Any())
                return new StiDataTable(meters, new List<object[]>());

            // The table name T matches the T. prefix in every meter expression.
            var dataTable = new DataTable
            {
                TableName = "T"
            };

            foreach (var row in rows)
            {
                // values is ordered like columns. Cells of dropped columns still pass through the
                // parsers, but their results are discarded because IndexOf gives -1.
                var values = new object[columns.Count];

                // i counts positions across all column names, including dropped ones, so row[i]
                // stays the cell under the current name.
                int i = 0;

                foreach (var column in columnNames)
                {
                    object value = null;
                    switch (column)
                    {
                        case ColumnValue:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnEndValue:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnCloseValue:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnLowValue:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnHighValue:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnArgument:
                            // Argument is numeric for bubble charts, where it feeds the X meter,
                            // and text otherwise.
                            if (isBubbleChart)
                                value = ParseDecimal(row[i], element);
                            else
                                value = ParseString(row[i], element);
                            break;
                        case ColumnWeight:
                            value = ParseDecimal(row[i], element);
                            break;
                        case ColumnSeries:
                            value = ParseString(row[i], element);
                            break;
                        case ColumnX:
                            value = ParseString(row[i], element);
                            break;
                        case ColumnY:
                            value = ParseString(row[i], element);
                            break;
                    }

                    var index = columns.IndexOf(column);
                    if (index != -1)
                    {
                        // DataTable columns are created while the first row is read, in columns
                        // order, so their ordinals match the values array passed to Rows.Add. Each
                        // column's type comes from that first row's value: decimal for
                        // ParseDecimal results, string for text.
                        if (!dataTable.Columns.Contains($"T.{column}"))
                            dataTable.Columns.Add($"T.{column}", value is string ? typeof(string) : typeof(decimal));

                        values[index] = value;
                    }
                    i++;
                }

                dataTable.Rows.Add(values);
            }

            // Bubble, scatter and heatmap rows are returned one-to-one as points. Every other
            // chart is grouped with the meters and their Sum expressions and then ordered by the
            // chart's user sorts.
            if (isBubbleChart || isScatterChart || isHeatmapChart)
            {
                var enumerable = dataTable.AsEnumerableArray().ToList();

                return new StiDataTable(meters, enumerable);
            }
            else
            {
                var dataRes = StiDataGrouper.Group(element.GetDictionary(), dataTable, meters.ToList());
                return StiDataSorter.Sort(dataRes, chart.UserSorts, chart.Report, 0, StiDataRequestOption.All);
            }
        }

        /// <summary>
        /// Requires a StiOnlineMapElement, because its MapMode is read for every column. Location
        /// mode keeps Location, Value, Argument and Color; any other mode keeps only Latitude and
        /// Longitude. Other columns are dropped, as in the chart table.
        /// </summary>
        public static StiDataTable GetOnlineMapDataTable(string content, IStiElement element)
        {
            var map = element as StiOnlineMapElement;

            var rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromCache(element, out var columnNames);

            if (rows == null)
                rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromPackedString(content, out columnNames);

            var columns = new List<string>();
            var meters = new List<IStiMeter>();

            foreach (var column in columnNames)
            {
                var beforeCount = meters.Count;

                if (map.MapMode == StiOnlineMapMode.Location)
                {
                    switch (column)
                    {
                        case ColumnLocation:
                            meters.Add(new StiLocationMapMeter { Expression = $"T.{ColumnLocation}", Label = Loc.GetMain(ColumnLocation) });
                            break;

                        case ColumnValue:
                            meters.Add(new StiLocationValueMapMeter { Expression = $"T.{ColumnValue}", Label = Loc.GetMain(ColumnValue) });
                            break;

                        // Argument is given its own argument meter, reading from the Argument column.
                        case ColumnArgument:
                            meters.Add(new StiLocationArgumentMapMeter { Expression = $"T.{ColumnArgument}", Label = Loc.GetMain(ColumnArgument) });
                            break;

                        case ColumnColor:
                            // The color meter's label depends on the map's LocationColorType
                            // through GetLocLocationColor.
                            meters.Add(new StiLocationColorMapMeter { Expression = $"T.{ColumnColor}", Label = GetLocLocationColor(map) });
                            break;
                    }
                }
                else
                {
                    switch (column)
                    {
                        case ColumnLatitude:
                            meters.Add(new StiLatitudeMapMeter { Expression = $"T.{ColumnLatitude}", Label = Loc.GetMain(ColumnLatitude) });
                            break;

                        case ColumnLongitude:
                            meters.Add(new StiLongitudeMapMeter { Expression = $"T.{ColumnLongitude}", Label = Loc.GetMain(ColumnLongitude) });
                            break;
                    }
                }

                if (meters.Count != beforeCount)
                    columns.Add(column);
            }

            // As with charts, the meters survive an empty data set.
            if (rows == null || !rows.Any())
                return new StiDataTable(meters, new List<object[]>());

            var dataTable = new DataTable
            {
                TableName = "T"
            };

            foreach (var row in rows)
            {
                var values = new object[columns.Count];

                int i = 0;

                foreach (var column in columnNames)
                {
                    object value = null;
                    // Parsing mirrors the meter switch: only Value becomes a decimal, while
                    // Location, Argument, Color and both coordinates are kept as strings. As a
                    // result, coordinate columns in the DataTable are string-typed.
                    if (map.MapMode == StiOnlineMapMode.Location)
                    {
                        switch (column)
                        {
                            case ColumnLocation:
                                value = ParseString(row[i], element);
                                break;

                            case ColumnValue:
                                value = ParseDecimal(row[i], element);
                                break;

                            case ColumnArgument:
                                value = ParseString(row[i], element);
                                break;

                            case ColumnColor:
                                value = ParseString(row[i], element);
                                break;
                        }
                    }
                    else
                    {
                        switch (column)
                        {
                            case ColumnLatitude:
                                value = ParseString(row[i], element);
                                break;

                            case ColumnLongitude:
                                value = ParseString(row[i], element);
                                break;
                        }
                    }

                    var index = columns.IndexOf(column);
                    if (index != -1)
                    {
                        // As in the chart table, columns are created in columns order from the
                        // first row, and their type follows that row's parsed value.
                        if (!dataTable.Columns.Contains($"T.{column}"))
                            dataTable.Columns.Add($"T.{column}", value is string ? typeof(string) : typeof(decimal));

                        values[index] = value;
                    }
                    i++;
                }

                dataTable.Rows.Add(values);
            }

            // The table is grouped with the meters but, unlike the chart table, not sorted.
            return StiDataGrouper.Group(element.GetDictionary(), dataTable, meters.ToList());
        }

        /// <summary>
        /// Only Latitude and Longitude become meters here, in any map mode. Both are kept as
        /// strings, and the result is grouped like the online map table.
        /// </summary>
        public static StiDataTable GetRegionMapDataTable(string content, IStiElement element)
        {
            var map = element as StiRegionMapElement;

            var rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromCache(element, out var columnNames);

            if (rows == null)
                rows = StiStringsTableHelper.LoadColumnsAndStringRowsFromPackedString(content, out columnNames);

            var columns = new List<string>();
            var meters = new List<IStiMeter>();

            foreach (var column in columnNames)
            {
                var beforeCount = meters.Count;

                switch (column)
                {
                    case ColumnLatitude:
                        meters.Add(new StiLatitudeMapMeter { Expression = $"T.{ColumnLatitude}", Label = Loc.GetMain(ColumnLatitude) });
                        break;

                    case ColumnLongitude:
                        meters.Add(new StiLongitudeMapMeter { Expression = $"T.{ColumnLongitude}", Label = Loc.GetMain(ColumnLongitude) });
                        break;
                }

                if (meters.Count != beforeCount)
                    columns.Add(column);
            }

            // Without rows the latitude and longitude meters are returned over an empty data set.
            if (rows == null || !rows.Any())
                return new StiDataTable(meters, new List<object[]>());

            var dataTable = new DataTable
            {
                TableName = "T"
            };

            foreach (var row in rows)
            {
                var values = new object[columns.Count];

                int i = 0;

                foreach (var column in columnNames)
                {
                    object value = null;
                    switch (column)
                    {
                        case ColumnLatitude:
                            value = ParseString(row[i], element);
                            break;

                        case ColumnLongitude:
                            value = ParseString(row[i], element);
                            break;
                    }

                    // A cell is stored only when its column produced a meter; i advances for every
                    // name so later cells stay aligned.
                    var index = columns.IndexOf(column);
                    if (index != -1)
                    {
                        if (!dataTable.Columns.Contains($"T.{column}"))
                            dataTable.Columns.Add($"T.{column}", value is string ? typeof(string) : typeof(decimal));

                        values[index] = value;
                    }
                    i++;
                }

                dataTable.Rows.Add(values);
            }

            // Grouping is done with the dictionary of the element's report data and the coordinate
            // meters; no sorting is applied.
            return StiDataGrouper.Group(element.GetDictionary(), dataTable, meters.ToList());
        }
        #endregion
    }
}
