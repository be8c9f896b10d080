using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Lets the designer code serializer write a StiAppExpression as a call of its (name, expression)
    /// constructor.
    /// </summary>
    public class StiAppExpressionConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is StiAppExpression expression)
            {
                var info = typeof(StiAppExpression).GetConstructor(new[] { typeof(string), typeof(string) });
                return new InstanceDescriptor(info, new object[] { expression.Name, expression.Expression });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
