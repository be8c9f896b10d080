using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Shows a set expression or binding in place of the value, and routes typed text to the
    /// expression while one is set; otherwise it works as StiEnumConverter.
    /// </summary>
    public class StiExpressionEnumConverter : StiEnumConverter
    {
        #region Methods.Convert
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && context != null)
            {
                var expr = StiAppExpressionHelper.GetExpressionFromInstance(context);
                if (!string.IsNullOrWhiteSpace(expr)) return expr;

                var binding = StiAppBindingHelper.GetBindingFromInstance(context);
                if (!string.IsNullOrWhiteSpace(binding)) return binding;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var prop = context?.PropertyDescriptor;
            if (value is string strValue && prop != null && StiAppExpressionHelper.IsExpressionSpecified(context.Instance, prop.Name))
            {
                StiAppExpressionHelper.SetExpression(context.Instance, prop.Name, strValue);
                return prop.GetValue(context.Instance);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            var prop = context?.PropertyDescriptor;
            if (sourceType == typeof(string) && prop != null && StiAppBindingHelper.IsBindingSpecified(context.Instance, prop.Name))
                return false;

            return base.CanConvertFrom(context, sourceType);
        }
        #endregion

        #region Constructors
        public StiExpressionEnumConverter()
        {
        }

        public StiExpressionEnumConverter(Type type) : base(type)
        {
        }
        #endregion
    }
}
