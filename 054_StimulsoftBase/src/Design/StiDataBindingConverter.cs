/*
 * Makes a data-binding value show as an expandable entry in a property grid. The value cell always
 * shows as empty text, and the child rows are the bound object's own properties, as reported by
 * TypeDescriptor.
 */
#region Using Derectives

using System;
using System.Globalization;
using System.ComponentModel;

#endregion


namespace Stimulsoft.Base.Design
{
	public class StiDataBindingConverter : TypeConverter
	{
		#region ConvertTo
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only conversion to string is handled here, so the row text is blank. Every other
			// target type goes to the base converter.
			if(destinationType == typeof(string))
				return string.Empty;
		
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion


		#region CanConvertTo
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
		#endregion


		#region GetPropertiesSupported
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		#endregion


		#region GetProperties
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The grid's attribute filter is passed through, so only the value's own properties
			// that match it are listed as children.
			return TypeDescriptor.GetProperties(value, attributes);
		}
		#endregion
	}
}
