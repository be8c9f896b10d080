using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Shows an object as "(Name)" with its properties expandable, and describes it for code
    /// through the constructor marked with StiUniversalConstructor, whose parameters take the
    /// values of the properties of the same names.
    /// </summary>
    public class StiUniversalConverter : ExpandableObjectConverter
    {
        #region Methods
        private static ConstructorInfo GetConstructor(Type type, out StiUniversalConstructorAttribute attribute)
        {
            foreach (var ctor in type.GetConstructors())
            {
                attribute = (StiUniversalConstructorAttribute)Attribute.GetCustomAttribute(ctor, typeof(StiUniversalConstructorAttribute));
                if (attribute != null) return ctor;
            }

            attribute = null;
            return null;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value != null)
            {
                StiUniversalConstructorAttribute attribute;
                var ctor = GetConstructor(value.GetType(), out attribute);

                if (destinationType == typeof(string) && attribute != null)
                    return $"({attribute.Name})";

                if (destinationType == typeof(InstanceDescriptor) && ctor != null)
                {
                    var type = value.GetType();
                    var args = ctor.GetParameters()
                        .Select(p => type.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(value, null))
                        .ToArray();

                    return new InstanceDescriptor(ctor, args);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
