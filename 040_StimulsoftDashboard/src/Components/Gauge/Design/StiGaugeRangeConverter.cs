/*
 * Lets a designer write a gauge range into generated code as a constructor call. Only conversion
 * to InstanceDescriptor is handled here; every other target, and a null value, goes to the base
 * TypeConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Gauge;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Gauge.Design
{
    public class StiGaugeRangeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var meter = value as StiGaugeRange;

                // Picks the constructor that takes a color and two expression strings, so a range
                // is rebuilt from StartExpression and EndExpression rather than from the numeric
                // Start and End. The value array must follow the same order as these types.
                var argTypes = new Type[] { typeof(Color), typeof(string), typeof(string) };
                var constInfo = typeof(StiGaugeRange).GetConstructor(argTypes);
                if (constInfo != null)
                {
                    var argValues = new object[] { meter.Color, meter.StartExpression, meter.EndExpression };
                    return CreateNewInstanceDescriptor(constInfo, argValues);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
