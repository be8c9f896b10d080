/*
 * Type converter for preview settings in a property grid. It hides the sub-properties and shows
 * the value as a fixed localized caption in parentheses.
 */
#region Using directives

using System;
using System.ComponentModel;
using Stimulsoft.Base.Localization;

#endregion


namespace Stimulsoft.Report.Render.Design
{
	/// <summary>
	/// Provides an interaction between a designer of PreviewSettings class and a class designer.
	/// </summary>
	public class StiPreviewSettingsConverter : TypeConverter
	{
		/// <summary>
		/// Returning false removes the expand button from the grid.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}


		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(String)) return true;

			return base.CanConvertTo(context,  destinationType);
		}
		

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// The value itself is ignored, so every instance shows the same caption. Other
			// destination types go to the base converter.
			if (destinationType == typeof(String)) 
				return string.Format("({0})", StiLocalization.Get("PropertyMain", "PreviewSettings"));

			return base.ConvertTo(context, culture, value, destinationType);
		}		
	}
}
