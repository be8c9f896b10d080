using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Helpers
{
    /// <summary>
    /// Finds the names of the data that meters use: the data source of each column their expressions
    /// name ("Orders" of "Sum(Orders.Amount)").
    /// </summary>
    public static class StiUsedDataHelper
    {
        #region Methods
        public static List<string> GetMany(params IStiMeter[] meters)
        {
            return GetMany((IEnumerable<IStiMeter>)meters);
        }

        public static List<string> GetMany(this IEnumerable<IStiMeter> meters)
        {
            if (meters == null)
                return new List<string>();

            return meters
                .Where(m => m != null)
                .SelectMany(m => GetDataNames(m.Expression))
                .Where(n => !string.IsNullOrWhiteSpace(n))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The data sources of all the columns that the expression names ("Orders" and "Customers" of
        /// "Sum(Orders.Amount) / Count(Customers.Id)"); where it does not parse, that of its first argument.
        /// </summary>
        private static IEnumerable<string> GetDataNames(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
                return Enumerable.Empty<string>();

            try
            {
                return StiExpressionHelper.GetArguments(expression)
                    .Where(n => n.IndexOf('.') > 0)
                    .Select(n => n.Substring(0, n.IndexOf('.')).Trim());
            }
            catch (Expressions.NCalc.EvaluationException)
            {
                return new[] { GetDataName(expression) };
            }
        }

        /// <summary>
        /// The name before the first dot of the argument of the expression's functions; null where the
        /// expression names no column of a data source.
        /// </summary>
        public static string GetDataName(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
                return null;

            var argument = StiExpressionHelper.GetFirstArgumentFromExpression(expression);
            while (StiExpressionHelper.IsFunctionPresent(argument))
                argument = StiExpressionHelper.GetFirstArgumentFromExpression(argument);

            var index = argument.IndexOf('.');
            return index > 0 ? argument.Substring(0, index).Trim() : null;
        }
        #endregion
    }
}
