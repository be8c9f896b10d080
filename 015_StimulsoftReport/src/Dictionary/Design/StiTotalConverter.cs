#region Using

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Globalization;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.ComponentModel.Design.Serialization;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// Lets the property grid expand a total. It also lets design-time code serialization rebuild a
    /// total through the (name, alias, description) constructor.
    /// </summary>
    public class StiTotalConverter : TypeConverter
    {
        #region TypeConverter overrides
        /// <summary>
        /// Returns the collection of properties for the specified value.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that specifies the context.</param>
        /// <param name="value">The object whose properties are returned.</param>
        /// <param name="attributes">Attributes used as a filter.</param>
        /// <returns>Collection of properties.</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Returns the value's own properties filtered by whatever attributes the caller
            // passes.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        /// <summary>
        /// Returns whether or not this class supports the GetProperties method.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that specifies the context for GetPropertiesSupported.</param>
        /// <returns>Returns true if this class supports the GetProperties method.</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Converts the specified value to the specified type and context.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that specifies the context.</param>
        /// <param name="culture">A CultureInfo.</param>
        /// <param name="value">A System.Object to convert.</param>
        /// <param name="destinationType">The Type to which to convert the value.</param>
        /// <returns>Converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only Name, Alias and Description go into the descriptor. Value, CalculateOn, ResetOn
            // and their object names are not part of the rebuilt constructor call.
            if ((destinationType == typeof(InstanceDescriptor)) && value != null)
            {
                StiTotal variable = value as StiTotal;

                // Must match StiTotal(string, string, string). If that signature changes,
                // GetConstructor returns null and the call silently falls through to the base
                // converter.
                Type[] types = { typeof(string), typeof(string), typeof(string) };
                ConstructorInfo constructor = typeof(StiTotal).GetConstructor(types); 
                // A non-null value that is not a StiTotal also falls through to the base
                // conversion.
                if (constructor != null && variable != null)
                {
                    object[] arguments =
								{
									variable.Name,
                                    variable.Alias,
                                    variable.Description
								};

                    return new InstanceDescriptor(constructor, arguments);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type.
        /// </summary>
        /// <param name="context">A ITypeDescriptorContext that specifies the context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns>Returns whether this converter can convert the object to the specified type.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reports InstanceDescriptor as supported for any value, though ConvertTo builds one
            // only for a non-null StiTotal.
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }
        #endregion
    }
}
