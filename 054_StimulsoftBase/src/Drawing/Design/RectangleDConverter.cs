using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Converts a RectangleD to and from the text "X,Y,Width,Height" (invariant numbers), the form in
    /// which report templates keep the positions of components.
    /// </summary>
    public class RectangleDConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                var values = text.Split(',').Select(v => double.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray();
                return new RectangleD(values[0], values[1], values[2], values[3]);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is RectangleD rect)
                return string.Join(",", new[] { rect.X, rect.Y, rect.Width, rect.Height }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
