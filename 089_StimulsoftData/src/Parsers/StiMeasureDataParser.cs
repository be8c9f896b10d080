using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Expressions;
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
                        record[index] = Aggregate(expression, group);
                    else
                        record[index] = group.Key[dimensionIndex++];
                }

                yield return record;
            }
        }

        /// <summary>
        /// Empty cells (null, DBNull) take no part. A measure of one function over one column ("Sum(Orders.Amount)")
        /// reads the column; any other expression ("Sum(Orders.Price * Orders.Quantity) / Count()") is evaluated by
        /// StiExpressionEvaluator over the group's rows.
        /// </summary>
        private object Aggregate(string expression, IEnumerable<object[]> rows)
        {
            var function = StiExpressionHelper.GetFunction(expression);
            var argument = StiExpressionHelper.RemoveFunction(expression);
            var columnIndex = function == null ? -1 : Table.Columns.IndexOf(argument);

            // Count() without a column counts the rows of the group.
            if (function != null && string.IsNullOrWhiteSpace(argument) && Funcs.ToLowerCase(function) == "count")
                return rows.Count();

            if (columnIndex == -1)
            {
                if (!evaluators.TryGetValue(expression, out var evaluator))
                    evaluators[expression] = evaluator = new StiExpressionEvaluator(expression, Table, Dictionary);

                return evaluator.EvaluateGroup(rows);
            }

            var values = rows.Select(r => r[columnIndex]).Where(v => v != null && v != DBNull.Value).ToList();
            return StiExpressionEvaluator.Aggregate(function, values);
        }

        private Dictionary<string, StiExpressionEvaluator> evaluators = new Dictionary<string, StiExpressionEvaluator>();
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
