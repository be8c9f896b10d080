using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Engine
{
    /// <summary>
    /// Builds the rendered copy of a chart: each series gets its values and arguments, from the rows of the data
    /// (its value and argument columns or expressions, the rows of one argument summed), else from its typed lists; a
    /// key column splits the rows into one series a key (series from data); then the values are filtered, sorted and
    /// cut to their top N.
    /// The rows are those of the chart: related to the current row of its master, passing its filters, in the order of
    /// its sort, or its CountData rows when it has no data source.
    /// </summary>
    public class StiChartV2Builder : StiComponentV2Builder
    {
        #region Methods
        public override StiComponent InternalRender(StiComponent masterComp)
        {
            var chart = (StiChart)base.InternalRender(masterComp);
            RenderSeries((StiChart)masterComp, chart);
            return chart;
        }

        /// <summary>
        /// Fills the series of the rendered chart from the data of the master chart's report.
        /// </summary>
        public static void RenderSeries(StiChart masterChart, StiChart chart)
        {
            var seriesList = new List<StiSeries>();
            foreach (StiSeries series in chart.Series)
            {
                // The rows of the data source, else the CountData rows of a chart without one.
                var source = GetDataSource(chart, series);
                if (source == null && (masterChart.CountData <= 0 || !HasData(series)))
                {
                    FillFromLists(masterChart, series);
                    seriesList.Add(series);
                    continue;
                }

                var rows = ReadRows(masterChart, series, source);
                if (string.IsNullOrEmpty(series.AutoSeriesKeyDataColumn))
                {
                    SetValues(series, rows);
                    seriesList.Add(series);
                    continue;
                }

                // Series from data: one series a key, in the order the keys come.
                foreach (var group in rows.GroupBy(r => r.Key?.ToString() ?? string.Empty))
                {
                    var keySeries = (StiSeries)series.Clone();
                    var first = group.First();
                    keySeries.Title = first.Title?.ToString() ?? group.Key;
                    SetValues(keySeries, group.ToList());
                    if (first.Color != null)
                    {
                        keySeries.AllowApplyStyle = false;
                        keySeries.Core.ApplyStyle(chart.Style, GetColor(first.Color));
                    }
                    seriesList.Add(keySeries);
                }
            }

            chart.Series.Clear();
            foreach (var series in seriesList)
            {
                if (series.Filters.Count > 0)
                    Reorder(series, Enumerable.Range(0, series.Values.Length).Where(series.IsFiltered).ToList());
                Sort(series);
                ApplyTopN(series);
                chart.Series.Add(series);
            }
        }

        private static bool HasData(StiSeries series)
        {
            return !string.IsNullOrEmpty(series.ValueDataColumn) || !string.IsNullOrWhiteSpace(series.Value?.Value)
                || !string.IsNullOrEmpty((series as StiFinancialSeries)?.ValueDataColumnClose);
        }

        private static StiDataSource GetDataSource(StiChart chart, StiSeries series)
        {
            var dictionary = chart.Report?.Dictionary;
            if (dictionary == null || !HasData(series)) return null;
            if (chart.DataSource != null) return chart.DataSource;

            var column = !string.IsNullOrEmpty(series.ValueDataColumn) ? series.ValueDataColumn : series.ArgumentDataColumn;
            return string.IsNullOrEmpty(column) ? null : StiDataColumn.GetDataSourceFromDataColumn(dictionary, column);
        }

        private sealed class Row
        {
            public double? Value;
            public double? ValueEnd;
            public double? Weight;
            public double?[] Financial;
            public object Argument;
            public object Target;
            public object Key;
            public object Title;
            public object Color;
        }

        /// <summary>
        /// Reads the value, argument (and end value, weight, key, title and color) of each row of the data source
        /// (without one, of the CountData rows of the chart) that passes the filters of the chart; a chart with a
        /// master component and a relation takes the rows related to the master's current row; they come in the order
        /// of the chart's sort. The rows and the position of the source are given back afterwards.
        /// </summary>
        private static List<Row> ReadRows(StiChart chart, StiSeries series, StiDataSource source)
        {
            var rows = new List<Row>();
            var sourceRows = source?.Rows;
            var position = source?.Position ?? chart.Position;
            var filter = chart.FilterOn && chart.Filters.Count > 0;
            var sourceName = source?.Name ?? chart.DataSourceName;
            var sorts = StiDataFilterHelper.GetSorts(chart.Sort, sourceName);
            var sortValues = new List<object[]>();
            var range = series as StiRangeSeries;
            var bubble = series as StiBubbleSeries;
            var financial = series as StiFinancialSeries;
            var sankey = series as StiSankeySeries;
            try
            {
                if (source != null && chart.MasterComponent != null && !string.IsNullOrEmpty(chart.DataRelationName))
                    source.SetDetails(chart.DataRelationName);

                var count = source?.Count ?? chart.CountData;
                for (var index = 0; index < count; index++)
                {
                    if (source != null) source.Position = index;
                    else chart.Position = index;
                    if (filter && !StiDataFilterHelper.IsTrue(chart.Filters, chart.FilterMode, sourceName, e => Evaluate(chart, null, e))) continue;

                    var row = new Row
                    {
                        Value = StiSeries.ToValue(Evaluate(chart, series.ValueDataColumn, series.Value?.Value)),
                        Argument = Evaluate(chart, series.ArgumentDataColumn, series.Argument?.Value),
                        Key = Evaluate(chart, series.AutoSeriesKeyDataColumn, null),
                        Title = Evaluate(chart, series.AutoSeriesTitleDataColumn, null),
                        Color = Evaluate(chart, series.AutoSeriesColorDataColumn, null)
                    };
                    if (range != null) row.ValueEnd = StiSeries.ToValue(Evaluate(chart, range.ValueDataColumnEnd, range.ValueEnd?.Value));
                    if (sankey != null) row.Target = Evaluate(chart, sankey.TargetDataColumn, sankey.Target?.Value);
                    if (bubble != null) row.Weight = StiSeries.ToValue(Evaluate(chart, bubble.WeightDataColumn, null));
                    if (financial != null)
                        row.Financial = new[] { financial.ValueDataColumnOpen, financial.ValueDataColumnClose, financial.ValueDataColumnHigh, financial.ValueDataColumnLow }
                            .Select(c => StiSeries.ToValue(Evaluate(chart, c, null))).ToArray();
                    rows.Add(row);
                    sortValues.Add(sorts.Select(sort => StiParser.ParseTextValue(sort.Key, chart)).ToArray());
                }

                if (sorts.Count > 0)
                {
                    var comparer = Comparer<int>.Create((a, b) =>
                    {
                        for (var level = 0; level < sorts.Count; level++)
                        {
                            var result = StiDataFilterHelper.CompareValues(sortValues[a][level], sortValues[b][level]);
                            if (result != 0) return sorts[level].Value ? -result : result;
                        }
                        return 0;
                    });
                    var unsorted = rows;
                    rows = Enumerable.Range(0, unsorted.Count).OrderBy(i => i, comparer).Select(i => unsorted[i]).ToList();
                }
            }
            finally
            {
                if (source != null)
                {
                    source.SetRows(sourceRows);
                    source.Position = position;
                }
                else
                    chart.Position = position;
            }
            return rows;
        }

        private static void SetValues(StiSeries series, List<Row> rows)
        {
            // The rows of one argument make one point of the sum of their values (the points of a scatter series and
            // the links of a sankey series stand each on their own).
            if (!(series is StiScatterSeries || series is StiSankeySeries))
                rows = rows.GroupBy(r => r.Argument ?? r).Select(g => g.Count() == 1 ? g.First() : new Row
                {
                    Value = g.Sum(r => r.Value), ValueEnd = g.Sum(r => r.ValueEnd), Argument = g.Key, Financial = g.First().Financial
                }).ToList();

            series.Values = rows.Select(r => r.Value).ToArray();
            series.Arguments = rows.Select(r => r.Argument).ToArray();
            if (series is StiRangeSeries range) range.ValuesEnd = rows.Select(r => r.ValueEnd).ToArray();
            if (series is StiBubbleSeries bubble) bubble.Weights = rows.Select(r => r.Weight ?? 0).ToArray();
            if (series is StiSankeySeries sankey) sankey.Targets = rows.Select(r => r.Target).ToArray();
            if (series is StiFinancialSeries financial)
            {
                financial.ValuesOpen = rows.Select(r => r.Financial[0]).ToArray();
                financial.ValuesClose = rows.Select(r => r.Financial[1]).ToArray();
                financial.ValuesHigh = rows.Select(r => r.Financial[2]).ToArray();
                financial.ValuesLow = rows.Select(r => r.Financial[3]).ToArray();
                financial.Values = financial.ValuesClose;
            }
        }

        /// <summary>
        /// The values and arguments typed in the lists of the series (their expressions evaluated).
        /// </summary>
        private static void FillFromLists(StiChart chart, StiSeries series)
        {
            var values = StiSeries.GetValuesFromString(EvaluateList(chart, series.ListOfValues?.Value));
            var arguments = StiSeries.GetArgumentsFromString(EvaluateList(chart, series.ListOfArguments?.Value));
            if (values.Length > 0) series.Values = values;
            if (arguments.Length > 0) series.Arguments = arguments;
            if (series is StiSankeySeries sankey)
            {
                var targets = StiSeries.GetArgumentsFromString(EvaluateList(chart, sankey.ListOfTargets?.Value));
                if (targets.Length > 0) sankey.Targets = targets;
            }
            if (series is StiRangeSeries range)
            {
                var ends = StiSeries.GetValuesFromString(EvaluateList(chart, range.ListOfValuesEnd?.Value));
                if (ends.Length > 0) range.ValuesEnd = ends;
            }
        }

        private static string EvaluateList(StiChart chart, string list)
        {
            if (string.IsNullOrEmpty(list) || !list.Contains("{")) return list;
            return StiParser.ParseTextValue(list, chart)?.ToString();
        }

        /// <summary>
        /// The value of a data column (Source.Column), else of an expression ({…} in a text, or a bare expression).
        /// </summary>
        private static object Evaluate(StiChart chart, string column, string expression)
        {
            if (!string.IsNullOrEmpty(column))
                return StiParser.ParseTextValue("{" + column + "}", chart);
            if (string.IsNullOrWhiteSpace(expression))
                return null;

            expression = expression.Trim();
            return StiParser.ParseTextValue(expression.Contains("{") ? expression : "{" + expression + "}", chart);
        }

        private static Color GetColor(object value)
        {
            if (value is Color color) return color;
            var text = value.ToString();
            try
            {
                return ColorTranslator.FromHtml(text);
            }
            catch (Exception)
            {
                return Color.Gray;
            }
        }

        private static void Sort(StiSeries series)
        {
            if (series.SortBy == StiSeriesSortType.None || series.Values.Length == 0) return;

            var indexes = Enumerable.Range(0, series.Values.Length).ToList();
            Func<int, object> key = series.SortBy == StiSeriesSortType.Value
                ? i => series.Values[i] ?? double.MinValue
                : i => i < series.Arguments.Length ? series.Arguments[i]?.ToString() : null;
            indexes = series.SortDirection == StiSeriesSortDirection.Descending
                ? indexes.OrderByDescending(key).ToList()
                : indexes.OrderBy(key).ToList();
            Reorder(series, indexes);
        }

        /// <summary>
        /// Keeps the Count greatest (or least) values, the others summed into one value titled OthersText.
        /// </summary>
        private static void ApplyTopN(StiSeries series)
        {
            var topN = series.TopN;
            if (!series.TopNAllowed || topN == null || topN.Mode == StiTopNMode.None || series.Values.Length <= topN.Count) return;

            var ordered = Enumerable.Range(0, series.Values.Length).OrderBy(i => series.Values[i] ?? double.MinValue).ToList();
            if (topN.Mode == StiTopNMode.Top) ordered.Reverse();

            var kept = ordered.Take(topN.Count).OrderBy(i => i).ToList();
            var others = ordered.Skip(topN.Count).Sum(i => series.Values[i] ?? 0);
            Reorder(series, kept);
            if (topN.ShowOthers)
            {
                series.Values = series.Values.Concat(new double?[] { others }).ToArray();
                series.Arguments = series.Arguments.Concat(new object[] { topN.OthersText }).ToArray();
            }
        }

        private static void Reorder(StiSeries series, List<int> indexes)
        {
            series.Values = indexes.Select(i => series.Values[i]).ToArray();
            series.Arguments = indexes.Select(i => i < series.Arguments.Length ? series.Arguments[i] : null).ToArray();
            if (series is StiRangeSeries range && range.ValuesEnd.Length > 0)
                range.ValuesEnd = indexes.Select(i => i < range.ValuesEnd.Length ? range.ValuesEnd[i] : null).ToArray();
            if (series is StiBubbleSeries bubble && bubble.Weights.Length > 0)
                bubble.Weights = indexes.Select(i => i < bubble.Weights.Length ? bubble.Weights[i] : 0).ToArray();
        }
        #endregion
    }
}
