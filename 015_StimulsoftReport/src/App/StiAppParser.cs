using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// Evaluates the expressions that a component keeps for its properties (IStiAppExpressionCollection):
    /// where one is set for a property, its value takes the place of the stored one.
    /// </summary>
    public static class StiAppParser
    {
        #region Methods
        /// <summary>
        /// The value of the expression of the property as a bool, or the default where the component has
        /// no expression for it or the expression gives no bool.
        /// </summary>
        public static bool ParseBoolExpressionOrDefault(object component, string propName, bool defaultValue)
        {
            return ParseBoolExpressionOrDefault(component, propName, defaultValue, defaultValue);
        }

        /// <summary>
        /// As above, but an expression that gives no bool gives invalidValue.
        /// </summary>
        public static bool ParseBoolExpressionOrDefault(object component, string propName, bool defaultValue, bool invalidValue)
        {
            var expression = StiAppExpressionHelper.GetExpressionValue(component, propName);
            if (string.IsNullOrWhiteSpace(expression))
                return defaultValue;

            var value = StiReportParser.Parse(expression, (component as StiComponent)?.Report, true);
            return bool.TryParse(value?.Trim(), out var result) ? result : invalidValue;
        }
        #endregion
    }
}
