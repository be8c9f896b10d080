/*
 * Lets design-time serialization describe an icon range as a constructor call. It advertises
 * conversion to InstanceDescriptor, and for a non-null value it builds a descriptor from the
 * three-argument constructor taking an icon, a start expression and an end expression. Other
 * targets, null values and a failed constructor lookup fall through to the base TypeConverter.
 */
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Indicator.Design
{
    public class StiIndicatorIconRangeConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var cell = value as StiIndicatorIconRange;
                // The type list must match the constructor's parameters in order. If they differ,
                // GetConstructor returns null and the method falls back to the base conversion.
                Type[] types = new Type[] {
                    typeof(StiFontIcons),
                    typeof(string),
                    typeof(string)
                };

                ConstructorInfo ci = typeof(StiIndicatorIconRange).GetConstructor(types);
                if (ci != null)
                {
                    // The argument order follows the type list: Icon, then StartExpression, then
                    // EndExpression.
                    object[] values = new object[]
                    {
                        cell.Icon,
                        cell.StartExpression,
                        cell.EndExpression
                    };

                    return CreateNewInstanceDescriptor(ci, values);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
        #endregion
    }
}
