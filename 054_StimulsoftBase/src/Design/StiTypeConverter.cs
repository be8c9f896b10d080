/*
 * Converts a Type value to its display string by wrapping it in StiTypeWrapper and calling
 * ToString; any other target type goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Base.Design
{
	public class StiTypeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType== typeof(string))
				return true;

			return base.CanConvertTo (context, destinationType);
		}


		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The value is cast to Type, so a non-null value of another kind throws here.
			if (destinationType== typeof(string))		
				return new StiTypeWrapper((Type)value).ToString();


			return base.ConvertTo (context, culture, value, destinationType);
		}        
	}
}
