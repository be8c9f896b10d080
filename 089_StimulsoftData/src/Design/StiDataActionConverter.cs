/*
 * Lets designer serialization rebuild a StiDataActionRule as a call to its constructor that takes
 * a StiDataActionType. ConvertTo passes the rule's Type as the single argument. CanConvertTo
 * reports InstanceDescriptor as reachable for any value. Values that are not rules, or other
 * target types, fall back to the base TypeConverter.
 */
using System;
using Stimulsoft.Data.Engine;
using System.Reflection;
using System.ComponentModel;

namespace Stimulsoft.Data.Design
{
    public class StiDataActionConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning false keeps the property grid from listing the rule's own members as
            // nested, expandable properties.
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            var rule = value as StiDataActionRule;
            if ((rule != null) && destinationType == typeof(global::System.ComponentModel.Design.Serialization.InstanceDescriptor) && value != null)
            {
                var constructorInfoArgs = new Type[] 
                { 
                    typeof(StiDataActionType),
                };
                                                    
                // If no public constructor with exactly one StiDataActionType parameter exists, c
                // is null and the base conversion runs instead.
                var c = typeof(StiDataActionRule).GetConstructor(constructorInfoArgs);
                if (c != null)
                    return CreateNewInstanceDescriptor(c, new object[] { rule.Type });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(global::System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        private object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new global::System.ComponentModel.Design.Serialization.InstanceDescriptor(info, objs);
        }
    }
}
