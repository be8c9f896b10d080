/*
 * Lets the designer turn a ZenmezaHttpDataSource into a constructor call. When asked for an
 * InstanceDescriptor for a non-null value, it looks up a public constructor taking four strings,
 * two bools, an int and a string, and fills it from the source's current properties. Any other
 * target type, a null value, or a type without that exact constructor falls through to
 * StiSqlSourceConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class ZenmezaHttpDataSourceConverter : StiSqlSourceConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object? value, Type? destinationType)
        {
            if ((destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) && (value != null))
            {
                ZenmezaHttpDataSource source = (ZenmezaHttpDataSource)value;
                var typeArray = new Type[]
                    {
                    typeof(string), typeof(string), typeof(string), typeof(string), typeof(bool), typeof(bool), typeof(int), typeof(string)
                    };

                // GetConstructor needs an exact signature match; it returns null if one parameter
                // type differs.
                var info = typeof(ZenmezaHttpDataSource).GetConstructor(typeArray);
                if (info != null)
                {
                    // The values must follow the order of typeArray. The fourth slot is always
                    // string.Empty and is not read from the source.
                    var objArray1 = new object[]
                        {
                        source.NameInSource, source.Name, source.Alias, string.Empty, source.ConnectOnStart, source.ReconnectOnEachRow, source.CommandTimeout, source.Key
                        };
                    return CreateNewInstanceDescriptor(info, objArray1);
                }
            }
            // Reached for other destination types, for null values, or when no matching
            // constructor was found.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
