/*
 * Converts date-time property values to and from strings, putting any expression or binding text
 * set on the instance ahead of the date itself. When an expression is set, typed text is stored as
 * that expression. Blank text clears a nullable property unless the owner of a "Value" property
 * disallows empty values.
 */
#region Usings
using System;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;
#endregion

namespace Stimulsoft.Base.Localization
{
    public class StiExpressionDateTimeConverter : DateTimeConverter
    {
        #region Methods.Convert
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The expression is checked before the binding, so an expression's text is shown
                // when both are set.
                var expr = StiAppExpressionHelper.GetExpressionFromInstance(context);
                if (!string.IsNullOrWhiteSpace(expr)) return expr;

                var binding = StiAppBindingHelper.GetBindingFromInstance(context);
                if (!string.IsNullOrWhiteSpace(binding)) return binding;

                // A null date becomes an empty string rather than going to the base formatter.
                if (value == null)
                    return string.Empty;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string strValue)
            {
                var prop = context.PropertyDescriptor;

                // The string is stored as expression text, and the property's current value is
                // returned so the date itself is kept.
                if (StiAppExpressionHelper.IsExpressionSpecified(context.Instance, prop.Name))
                {
                    StiAppExpressionHelper.SetExpression(context.Instance, prop.Name, strValue);
                    return prop.GetValue(context.Instance);
                }

                if (string.IsNullOrWhiteSpace(strValue) && IsNullable(prop.PropertyType))
                {
                    // Returning the current value leaves the property as it was instead of
                    // clearing it.
                    if (!CanAcceptNull(context.Instance, prop.Name))
                        return prop.GetValue(context.Instance);
                    return null;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                var prop = context.PropertyDescriptor;
                // While a binding is set, strings are reported as not convertible for this
                // property.
                if (StiAppBindingHelper.IsBindingSpecified(context.Instance, prop.Name))
                    return false;

                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        private static bool CanAcceptNull(object instance, string propName)
        {
            if (propName != "Value") return true;

            // Only "Value" is restricted. A missing method allows null, and a non-bool result
            // refuses it.
            var method = instance?.GetType().GetMethod("GetAllowEmptyValueValue");
            if (method == null) return true;

            return method.Invoke(instance, null) is bool allow && allow;
        }

        private static bool IsNullable(Type type) => Nullable.GetUnderlyingType(type) != null;
        #endregion
    }
}
