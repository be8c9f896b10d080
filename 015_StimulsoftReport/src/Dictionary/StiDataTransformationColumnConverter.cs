using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Converts the columns of a data transformation to and from the text that report templates keep: name,
    /// alias, type, key, mode and expression, joined by the first character of the culture's list separator
    /// (names, key and expression XML-encoded, as StiDataColumnConverter writes them).
    /// </summary>
    public class StiDataTransformationColumnConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is StiDataTransformationColumn column)
            {
                var l = GetSeparator(culture);

                return XmlConvert.EncodeName(column.Name)
                    + l + XmlConvert.EncodeName(column.Alias)
                    + l + (column.Type ?? typeof(object))
                    + l + XmlConvert.EncodeName(column.Key ?? string.Empty)
                    + l + column.Mode
                    + l + XmlConvert.EncodeName(column.Expression ?? string.Empty);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                var array = text.Split(GetSeparator(culture));
                if (array.Length == 6)
                {
                    var key = XmlConvert.DecodeName(array[3]);
                    var expression = XmlConvert.DecodeName(array[5]);

                    return new StiDataTransformationColumn
                    {
                        Name = XmlConvert.DecodeName(array[0]),
                        Alias = XmlConvert.DecodeName(array[1]),
                        Type = StiTypeFinder.GetType(array[2]) ?? typeof(object),
                        Key = string.IsNullOrEmpty(key) ? null : key,
                        Mode = (StiDataTransformationMode)Enum.Parse(typeof(StiDataTransformationMode), array[4]),
                        Expression = string.IsNullOrEmpty(expression) ? null : expression
                    };
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        private static char GetSeparator(CultureInfo culture)
        {
            return (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator[0];
        }
    }
}
