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
        /// <summary>
        /// True when the expression is a call of a function, such as "Sum(Orders.Amount)".
        /// </summary>
        public static bool IsFunctionPresent(string expression)
        {
            return GetFunction(expression) != null;
        }

        /// <summary>
        /// Puts the argument of the expression into the given function: "Sum(Orders.Amount)" with
        /// "Count" gives "Count(Orders.Amount)"; an expression without a function is wrapped whole.
        /// </summary>
        public static string ReplaceFunction(string expression, string function)
        {
            if (string.IsNullOrWhiteSpace(function))
                return RemoveFunction(expression);

            return $"{function}({RemoveFunction(expression)})";
        }

        /// <summary>
        /// The first argument of the function of the expression ("Orders.Amount" of
        /// "Sum(Orders.Amount, 2)"); the expression itself where it calls no function.
        /// </summary>
        public static string GetFirstArgumentFromExpression(string expression)
        {
            var arguments = RemoveFunction(expression);
            if (arguments == null)
                return null;

            var index = arguments.IndexOf(',');
            return (index == -1 ? arguments : arguments.Substring(0, index)).Trim();
        }

        /// <summary>
        /// True when the expression is a call of PercentOfGrandTotal, whose values are the shares of
        /// the grand total.
        /// </summary>
        public static bool IsPercentOfGrandTotal(this string expression)
        {
            return string.Equals(GetFunction(expression), "PercentOfGrandTotal", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// The texts of the {…} blocks of the expression, in their order.
        /// </summary>
        public static System.Collections.Generic.List<string> FetchBlocksFromExpression(string expression)
        {
            var blocks = new System.Collections.Generic.List<string>();
            if (string.IsNullOrEmpty(expression))
                return blocks;

            foreach (Match match in Regex.Matches(expression, @"\{([^{}]*)\}"))
            {
                var block = match.Groups[1].Value.Trim();
                if (block.Length > 0)
                    blocks.Add(block);
            }

            return blocks;
        }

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
