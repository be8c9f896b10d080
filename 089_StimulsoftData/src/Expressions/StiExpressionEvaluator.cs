using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Data.Comparers;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using NCalcExpression = global::NCalc.Expression;

namespace Stimulsoft.Data.Expressions
{
    /// <summary>
    /// Evaluates an expression of a meter ("Orders.Price * Orders.Quantity", "Sum(Orders.Amount) / Count(Orders.Id)",
    /// "Year(Orders.Date)") over the rows of a joined table: NCalc parses and evaluates it, the names take the cells of
    /// the row (columns named "Source.Column") or the values of the dictionary's variables, the aggregate functions
    /// (Funcs.GetAggregateMeasureFunctions) take their argument over the rows of a group, and the date dimension
    /// functions (Funcs.GetDateDimensionFunctions) round a date.
    /// </summary>
    public class StiExpressionEvaluator
    {
        #region Fields
        private readonly NCalcExpression expression;
        private readonly DataTable table;
        private readonly IStiAppDictionary dictionary;
        private object[] currentRow;
        private IEnumerable<object[]> currentRows;
        #endregion

        #region Methods
        /// <summary>
        /// The value of the expression for one row.
        /// </summary>
        public object Evaluate(object[] row)
        {
            currentRow = row;
            currentRows = row == null ? Enumerable.Empty<object[]>() : new[] { row };
            return Normalize(expression.Evaluate());
        }

        /// <summary>
        /// The value of the expression for a group of rows: its aggregate functions run over the rows, a name outside
        /// them takes the cell of the group's first row.
        /// </summary>
        public object EvaluateGroup(IEnumerable<object[]> rows)
        {
            var list = rows as IList<object[]> ?? rows.ToList();
            currentRows = list;
            currentRow = list.FirstOrDefault();
            return Normalize(expression.Evaluate());
        }

        private void OnEvaluateParameter(string name, global::NCalc.Handlers.ParameterEventArgs args)
        {
            var index = table.Columns.IndexOf(name);
            if (index != -1)
            {
                var value = currentRow?[index];
                args.Result = value == DBNull.Value ? null : value;
                return;
            }

            var variable = dictionary?.GetVariableByName(name);
            if (variable != null)
            {
                args.Result = variable.GetValue();
                return;
            }

            throw new NCalc.EvaluationException($"The name '{name}' is not found in the data.");
        }

        private void OnEvaluateFunction(string name, global::NCalc.Handlers.FunctionEventArgs args)
        {
            var function = Funcs.ToLowerCase(name);

            if (Funcs.GetAggregateMeasureFunctions().Any(f => Funcs.ToLowerCase(f) == function))
            {
                var rows = currentRows.ToList();
                if (args.Parameters.Count() == 0)
                {
                    args.Result = function == "count" ? rows.Count : null;
                    return;
                }

                var savedRow = currentRow;
                var values = new List<object>();
                foreach (var row in rows)
                {
                    currentRow = row;
                    var value = args.Parameters.Evaluate(0);
                    if (value != null && value != DBNull.Value)
                        values.Add(value);
                }
                currentRow = savedRow;

                args.Result = Aggregate(function, values);
                return;
            }

            // All leaves the values of a column unaggregated: on a row it gives the row's value (the data transformation's
            // designer reads the columns of an element so).
            if (function == "all" && args.Parameters.Count() == 1)
            {
                args.Result = args.Parameters.Evaluate(0);
                return;
            }

            if (Funcs.GetDateDimensionFunctions().Any(f => Funcs.ToLowerCase(f) == function) && args.Parameters.Count() == 1)
            {
                var value = args.Parameters.Evaluate(0);
                args.Result = value == null || value == DBNull.Value ? null : RoundDate(function, Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Sum, Avg and Median give decimals; with no values, Sum, Count and DistinctCount give 0 and the others null.
        /// </summary>
        public static object Aggregate(string function, List<object> values)
        {
            switch (Funcs.ToLowerCase(function))
            {
                case "count":
                    return values.Count;

                case "distinctcount":
                    return values.Distinct().Count();

                case "sum":
                    return values.Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));

                case "avg":
                    return values.Count == 0 ? null : values.Average(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture));

                case "median":
                    return Median(values.Select(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture)).OrderBy(v => v).ToList());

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

        /// <summary>
        /// Year gives the year's number; QuarterYear, MonthYear, WeekYear (from Monday) and DayMonthYear the first day
        /// of the quarter, month, week or the day itself.
        /// </summary>
        private static object RoundDate(string function, DateTime date)
        {
            switch (function)
            {
                case "year":
                    return date.Year;

                case "quarteryear":
                    return new DateTime(date.Year, (date.Month - 1) / 3 * 3 + 1, 1);

                case "monthyear":
                    return new DateTime(date.Year, date.Month, 1);

                case "weekyear":
                    return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));

                default:
                    return date.Date;
            }
        }

        private static object Normalize(object value)
        {
            return value == DBNull.Value ? null : value;
        }
        #endregion

        public StiExpressionEvaluator(string expression, DataTable table, IStiAppDictionary dictionary = null)
        {
            this.table = table;
            this.dictionary = dictionary;
            this.expression = StiExpressionHelper.Compile(expression);
            this.expression.EvaluateParameter += OnEvaluateParameter;
            this.expression.EvaluateFunction += OnEvaluateFunction;
        }
    }
}
