using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Stimulsoft.Data.Helpers;

namespace Stimulsoft.Data.Functions
{
    public static class Funcs
    {
        #region Methods
        /// <summary>
        /// The value of a system variable that a cell of the given row holds.
        /// </summary>
        public static object GetSystemVariable(StiSystemVariableObject variable, int rowNumber)
        {
            return rowNumber;
        }

        /// <summary>
        /// Folds a function name (or an identifier, as an extension) for comparison; null stays null.
        /// </summary>
        public static string ToLowerCase(this string value)
        {
            return value?.ToLowerInvariant();
        }

        /// <summary>
        /// Gives each word of the value a capital first letter ("decimal" becomes "Decimal"); null stays null.
        /// </summary>
        public static string ToTitleCase(string value)
        {
            return value == null ? null : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value);
        }

        /// <summary>
        /// The functions that aggregate many values of a group into one.
        /// </summary>
        /// <summary>
        /// The expression that names a column of a data source: "Orders.Amount".
        /// </summary>
        public static string ToExpression(string dataSourceName, string columnName)
        {
            return string.IsNullOrEmpty(dataSourceName) ? columnName : $"{dataSourceName}.{columnName}";
        }

        /// <summary>
        /// The expression that names a cell (a variable or a column) by its name (also as an extension of the name,
        /// as the dictionary's drop calls it).
        /// </summary>
        public static string ToExpression(this string name)
        {
            return name;
        }

        public static List<string> GetAggregateMeasureFunctions()
        {
            return new List<string>
            {
                "Count",
                "DistinctCount",
                "Avg",
                "Max",
                "Median",
                "Min",
                "Sum"
            };
        }

        /// <summary>
        /// The aggregate functions that work for values of every type: they count.
        /// </summary>
        public static List<string> GetCommonMeasureFunctions()
        {
            return new List<string>
            {
                "Count",
                "DistinctCount"
            };
        }

        /// <summary>
        /// The functions that group a dimension of dates (by year, quarter, month, week or day).
        /// </summary>
        public static List<string> GetDateDimensionFunctions()
        {
            return new List<string>
            {
                "Year",
                "QuarterYear",
                "MonthYear",
                "WeekYear",
                "DayMonthYear"
            };
        }

        /// <summary>
        /// The name of the function as the menus show it.
        /// </summary>
        public static string Localize(string func)
        {
            return StiFuncLoc.Localize(func);
        }

        /// <summary>
        /// True when the expression calls an aggregate function, such as "Sum(Orders.Amount)" or
        /// "Sum(Orders.Amount) / Count(Orders.Id)"; the name matches in any case.
        /// </summary>
        public static bool IsMeasureFunction(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
                return false;

            return System.Text.RegularExpressions.Regex.Matches(expression, @"([A-Za-z_][A-Za-z0-9_]*)\s*\(")
                .Cast<System.Text.RegularExpressions.Match>()
                .Any(m => GetAggregateMeasureFunctions().Any(f => ToLowerCase(f) == ToLowerCase(m.Groups[1].Value)));
        }

        /// <summary>
        /// The name as the data engine knows it: a column "Source.Column" of the joined tables or a variable, without
        /// the brackets or braces that an expression may put around it and the spaces beside it.
        /// </summary>
        public static string ToDataName(string name)
        {
            return name?.Trim().Trim('[', ']', '{', '}').Trim();
        }

        /// <summary>
        /// The aggregate functions that work for values of time (a duration): their minimum, maximum and count.
        /// </summary>
        public static List<string> GetTimeAggregateMeasureFunctions()
        {
            return new List<string> { "Min", "Max" };
        }

        /// <summary>
        /// The aggregate functions that work for dates: the first and last date.
        /// </summary>
        public static List<string> GetDateAggregateMeasureFunctions()
        {
            return new List<string> { "Min", "Max" };
        }
        #endregion
    }
}
