/*
 * Gives the table's cells object an expandable entry in a property grid. GetProperties returns the
 * value's own properties, and the collapsed row shows the localized word for cells in parentheses.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    #region StiTableCellsConverter
    public class StiTableCellsConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Expansion lists the properties of the value itself, filtered by the given
            // attributes, rather than properties of the converter's type.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The text does not depend on value, so a null or any other value shows the same
            // parenthesized label.
            if (destinationType == typeof(string))
                return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Cells") + ")";

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
