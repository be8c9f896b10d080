using System.Collections.Generic;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Evaluates the expressions of a text against a report (its variables, totals and functions) and
    /// returns the text that results. The evaluation is the engine's parser (StiParser.ParseTextValue).
    /// </summary>
    public static class StiReportParser
    {
        #region Methods
        /// <summary>
        /// Returns the text with its expressions evaluated. With onlyEvalExpressions (by default) only the {…} parts
        /// of the text are evaluated and the rest is kept; otherwise a text that holds no {…} part is
        /// taken as one expression. The constants are values that the expressions may name besides the
        /// variables of the report. A null result is returned as null only when allowReturnNull is set,
        /// else as an empty string.
        /// </summary>
        public static string Parse(string text, StiReport report, bool allowReturnNull = false,
            Dictionary<string, object> constants = null, bool onlyEvalExpressions = true)
        {
            return Parse(text, report, allowReturnNull, constants, onlyEvalExpressions, true);
        }

        /// <summary>
        /// Evaluates the text against the report of the component (see above).
        /// </summary>
        public static string Parse(string text, StiComponent component, bool allowReturnNull = false,
            Dictionary<string, object> constants = null, bool onlyEvalExpressions = true, bool throwOnError = true)
        {
            return Parse(text, component?.Report, allowReturnNull, constants, onlyEvalExpressions, throwOnError);
        }

        /// <summary>
        /// Evaluates the text against the report of the element (see above); the element's controls in the viewers
        /// call it with the element as they hold it.
        /// </summary>
        public static string Parse<T>(string text, T element, bool allowReturnNull = false,
            Dictionary<string, object> constants = null, bool onlyEvalExpressions = true, bool throwOnError = true) where T : Stimulsoft.Base.IStiReportComponent
        {
            return Parse(text, element as StiComponent, allowReturnNull, constants, onlyEvalExpressions, throwOnError);
        }

        /// <summary>
        /// As above; where throwOnError is not set, an expression that cannot be evaluated gives null
        /// (or an empty string) instead of an exception.
        /// </summary>
        public static string Parse(string text, StiReport report, bool allowReturnNull,
            Dictionary<string, object> constants, bool onlyEvalExpressions, bool throwOnError)
        {
            if (throwOnError)
                return ParseText(text, report, allowReturnNull, constants, onlyEvalExpressions);

            try
            {
                return ParseText(text, report, allowReturnNull, constants, onlyEvalExpressions);
            }
            catch
            {
                return allowReturnNull ? null : string.Empty;
            }
        }

        /// <summary>
        /// The number that the text gives (a number, or an expression of the report such as "{Limit * 2}"); null where it
        /// gives none.
        /// </summary>
        public static decimal? ParseDecimal(string text, StiReport report)
        {
            var value = Parse(text, report, true, null, false, false);
            return decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var number) ||
                   decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out number)
                ? number : null;
        }

        /// <summary>
        /// The number that the text gives, evaluated as Parse does; 0 where it gives none.
        /// </summary>
        public static decimal ParseDecimal(string text, Stimulsoft.Base.IStiReport report, bool allowReturnNull,
            Dictionary<string, object> constants, bool onlyEvalExpressions, bool throwOnError)
        {
            return Stimulsoft.Base.Helpers.StiValueHelper.TryToDecimal(Parse(text, report as StiReport, allowReturnNull, constants, onlyEvalExpressions, throwOnError));
        }

        private static string ParseText(string text, StiReport report, bool allowReturnNull,
            Dictionary<string, object> constants, bool onlyEvalExpressions)
        {
            if (string.IsNullOrEmpty(text))
                return allowReturnNull ? text : text ?? string.Empty;

            if (!onlyEvalExpressions && !text.Contains("{"))
                text = "{" + text + "}";

            var added = new List<string>();
            if (constants != null && report != null)
            {
                foreach (var constant in constants)
                {
                    if (report.Variables.ContainsKey(constant.Key)) continue;

                    report.Variables[constant.Key] = constant.Value;
                    added.Add(constant.Key);
                }
            }

            try
            {
                var value = StiParser.ParseTextValue(report, new StiExpression(text));
                return value == null ? (allowReturnNull ? null : string.Empty) : value.ToString();
            }
            finally
            {
                foreach (var name in added)
                    report.Variables.Remove(name);
            }
        }
        #endregion
    }
}
