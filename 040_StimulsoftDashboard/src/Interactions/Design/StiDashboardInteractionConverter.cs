using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    /// <summary>
    /// Converts the interaction of a dashboard element: the property grid shows its properties, and
    /// design-time code writes it as a call of its constructor (each interaction's converter picks the
    /// constructor).
    /// </summary>
    public class StiDashboardInteractionConverter : TypeConverter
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
            if (destinationType == typeof(string))
                return string.Empty;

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
