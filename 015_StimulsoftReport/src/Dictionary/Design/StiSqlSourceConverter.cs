#region Using

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Converts SQL data sources for the property grid and for design-time code: a data source becomes a call of
    /// its constructor (name in source, name, alias, SQL command, key).
    /// </summary>
    public class StiSqlSourceConverter : TypeConverter
    {
        #region TypeConverter overrides
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is StiSqlSource source)
            {
                var info = value.GetType().GetConstructor(new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string) });
                if (info != null)
                    return CreateNewInstanceDescriptor(info, new object[] { source.NameInSource, source.Name, source.Alias, source.SqlCommand, source.Key });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the descriptor of the constructor call with the specified arguments.
        /// </summary>
        protected InstanceDescriptor CreateNewInstanceDescriptor(ConstructorInfo info, object[] arguments)
        {
            return new InstanceDescriptor(info, arguments);
        }
        #endregion
    }
}
