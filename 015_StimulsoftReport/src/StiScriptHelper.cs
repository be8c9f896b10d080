#region Usings
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Entry to the evaluation of expressions in interpretation mode. Expressions of a report whose script
    /// language is JavaScript are scripts, not parser expressions.
    /// </summary>
    public static class StiScriptHelper
    {
        #region Methods
        /// <summary>
        /// True when the expression belongs to a report written in JavaScript, so the C# expression parser
        /// does not handle it.
        /// </summary>
        public static bool IsScriptInExpression(string expression, StiReport report)
        {
            return !string.IsNullOrEmpty(expression) && report != null && report.ScriptLanguage == StiReportLanguageType.JS;
        }

        public static bool IsScriptInExpression(string expression, StiComponent component)
        {
            return IsScriptInExpression(expression, component?.Report);
        }

        /// <summary>
        /// The same test for an expression given in its braces ("{…}"), as the expression checkers pass it:
        /// with removeBraces the braces around it are not counted, so "{}" holds no script.
        /// </summary>
        public static bool IsScriptInExpression(string expression, StiReport report, bool removeBraces)
        {
            if (removeBraces && expression != null)
            {
                expression = expression.Trim();
                if (expression.StartsWith("{") && expression.EndsWith("}"))
                    expression = expression.Substring(1, expression.Length - 2);
            }

            return IsScriptInExpression(expression, report);
        }

        /// <summary>
        /// The value of a script expression of the report. The program runs C# and VB scripts compiled with the
        /// report and holds no JavaScript engine, so the value of a script is not known at design time: null.
        /// </summary>
        public static object InvokeScript(StiReport report, string script)
        {
            return null;
        }

        /// <summary>
        /// True when the scripts of the report's events can run: the program compiles and runs C# and VB
        /// scripts; a JavaScript report's scripts do not run here.
        /// </summary>
        public static bool IsAllowScriptsToRun(this StiReport report)
        {
            return report == null || report.ScriptLanguage != StiReportLanguageType.JS;
        }

        /// <summary>
        /// Evaluates a text with {…} expressions in the context of the component.
        /// </summary>
        public static object ParseTextValue(string inputExpression, StiComponent component)
        {
            return StiParser.ParseTextValue(inputExpression, component);
        }

        /// <summary>
        /// Returns the first error of the text, or null when it compiles.
        /// </summary>
        public static StiParser.StiParserException CheckExpression(string script, StiComponent component)
        {
            return StiParser.CheckExpression(script, component);
        }
        #endregion
    }
}
