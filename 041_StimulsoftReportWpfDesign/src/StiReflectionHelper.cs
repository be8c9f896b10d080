/*
 * Finds a type's TypeConverterAttribute, inherited ones included, and creates the converter it
 * names, from the type name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiReflectionHelper
    {
        public static TypeConverter GetTypeConverter(Type type)
        {
            var tcAttrsArr = (TypeConverterAttribute[])type.GetCustomAttributes(typeof(TypeConverterAttribute), true);
            if (tcAttrsArr != null && tcAttrsArr.Length > 0)
            {
                var conv = tcAttrsArr[0];
                // Only the first attribute counts. Null is returned when no attribute is found or
                // when the created object is not a TypeConverter.
                return StiActivator.CreateObject(conv.ConverterTypeName) as TypeConverter;
            }

            return null;
        }
    }
}
