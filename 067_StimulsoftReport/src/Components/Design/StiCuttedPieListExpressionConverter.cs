/*
 * Type converter that lets a StiCuttedPieListExpression be edited and stored as plain text.
 * Strings become new expressions, and expressions turn back into their Value text.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Converts StiCuttedPieListExpression to and from string.
	/// </summary>
	public class StiCuttedPieListExpressionConverter : TypeConverter
	{						        
		/// <summary>
		/// Only string sources are added here; other source types get whatever the base converter
		/// allows.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) return true;
			return base.CanConvertFrom(context, sourceType);
		}

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{            
			return base.CanConvertTo(context, destinationType);			
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if(value is string)return new StiCuttedPieListExpression((string)value);
			return base.ConvertFrom (context, culture, value);
		}

		/// <summary>
		/// A null destinationType throws before anything else. For a string destination, a null
		/// value yields an empty string, and any other value is cast to StiExpression and read
		/// through its Value.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == null)throw new ArgumentNullException("destinationType");
			if(destinationType == typeof(string))
			{
				if(value == null)return string.Empty;
				return ((StiExpression)value).Value;
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
