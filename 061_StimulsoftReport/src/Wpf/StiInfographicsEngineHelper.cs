/*
 * Turns the infographic components of a dashboard (charts, tables, gauges and maps) into arrays of
 * column values. It resolves each item's column reference against the report dictionary, queues
 * the resolved dimension and measure fields, runs them through the report's data engine, and maps
 * the result columns back to items by position. That mapping relies on the engine returning
 * dimension columns first and measure columns after, each in the order they were queued.
 * PrepareDashboardDataEx sends each component to its own Run method, while PrepareDashboardData
 * merges every chart, table and gauge into one query. Small helpers convert the resulting object
 * arrays to doubles.
 */
#region Using directives

using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Data;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Chart;
#endregion

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Holds no state; every method reaches the report through the dashboard or component passed
    /// in, and every engine call gets the caller's filter list unchanged.
    /// </summary>
    public static class StiInfographicsEngineHelper
    {
        #region Methods
        /// <summary>
        /// Collects the fields of all charts, tables and gauges into one deduplicated query and
        /// returns a two-element array: dimension values keyed by column name, then measure values
        /// keyed by column name. Map components are not read here.
        /// </summary>
        public static object[] PrepareDashboardData(StiDashboard dashbboard, List<XFilter> filters)
        {
            // The name lists serve two purposes: they are the duplicate check, and they record the
            // order in which fields were queued, which is the order used later to read result
            // columns.
            var dimensionNames = new List<string>();
            var measureNames = new List<string>();
            var dimensions = new List<XDimensionField>();
            var measures = new List<XMeasureField>();
            var report = dashbboard.Report;
            foreach (var comp in dashbboard.Components)
            {
                if (comp is StiInfographicsChart)
                {
                    var chart = (StiInfographicsChart)comp;
                    // A dimension is skipped when its column text is empty, when its data source
                    // or column can't be resolved, or when an earlier dimension already used that
                    // column name. The check compares only the column name, so equal names from
                    // different sources count as one field.
                    foreach (StiChartDimension item in chart.Dimensions)
                    {
                        if (string.IsNullOrEmpty(item.Column))
                            continue;
                        var source = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, item.Column);
                        if (source == null)
                            continue;
                        var column = StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, item.Column);
                        if (column == null || dimensionNames.Contains(column.Name))
                            continue;
                        dimensionNames.Add(column.Name);
                        var dimension = new XDimensionField(source.Name, column.Name, column.Type, item.Function);
                        dimensions.Add(dimension);
                    }
                    // Measures keep a separate name list, so one column can be queued once as a
                    // dimension and once as a measure.
                    foreach (StiChartMeasure item in chart.Measures)
                    {
                        if (string.IsNullOrEmpty(item.Column))
                            continue;
                        var source = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, item.Column);
                        if (source == null)
                            continue;
                        var column = StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, item.Column);
                        if (column == null || measureNames.Contains(column.Name))
                            continue;
                        measureNames.Add(column.Name);
                        var measure = new XMeasureField(source.Name, column.Name, item.Function);
                        measures.Add(measure);
                    }
                }
                else if (comp is StiInfographicsTable)
                {
                    var table = (StiInfographicsTable)comp;
                    // Feeds the same lists as the chart loops. A column used by both a chart and a
                    // table is queried once, and the aggregation function of whichever item came
                    // first is kept.
                    foreach (StiDimension item in table.Dimensions)
                    {
                        if (string.IsNullOrEmpty(item.Column))
                            continue;
                        var source = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, item.Column);
                        if (source == null)
                            continue;
                        var column = StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, item.Column);
                        if (column == null || dimensionNames.Contains(column.Name))
                            continue;
                        dimensionNames.Add(column.Name);
                        var dimension = new XDimensionField(source.Name, column.Name, column.Type, item.Function);
                        dimensions.Add(dimension);
                    }
                    foreach (StiMeasure item in table.Measures)
                    {
                        if (string.IsNullOrEmpty(item.Column))
                            continue;
                        var source = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, item.Column);
                        if (source == null)
                            continue;
                        var column = StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, item.Column);
                        if (column == null || measureNames.Contains(column.Name))
                            continue;
                        measureNames.Add(column.Name);
                        var measure = new XMeasureField(source.Name, column.Name, item.Function);
                        measures.Add(measure);
                    }
                }
                else if (comp is StiInfographicsGauge)
                {
                    var gauge = (StiInfographicsGauge)comp;
                    // A gauge adds at most one measure, and no dimension.
                    if (gauge.Measure != null && !string.IsNullOrEmpty(gauge.Measure.Column))
                    {
                        var source = StiDataColumn.GetDataSourceFromDataColumn(report.Dictionary, gauge.Measure.Column);
                        if (source != null)
                        {
                            var column = StiDataColumn.GetDataColumnFromColumnName(report.Dictionary, gauge.Measure.Column);
                            if (column != null && !measureNames.Contains(column.Name))
                            {
                                measureNames.Add(column.Name);
                                var measure = new XMeasureField(source.Name, column.Name, gauge.Measure.Function);
                                measures.Add(measure);
                            }
                        }
                    }
                }
            }

            // Builder receives dimension values and Measures receives measure values; both are
            // keyed by column name.
            var Builder = new Dictionary<string, object[]>();
            var Measures = new Dictionary<string, object[]>();

            // A single engine run covers every queued field, and the using block disposes the
            // result table.
            using (var table = report.DataEngine.Run(dimensions, measures, filters))
            {
                // When the result has no columns, both dictionaries are returned empty.
                if (table.Columns.Count > 0)
                {
                    var index = 0;
                    // The index is not reset between the two loops, so measure columns are read
                    // from the position right after the last dimension column.
                    foreach (string column in dimensionNames)
                    {
                        Builder.Add(column, ToObjectArray(table, table.Columns[index]));
                        index++;
                    }
                    foreach (string column in measureNames)
                    {
                        Measures.Add(column, ToObjectArray(table, table.Columns[index]));
                        index++;
                    }
                }
            }

            return new object[] { Builder, Measures };
        }

        /// <summary>
        /// Unlike PrepareDashboardData, this queries each component separately and includes maps.
        /// Results are keyed by the component object, and component types other than the four
        /// handled here are left out of the dictionary.
        /// </summary>
        public static Dictionary<object, object> PrepareDashboardDataEx(StiDashboard dashbboard, List<XFilter> filters)
        {
            var list = new Dictionary<object, object>();
            foreach (var comp in dashbboard.Components)
            {
                if (comp is StiInfographicsChart)
                {
                    list.Add(comp, RunChart((StiInfographicsChart)comp, filters));
                }
                else if (comp is StiInfographicsTable)
                {
                    list.Add(comp, RunTable((StiInfographicsTable)comp, filters));
                }
                else if (comp is StiInfographicsGauge)
                {
                    list.Add(comp, RunGauge((StiInfographicsGauge)comp, filters));
                }
                else if (comp is StiInfographicsMap)
                {
                    list.Add(comp, RunMap((StiInfographicsMap)comp, filters));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null when the gauge has no usable measure or the engine returns no columns.
        /// Otherwise it returns five floats: the aggregated value, a minimum, a maximum, a tenth of
        /// the scale from GetSummary, and half of that tenth.
        /// </summary>
        public static float[] RunGauge(StiInfographicsGauge gauge, List<XFilter> filters)
        {
            if (gauge.Measure != null && !string.IsNullOrEmpty(gauge.Measure.Column))
            {
                StiDataColumn column = null;
                var source = StiDataColumn.GetDataSourceFromDataColumn(gauge.Report.Dictionary, gauge.Measure.Column);
                if (source != null)
                    column = StiDataColumn.GetDataColumnFromColumnName(gauge.Report.Dictionary, gauge.Measure.Column);

                if (source != null && column != null)
                {
                    // Three aggregations of the same column with no dimensions. The result is read
                    // as a single row whose columns come in this order.
                    var measures = new List<XMeasureField>()
                    {
                        new XMeasureField(source.Name, column.Name, gauge.Measure.Function),
                        new XMeasureField(source.Name, column.Name, XMeasureFunction.Min),
                        new XMeasureField(source.Name, column.Name, XMeasureFunction.Max),
                    };

                    using (var table = gauge.Report.DataEngine.Run(new List<XDimensionField>(), measures, filters))
                    {
                        if (table.Columns.Count == 0)
                            return null;

                        // Each of the three values is rounded to a whole number before any other
                        // use.
                        var values = new float[5];
                        values[0] = (float)System.Math.Round(Convert.ToDecimal(table.Rows[0].ItemArray[0]));
                        values[1] = (float)System.Math.Round(Convert.ToDecimal(table.Rows[0].ItemArray[1]));
                        values[2] = (float)System.Math.Round(Convert.ToDecimal(table.Rows[0].ItemArray[2]));

                        float summary = GetSummary(values[0], values[1], values[2]);

                        // The range is widened when the value lies on or outside a bound. For
                        // value 20, min 20 and max 20, the summary is 20, so min becomes round(20
                        // - 6) = 14 and max becomes round(20 + 6) = 26.
                        if (values[0] <= values[1])
                            values[1] = (float)System.Math.Round(values[0] - (summary * 0.3f));

                        if (values[0] >= values[2])
                            values[2] = (float)System.Math.Round(values[0] + (summary * 0.3f));

                        // For value 50, min 10 and max 90, the summary is 90, neither bound
                        // changes, index 3 is 9, and index 4 is Math.Round(4.5) = 4, because
                        // rounding goes to even by default.
                        values[3] = (float)System.Math.Round(summary / 10);
                        values[4] = (float)System.Math.Round(values[3] / 2);

                        return values;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the largest of the value, the rounded range (max minus min), min and max. When
        /// that largest number is exactly 0, it returns 100 instead.
        /// </summary>
        private static float GetSummary(float value, float min, float max)
        {
            float sum = (float)System.Math.Round(max - min);
            float numFrom = System.Math.Max(value, sum);
            numFrom = System.Math.Max(numFrom, min);
            numFrom = System.Math.Max(numFrom, max);
            // This fallback keeps an all-zero gauge from getting a zero scale, which would make
            // both derived step values zero.
            if (numFrom == 0)
                numFrom = 100;
            return numFrom;
        }

        /// <summary>
        /// Returns one entry for every dimension, measure and, for bubble charts, weight item.
        /// Items whose column can't be resolved keep a null value. If the engine returns no
        /// columns, the dictionary is emptied.
        /// </summary>
        public static Dictionary<object, object[]> RunChart(StiInfographicsChart chart, List<XFilter> filters)
        {
            var data = new Dictionary<object, object[]>();
            var dims = new List<XDimensionField>();
            var meas = new List<XMeasureField>();
            // keys runs parallel to the result columns: dimension keys first, then weight keys,
            // then measure keys.
            var keys = new List<object>();

            foreach (StiChartDimension di in chart.Dimensions)
            {
                XDimensionField dimension = null;

                if (!string.IsNullOrEmpty(di.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(chart.Report.Dictionary, di.Column);
                    if (source != null)
                        column = StiDataColumn.GetDataColumnFromColumnName(chart.Report.Dictionary, di.Column);

                    if (source != null && column != null)
                    {
                        dimension = new XDimensionField(source.Name, column.Name, column.Type, di.Function);
                        dims.Add(dimension);
                    }
                }

                data.Add(di, null);
                // A null key marks an unresolved item. The column index below advances only past
                // resolved keys, so keys must be filled in the same order as the result columns.
                keys.Add(dimension == null ? null : di);
            }
            // Counts every dimension key, including nulls, so weight keys can be inserted right
            // after them.
            var dimKeyCount = keys.Count;
            foreach (StiChartMeasure me in chart.Measures)
            {
                XMeasureField measure = null;

                if (!string.IsNullOrEmpty(me.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(chart.Report.Dictionary, me.Column);
                    if (source != null)
                        column = StiDataColumn.GetDataColumnFromColumnName(chart.Report.Dictionary, me.Column);

                    if (source != null && column != null)
                    {
                        measure = new XMeasureField(source.Name, column.Name, me.Function);
                        meas.Add(measure);
                    }
                }

                data.Add(me, null);
                keys.Add(measure == null ? null : me);
            }
            // Weights are read only when the first series is a bubble series; with any other first
            // series, weight items get no entry at all.
            if (chart.Series.Count > 0)
            {
                var series = chart.Series[0] as StiBubbleSeries;
                if (series != null)
                {
                    foreach (StiChartWeight weight in chart.Weights)
                    {
                        XDimensionField size = null;

                        if (!string.IsNullOrEmpty(weight.Column))
                        {
                            StiDataColumn column = null;
                            var source = StiDataColumn.GetDataSourceFromDataColumn(chart.Report.Dictionary, weight.Column);
                            if (source != null)
                                column = StiDataColumn.GetDataColumnFromColumnName(chart.Report.Dictionary, weight.Column);

                            if (source != null && column != null)
                            {
                                // Weights are queued as plain dimensions with no function, so
                                // their raw values come back as a grouping column.
                                size = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                                dims.Add(size);
                            }
                        }

                        data.Add(weight, null);
                        // Weight fields were appended to dims after the chart dimensions, so their
                        // keys must go at the same position in keys, before the measures. With
                        // dimensions A and B, measure M and weight W, dims is [A, B, W] and keys
                        // becomes [A, B, W, M].
                        keys.Insert(dimKeyCount++, size == null ? null : weight);
                    }
                }
            }

            // Only the branch that has result columns disposes the table.
            var table = chart.Report.DataEngine.Run(dims, meas, filters);
            if (table.Columns.Count > 0)
            {
                var index = 0;
                foreach (var key in keys)
                {
                    if (key != null)
                    {
                        data[key] = ToObjectArray(table, table.Columns[index]);
                        index++;
                    }
                }
                table.Dispose();
                table = null;
            }
            else
            {
                // Clearing the dictionary gives the caller an empty result rather than item keys
                // holding null values.
                data.Clear();
            }
            return data;
        }

        /// <summary>
        /// Follows the same path as RunChart without weights: dimension keys, then measure keys,
        /// each null when its column can't be resolved, read in step with the result columns.
        /// </summary>
        public static Dictionary<object, object[]> RunTable(StiInfographicsTable table, List<XFilter> filters)
        {
            var data = new Dictionary<object, object[]>();
            var dims = new List<XDimensionField>();
            var meas = new List<XMeasureField>();
            var keys = new List<object>();

            foreach (StiDimension di in table.Dimensions)
            {
                XDimensionField dimension = null;

                if (!string.IsNullOrEmpty(di.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(table.Report.Dictionary, di.Column);
                    if (source != null)
                        column = StiDataColumn.GetDataColumnFromColumnName(table.Report.Dictionary, di.Column);

                    if (source != null && column != null)
                    {
                        dimension = new XDimensionField(source.Name, column.Name, column.Type, di.Function);
                        dims.Add(dimension);
                    }
                }

                data.Add(di, null);
                keys.Add(dimension == null ? null : di);
            }
            foreach (StiMeasure me in table.Measures)
            {
                XMeasureField measure = null;

                if (!string.IsNullOrEmpty(me.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(table.Report.Dictionary, me.Column);
                    if (source != null)
                        column = StiDataColumn.GetDataColumnFromColumnName(table.Report.Dictionary, me.Column);

                    if (source != null && column != null)
                    {
                        measure = new XMeasureField(source.Name, column.Name, me.Function);
                        meas.Add(measure);
                    }
                }

                data.Add(me, null);
                keys.Add(measure == null ? null : me);
            }
            // t is the engine result. It has a separate name because the parameter is already
            // called table.
            var t = table.Report.DataEngine.Run(dims, meas, filters);
            if (t.Columns.Count > 0)
            {
                var index = 0;
                foreach (var key in keys)
                {
                    if (key != null)
                    {
                        data[key] = ToObjectArray(t, t.Columns[index]);
                        index++;
                    }
                }
                t.Dispose();
                t = null;
            }
            else
            {
                data.Clear();
            }
            return data;
        }

        /// <summary>
        /// Queries only dimensions, with no aggregation, for the key, name, value, group and color
        /// slots of the map. When the key slot is null, the method returns an empty dictionary
        /// without running the engine.
        /// </summary>
        public static Dictionary<object, object[]> RunMap(StiInfographicsMap map, List<XFilter> filters)
        {
            var data = new Dictionary<object, object[]>();
            var dims = new List<XDimensionField>();
            // list records each queued column expression in the order its field was added to dims,
            // so an expression's index in list equals its result column index.
            var list = new List<string>();

            if (map.DataColumnKeyDimension != null)
            {
                XDimensionField dimension = null;

                if (!string.IsNullOrEmpty(map.DataColumnKeyDimension.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(map.Report.Dictionary, map.DataColumnKeyDimension.Column);

                    if (source != null)
                    {
                        column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, map.DataColumnKeyDimension.Column);

                        // Deduplication compares the raw column text, not the resolved name. Two
                        // slots that point at the same column share one queried field.
                        if (column != null && !list.Contains(map.DataColumnKeyDimension.Column))
                        {
                            dimension = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                            list.Add(map.DataColumnKeyDimension.Column);
                            dims.Add(dimension);
                        }
                    }
                }

                data.Add(map.DataColumnKeyDimension, null);
            }
            else
            {
                return data;
            }

            // The other four slots are optional. Each adds its own entry even when its column is
            // skipped as a duplicate.
            if (map.DataColumnNameDimension != null)
            {
                XDimensionField dimension = null;
                if (!string.IsNullOrEmpty(map.DataColumnNameDimension.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(map.Report.Dictionary, map.DataColumnNameDimension.Column);
                    if (source != null)
                    {
                        column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, map.DataColumnNameDimension.Column);

                        if (column != null && !list.Contains(map.DataColumnNameDimension.Column))
                        {
                            dimension = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                            list.Add(map.DataColumnNameDimension.Column);
                            dims.Add(dimension);
                        }
                    }
                }
                data.Add(map.DataColumnNameDimension, null);
            }
            if (map.DataColumnValueDimension != null)
            {
                XDimensionField dimension = null;
                if (!string.IsNullOrEmpty(map.DataColumnValueDimension.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(map.Report.Dictionary, map.DataColumnValueDimension.Column);
                    if (source != null)
                    {
                        column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, map.DataColumnValueDimension.Column);

                        if (column != null && !list.Contains(map.DataColumnValueDimension.Column))
                        {
                            dimension = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                            list.Add(map.DataColumnValueDimension.Column);
                            dims.Add(dimension);
                        }
                    }
                }
                data.Add(map.DataColumnValueDimension, null);
            }
            if (map.DataColumnGroupDimension != null)
            {
                XDimensionField dimension = null;
                if (!string.IsNullOrEmpty(map.DataColumnGroupDimension.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(map.Report.Dictionary, map.DataColumnGroupDimension.Column);
                    if (source != null)
                    {
                        column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, map.DataColumnGroupDimension.Column);

                        if (column != null && !list.Contains(map.DataColumnGroupDimension.Column))
                        {
                            dimension = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                            list.Add(map.DataColumnGroupDimension.Column);
                            dims.Add(dimension);
                        }
                    }
                }
                data.Add(map.DataColumnGroupDimension, null);
            }
            if (map.DataColumnColorDimension != null)
            {
                XDimensionField dimension = null;
                if (!string.IsNullOrEmpty(map.DataColumnColorDimension.Column))
                {
                    StiDataColumn column = null;
                    var source = StiDataColumn.GetDataSourceFromDataColumn(map.Report.Dictionary, map.DataColumnColorDimension.Column);
                    if (source != null)
                    {
                        column = StiDataColumn.GetDataColumnFromColumnName(map.Report.Dictionary, map.DataColumnColorDimension.Column);

                        if (column != null && !list.Contains(map.DataColumnColorDimension.Column))
                        {
                            dimension = new XDimensionField(source.Name, column.Name, column.Type, XDimensionFunction.None);
                            list.Add(map.DataColumnColorDimension.Column);
                            dims.Add(dimension);
                        }
                    }
                }
                data.Add(map.DataColumnColorDimension, null);
            }
            // An empty measure list makes every result column a dimension column.
            var table = map.Report.DataEngine.Run(dims, new List<XMeasureField>(), filters);
            if (table.Columns.Count > 0)
            {
                // The keys are copied first, so values can be assigned without enumerating the
                // dictionary while it changes.
                var keys = new List<StiMapDimension>();
                foreach (StiMapDimension item in data.Keys)
                {
                    keys.Add(item);
                }
                foreach (var key in keys)
                {
                    if (key != null && !string.IsNullOrEmpty(key.Column))
                    {
                        // Looking up by column text lets slots that share a column receive the
                        // same values. A slot whose column wasn't queued keeps null.
                        var index = list.IndexOf(key.Column);
                        if (index >= 0)
                            data[key] = ToObjectArray(table, table.Columns[index]);
                    }
                }
                table.Dispose();
                table = null;
            }
            else
            {
                data.Clear();
            }
            return data;
        }

        /// <summary>
        /// Returns the part after the dot only when the text has exactly one dot: "Orders.Total"
        /// gives "Total", while "Total" and "A.B.C" give null, as does empty or null text.
        /// </summary>
        public static string GetColumnName(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var parts = text.Split('.');
            if (parts.Length != 2)
                return null;
            return parts[1];
        }

        /// <summary>
        /// Reads the given column from every row in row order. Database nulls stay as DBNull
        /// entries in the returned array.
        /// </summary>
        private static object[] ToObjectArray(DataTable table, DataColumn column)
        {
            var dr = table.AsEnumerable().Select(x => x[column]);
            return (new List<object>(dr)).ToArray();
        }

        /// <summary>
        /// Output length and order match the input; each item is converted through decimal to
        /// double.
        /// </summary>
        public static double?[] ToDoubleNullArray(object[] values)
        {
            var index = 0;
            var array = new double?[values.Length];
            foreach (var item in values)
            {
                // Both null and DBNull become a null entry, so missing cells survive the
                // conversion.
                array[index] = item == null || item is DBNull ? (double?)null : (double)Convert.ToDecimal(item);
                index++;
            }
            return array;
        }

        public static double[] ToDoubleArray(object[] values)
        {
            var index = 0;
            var array = new double[values.Length];
            foreach (var item in values)
            {
                array[index] = (double)Convert.ToDecimal(item);
                index++;
            }
            return array;
        }
        #endregion
    }
}
