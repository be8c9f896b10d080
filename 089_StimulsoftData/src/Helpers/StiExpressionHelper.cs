using System.Text.RegularExpressions;

namespace Stimulsoft.Data.Helpers
{
    /// <summary>
    /// Reads expressions of the form "Function(argument)", such as "Sum(Orders.Amount)".
    /// </summary>
    public static class StiExpressionHelper
    {
        #region Fields
        private static Regex functionRegex = new Regex(@"^\s*([A-Za-z_][A-Za-z0-9_]*)\s*\((.*)\)\s*$", RegexOptions.Singleline);
        #endregion

        #region Methods
        /// <summary>
        /// Returns the name of the function that wraps the whole expression, or null when there is
        /// none: "Sum(Orders.Amount)" gives "Sum", "Orders.Amount" gives null.
        /// </summary>
        public static string GetFunction(string expression)
        {
            if (expression == null)
                return null;

            var match = functionRegex.Match(expression);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// Returns the argument of the function that wraps the whole expression, trimmed, or the
        /// expression unchanged when no function wraps it: "Sum(Orders.Amount)" gives "Orders.Amount".
        /// </summary>
        public static string RemoveFunction(string expression)
        {
            if (expression == null)
                return null;

            var match = functionRegex.Match(expression);
            return match.Success ? match.Groups[2].Value.Trim() : expression;
        }
        #endregion
    }
}
