/*
 * Lets a meter object show in a property grid as an expandable entry and be written into designer
 * code. GetPropertiesSupported and GetProperties expose the meter's own properties as sub-items.
 * ConvertTo to string gives a fixed localized caption instead of the contents, and ConvertTo to
 * InstanceDescriptor describes how to rebuild the meter through its three-string constructor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Design
{
    public class StiMeterConverter : TypeConverter
    {
        #region Methods
        /// <summary>
        /// Delegates to TypeDescriptor on the value itself, so the sub-items are whatever
        /// properties the concrete meter type exposes, filtered by the given attributes.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The caption depends only on whether a meter is present: any non-null meter reads
                // as the localized "Value", and null reads as not assigned.
                if (value != null)
                    return "(" + Loc.Get("PropertyMain", "Value") + ")";
                else
                    return "(" + Loc.Get("Report", "NotAssigned") + ")";
            }
            else if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var meter = value as StiMeter;
                // Argument types and values must line up with the constructor's parameters in the
                // order Key, Expression, Label. If the meter type has no such constructor,
                // conversion falls through to the base converter.
                Type[] argTypes = new Type[] { typeof(string), typeof(string), typeof(string) };
                object[] argValues = new object[] { meter.Key, meter.Expression, meter.Label };
                var constInfo = typeof(StiMeter).GetConstructor(argTypes);
                if (constInfo != null)
                {
                    return CreateNewInstanceDescriptor(constInfo, argValues);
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
