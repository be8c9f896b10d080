using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Shows a font icon (StiFontIcons, or none) by its name in the property grid and reads it back from its name.
    /// </summary>
    public class StiFontIconConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
                return string.IsNullOrWhiteSpace(text) ? (StiFontIcons?)null : (StiFontIcons)Enum.Parse(typeof(StiFontIcons), text.Trim(), true);

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value?.ToString() ?? string.Empty;

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
