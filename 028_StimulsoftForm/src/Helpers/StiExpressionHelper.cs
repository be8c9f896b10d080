using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Form.Helpers
{
    /// <summary>
    /// Turns the expressions of a form into JavaScript for its PDF. An expression is written in the
    /// syntax that the PDF's script shares (numbers, 'texts', operators and the functions Value,
    /// Cell, Col, Row, Total, Sum, Count, Max, Min), and a label's text holds its expressions in
    /// braces: "Total: {Sum(Col(2))}".
    /// </summary>
    public static class StiExpressionHelper
    {
        #region Methods
        /// <summary>
        /// Gives the script of an expression; false when there is no expression.
        /// </summary>
        public static bool TryGetExpressionString(string expression, out string expressionString)
        {
            expressionString = expression?.Trim();
            return !string.IsNullOrEmpty(expressionString);
        }

        /// <summary>
        /// The label's text as one expression that joins its texts and its expressions in braces:
        /// the value the label shows (each expression's number formatted), and through
        /// expressionForDependants the value that other expressions read (not formatted). A text
        /// without braces gives no expression (null).
        /// </summary>
        public static string GetSingleExpressionStringFromLabelElement(string text, out string expressionForDependants)
        {
            expressionForDependants = null;
            if (string.IsNullOrEmpty(text) || text.IndexOf('{') < 0)
                return null;

            var shown = new List<string>();
            var read = new List<string>();
            var literal = new StringBuilder();
            var index = 0;
            while (index < text.Length)
            {
                var open = text.IndexOf('{', index);
                var close = open < 0 ? -1 : FindClosingBrace(text, open);
                if (open < 0 || close < 0)
                {
                    literal.Append(text.Substring(index));
                    break;
                }

                literal.Append(text.Substring(index, open - index));
                if (literal.Length > 0)
                {
                    shown.Add(Quote(literal.ToString()));
                    read.Add(Quote(literal.ToString()));
                    literal.Clear();
                }

                var expression = text.Substring(open + 1, close - open - 1).Trim();
                if (expression.Length > 0)
                {
                    shown.Add($"MaybeApplyFormat_D02DD73041C({expression})");
                    read.Add($"({expression})");
                }
                index = close + 1;
            }
            if (literal.Length > 0)
            {
                shown.Add(Quote(literal.ToString()));
                read.Add(Quote(literal.ToString()));
            }

            // A label of one expression keeps that expression's type (a number stays a number).
            expressionForDependants = read.Count == 1 ? read[0] : "\"\" + " + string.Join(" + ", read);
            return shown.Count == 1 ? shown[0] : "\"\" + " + string.Join(" + ", shown);
        }

        /// <summary>
        /// The brace that closes the one at the index; braces inside quoted texts do not count.
        /// </summary>
        private static int FindClosingBrace(string text, int open)
        {
            var depth = 0;
            char quote = '\0';
            for (var i = open; i < text.Length; i++)
            {
                var ch = text[i];
                if (quote != '\0')
                {
                    if (ch == '\\') i++;
                    else if (ch == quote) quote = '\0';
                }
                else if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '{') depth++;
                else if (ch == '}' && --depth == 0) return i;
            }
            return -1;
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
        #endregion
    }
}
