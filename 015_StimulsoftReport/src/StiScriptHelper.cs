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
