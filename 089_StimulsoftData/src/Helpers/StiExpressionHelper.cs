using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Stimulsoft.Data.Expressions.NCalc;

namespace Stimulsoft.Data.Helpers
{
    /// <summary>
    /// Reads expressions of the form "Function(argument)", such as "Sum(Orders.Amount)".
    /// </summary>
    public static class StiExpressionHelper
    {
        #region Fields
        private static Regex functionRegex = new Regex(@"^\s*([A-Za-z_][A-Za-z0-9_]*)\s*\((.*)\)\s*$", RegexOptions.Singleline);
        private static Regex nameRegex = new Regex(@"\G[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)*");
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
            return match.Success && IsBalanced(match.Groups[2].Value) ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// True when the brackets of the text close in their order: "a) + (b" is not, so "Sum(a) + Count(b)" is no
        /// call of Sum wrapping the whole expression.
        /// </summary>
        private static bool IsBalanced(string text)
        {
            var level = 0;
            foreach (var c in text)
            {
                if (c == '(') level++;
                else if (c == ')' && --level < 0) return false;
            }
            return level == 0;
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

        /// <summary>
        /// The expression with its {…} blocks replaced, in their order, by the values given (the values of the meters the
        /// blocks made); a block without a value is kept as written.
        /// </summary>
        public static string ReplaceExpressionBlocksByValues(string expression, System.Collections.Generic.List<string> values)
        {
            if (string.IsNullOrEmpty(expression) || values == null)
                return expression;

            var index = 0;
            return Regex.Replace(expression, @"\{([^{}]*)\}", m =>
                m.Groups[1].Value.Trim().Length == 0 || index >= values.Count ? m.Value : values[index++]);
        }

        /// <summary>
        /// The text with each of its {…} blocks replaced by the value of the block's expression (evaluated as a meter's
        /// expression, the names taking the values of the variables of the component's dictionary); a block that cannot
        /// be evaluated is kept as written. A text that gives nothing is null where allowReturnNull is set, else empty.
        /// </summary>
        public static string ParseText(Stimulsoft.Base.IStiAppComponent component, string text, bool allowReturnNull = true)
        {
            if (string.IsNullOrEmpty(text))
                return allowReturnNull ? text : text ?? string.Empty;

            var dictionary = component?.GetApp()?.GetDictionary();
            var result = Regex.Replace(text, @"\{([^{}]*)\}", match =>
            {
                var block = match.Groups[1].Value.Trim();
                if (block.Length == 0)
                    return match.Value;

                try
                {
                    var value = new Stimulsoft.Data.Expressions.StiExpressionEvaluator(block, new System.Data.DataTable(), dictionary).Evaluate(null);
                    return value?.ToString() ?? string.Empty;
                }
                catch (System.Exception)
                {
                    return match.Value;
                }
            });

            return result.Length == 0 && allowReturnNull ? null : result;
        }

        public static string RemoveFunction(string expression)
        {
            if (expression == null)
                return null;

            var match = functionRegex.Match(expression);
            return match.Success && IsBalanced(match.Groups[2].Value) ? match.Groups[2].Value.Trim() : expression;
        }

        /// <summary>
        /// Parses the expression with NCalc and gives it ready to evaluate; the names of the data ("Orders.Amount") are
        /// its parameters. A syntax error throws EvaluationException with NCalc's message.
        /// </summary>
        public static global::NCalc.Expression Compile(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression))
                throw new EvaluationException("The expression is empty.");

            var compiled = new global::NCalc.Expression(PrepareNames(expression),
                global::NCalc.ExpressionOptions.IgnoreCaseAtBuiltInFunctions | global::NCalc.ExpressionOptions.NoCache);

            if (compiled.HasErrors())
                throw new EvaluationException($"The expression '{expression}' is not valid: {compiled.Error?.Message}");

            return compiled;
        }

        /// <summary>
        /// The names of the data (columns "Source.Column" and variables) that the expression uses, in their order.
        /// </summary>
        public static List<string> GetArguments(string expression)
        {
            return Compile(expression).GetParameterNames().Distinct().ToList();
        }

        /// <summary>
        /// True when the text holds an expression in braces: "Total: {Sum(Orders.Amount)}".
        /// </summary>
        public static bool IsExpression(string text)
        {
            return !string.IsNullOrEmpty(text) && FetchBlocksFromExpression(text).Count > 0;
        }

        /// <summary>
        /// True when an expression of the text reads the element itself ("{this.Title}", "{this[0]}").
        /// </summary>
        public static bool IsThisExpression(string text)
        {
            return FetchBlocksFromExpression(text).Any(b => Regex.IsMatch(b, @"\bthis\s*[\.\[]"));
        }

        /// <summary>
        /// True when an expression of the text reads the current date or time ("{Today}", "{DateTime.Now}").
        /// </summary>
        public static bool IsTimeExpression(string text)
        {
            return FetchBlocksFromExpression(text).Any(b => Regex.IsMatch(b, @"\b(Now|Today|UtcNow|Time)\b"));
        }

        /// <summary>
        /// NCalc reads a dotted name only in brackets: "Orders.Amount * 2" becomes "[Orders.Amount] * 2"; texts in
        /// quotes and names already in brackets stay as they are.
        /// </summary>
        private static string PrepareNames(string expression)
        {
            var result = new StringBuilder();
            var index = 0;
            while (index < expression.Length)
            {
                var c = expression[index];
                if (c == '\'' || c == '"' || c == '[' || c == '{')
                {
                    var close = c == '[' ? ']' : c == '{' ? '}' : c;
                    var end = expression.IndexOf(close, index + 1);
                    if (end == -1) end = expression.Length - 1;
                    result.Append(expression, index, end - index + 1);
                    index = end + 1;
                    continue;
                }

                var match = nameRegex.Match(expression, index);
                if (match.Success && match.Index == index && (index == 0 || !char.IsLetterOrDigit(expression[index - 1])))
                {
                    result.Append(match.Value.Contains(".") ? "[" + match.Value + "]" : match.Value);
                    index += match.Length;
                    continue;
                }

                result.Append(c);
                index++;
            }
            return result.ToString();
        }
        #endregion
    }
}
