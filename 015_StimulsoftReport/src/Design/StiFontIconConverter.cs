using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Shows an icon of the icon font (StiFontIcons, or none) by its name in the property grid and reads it back from
    /// the name; an empty name is no icon.
    /// </summary>
    public class StiFontIconConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value?.ToString() ?? string.Empty;

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
                return string.IsNullOrWhiteSpace(text) ? null : (object)(StiFontIcons)Enum.Parse(typeof(StiFontIcons), text.Trim(), true);

            return base.ConvertFrom(context, culture, value);
        }
    }
}
