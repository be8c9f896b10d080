using System;
using System.ComponentModel;
using System.Linq;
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

            var value = StiReportParser.Parse(expression, (component as StiComponent)?.Report, true, null, false);
            return bool.TryParse(value?.Trim(), out var result) ? result : invalidValue;
        }

        /// <summary>
        /// The value of the expression of the property as a string, or the default where the component has no
        /// expression for it (or, with emptyIsDefault, where the expression gives an empty string).
        /// </summary>
        public static string ParseStringExpressionOrDefault(object component, string propName, string defaultValue, bool emptyIsDefault = false)
        {
            var expression = StiAppExpressionHelper.GetExpressionValue(component, propName);
            if (string.IsNullOrWhiteSpace(expression))
                return defaultValue;

            var value = StiReportParser.Parse(expression, (component as StiComponent)?.Report, true, null, false);
            return emptyIsDefault && string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Gives each property of the component (each one of an array) for which an expression is set the value of
        /// the expression, converted to the property's type; an expression that cannot be evaluated or gives no value
        /// of that type leaves its property as it is. With processChildren the components of a container follow.
        /// </summary>
        public static void ProcessExpressions(object component, bool processChildren = true)
        {
            if (component is Array array)
            {
                foreach (var item in array)
                    ProcessExpressions(item, processChildren);
                return;
            }

            var expressions = (component as IStiAppExpressionCollection)?.Expressions;
            if (expressions != null)
            {
                var report = (component as StiComponent)?.Report;
                var properties = TypeDescriptor.GetProperties(component);

                foreach (var expression in expressions.ToList().Where(e => !string.IsNullOrWhiteSpace(e.Expression)).ToList())
                {
                    var property = properties[expression.Name];
                    if (property == null || property.IsReadOnly) continue;

                    try
                    {
                        var value = StiReportParser.Parse(expression.Expression, report, true, null, false, false);
                        if (value == null) continue;

                        if (property.PropertyType == typeof(string))
                            property.SetValue(component, value);

                        else if (property.Converter != null && property.Converter.CanConvertFrom(typeof(string)))
                            property.SetValue(component, property.Converter.ConvertFromInvariantString(value.Trim()));
                    }
                    catch
                    {
                    }
                }
            }

            if (processChildren && component is StiContainer container)
            {
                foreach (StiComponent child in container.Components)
                    ProcessExpressions(child, true);
            }
        }
        #endregion
    }
}
