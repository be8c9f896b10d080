/*
 * Converts data columns to and from an InstanceDescriptor, for code generation, and a delimited
 * string. The string joins name, alias, type and, for calculated columns, the expression, using
 * the first character of the culture's list separator. ConvertFrom splits on that same character
 * and picks the column class by field count. A string must therefore be read back with a culture
 * that has the same separator as the one that wrote it. GetProperties lets a property grid expand
 * a column into its own properties.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;


#endregion

namespace Stimulsoft.Report.Dictionary
{
	#region StiDataColumnConverter
    public class StiDataColumnConverter : System.ComponentModel.TypeConverter
    {

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Lists the column's own properties, so the grid shows them as children of the column
            // entry.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The descriptor uses the (string, Type) constructor, so only name and type are
            // carried; if that constructor is missing, control falls through to the base
            // converter.
            if ((destinationType == typeof(InstanceDescriptor)) && (value != null))
            {
                if (value is StiDataColumn)
                {
                    StiDataColumn column = (StiDataColumn)value;
                    Type[] types = new Type[] { typeof(string), typeof(Type) };
                    ConstructorInfo info = typeof(StiDataColumn).GetConstructor(types);
                    if (info != null)
                    {
                        object[] args = new object[] { column.Name, column.Type };
                        return new InstanceDescriptor(info, args);
                    }

                }
            }

            else if (destinationType == typeof(string))
            {
                StiDataColumn dataColumn = value as StiDataColumn;
                if (dataColumn != null)
                {
                    char l;

                    // A null culture falls back to the current culture; the separator is typically
                    // ',' or ';'.
                    if (culture == null)
                        l = CultureInfo.CurrentCulture.TextInfo.ListSeparator[0];
                    else
                        l = culture.TextInfo.ListSeparator[0];

                    if (dataColumn is StiCalcDataColumn)
                    {
                        var ex = dataColumn as StiCalcDataColumn;
                        // Calculated columns always write four fields: name, alias, type and
                        // expression. EncodeName escapes characters not allowed in XML names,
                        // which include ',' and ';', so the text parts cannot introduce stray
                        // separators.
                        return XmlConvert.EncodeName(dataColumn.Name)
                            + l + XmlConvert.EncodeName(dataColumn.Alias)
                            + l + dataColumn.Type.ToString()
                            + l + XmlConvert.EncodeName(ex.Value);
                    }
                    else if (dataColumn.Name == dataColumn.Alias)
                        return XmlConvert.EncodeName(dataColumn.Name) + l + dataColumn.Type.ToString();
                    else return XmlConvert.EncodeName(dataColumn.Name) + l + XmlConvert.EncodeName(dataColumn.Alias) + l + dataColumn.Type.ToString();
                }
                
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            // Only strings are accepted as input, but CanConvertTo also allows InstanceDescriptor.
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                string sval = value as string;

                char l;

                if (culture == null)
                    l = CultureInfo.CurrentCulture.TextInfo.ListSeparator[0];
                else
                    l = culture.TextInfo.ListSeparator[0];

                var array = sval.Split(new[] { l });
                // Five fields give a calculated column whose expression is read from the fifth
                // field, and the fourth field is not read. For four fields the fourth is the
                // expression: "Total,Sum,System.Decimal,Price" yields a calculated column named
                // Total, aliased Sum, with expression Price.
                if (array.Length == 5)
                {
                    var type = StiTypeFinder.GetType(array[2]);
                    // A type name StiTypeFinder cannot resolve becomes object rather than failing
                    // the conversion.
                    if (type == null) type = typeof(object);
                    return new StiCalcDataColumn(
                        XmlConvert.DecodeName(array[0]),
                        XmlConvert.DecodeName(array[1]),
                        type,
                        XmlConvert.DecodeName(array[4])
                        );

                }
                else if (array.Length == 4)
                {
                    var type = StiTypeFinder.GetType(array[2]);
                    if (type == null) type = typeof(object);
                    return new StiCalcDataColumn(
                        XmlConvert.DecodeName(array[0]),
                        XmlConvert.DecodeName(array[1]),
                        type,
                        XmlConvert.DecodeName(array[3])
                        );
                }
                else if (array.Length == 3)
                {
                    var type = StiTypeFinder.GetType(array[2]);
                    if (type == null) type = typeof(object);
                    // Three fields are a plain column with a distinct alias.
                    return new StiDataColumn(XmlConvert.DecodeName(array[0]), XmlConvert.DecodeName(array[1]), type);
                }
                else
                {
                    // Any other count is read as name and type, with the name decoded again as the
                    // alias.
                    var type = StiTypeFinder.GetType(array[1]);
                    if (type == null) type = typeof(object);
                    return new StiDataColumn(XmlConvert.DecodeName(array[0]), XmlConvert.DecodeName(array[0]), type);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
}
