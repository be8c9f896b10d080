using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Comparers;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Data.Parsers
{
    /// <summary>
    /// Makes one result row per group: dimension meters take the group's key values, measure
    /// meters ("Sum(Orders.Amount)") aggregate the named column over the group's rows.
    /// </summary>
    public class StiMeasureDataParser
    {
        #region Properties
        public IStiAppDictionary Dictionary { get; }

        public DataTable Table { get; }

        public List<IStiMeter> Meters { get; }

        public IEnumerable<IGrouping<object[], object[]>> Groups { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the result rows in group order, each with one cell per meter in meter order.
        /// </summary>
        public IEnumerable<object[]> Calculate()
        {
            foreach (var group in Groups)
            {
                var record = new object[Meters.Count];
                var dimensionIndex = 0;

                for (var index = 0; index < Meters.Count; index++)
                {
                    var expression = Meters[index].Expression;

                    if (Funcs.IsMeasureFunction(expression))
                        record[index] = Aggregate(StiExpressionHelper.GetFunction(expression), StiExpressionHelper.RemoveFunction(expression), group);
                    else
                        record[index] = group.Key[dimensionIndex++];
                }

                yield return record;
            }
        }

        /// <summary>
        /// Empty cells (null, DBNull) take no part. With no values, Sum, Count and DistinctCount give
        /// 0 and the others null; Sum, Avg and Median give decimals.
        /// </summary>
        private object Aggregate(string function, string argument, IEnumerable<object[]> rows)
        {
            var columnIndex = Table.Columns.IndexOf(argument);

            // Count() without a column counts the rows of the group.
            if (columnIndex == -1 && string.IsNullOrWhiteSpace(argument) && Funcs.ToLowerCase(function) == "count")
                return rows.Count();

            var values = columnIndex == -1
                ? new List<object>()
                : rows.Select(r => r[columnIndex]).Where(v => v != null && v != DBNull.Value).ToList();

            switch (Funcs.ToLowerCase(function))
            {
                case "count":
                    return values.Count;

                case "distinctcount":
                    return values.Distinct().Count();

                case "sum":
                    return values.Sum(v => Convert.ToDecimal(v));

                case "avg":
                    return values.Count == 0 ? (object)null : values.Average(v => Convert.ToDecimal(v));

                case "median":
                    return Median(values.Select(v => Convert.ToDecimal(v)).OrderBy(v => v).ToList());

                case "min":
                    return values.Count == 0 ? null : values.Aggregate((a, b) => StiArrayComparer.CompareValues(b, a) < 0 ? b : a);

                case "max":
                    return values.Count == 0 ? null : values.Aggregate((a, b) => StiArrayComparer.CompareValues(b, a) > 0 ? b : a);

                default:
                    return null;
            }
        }

        private static object Median(List<decimal> sorted)
        {
            if (sorted.Count == 0)
                return null;

            var middle = sorted.Count / 2;
            return sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }
        #endregion

        public StiMeasureDataParser(IStiAppDictionary dictionary, DataTable table, List<IStiMeter> meters, IEnumerable<IGrouping<object[], object[]>> groups)
        {
            this.Dictionary = dictionary;
            this.Table = table;
            this.Meters = meters;
            this.Groups = groups;
        }
    }
}
