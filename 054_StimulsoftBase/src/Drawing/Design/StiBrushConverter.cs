using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Shows a brush in the property grid by the name of its kind and lets its properties be expanded.
    /// </summary>
    public class StiBrushConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value == null)
                    return string.Empty;

                // The kind is named like the items of the brush editor: "SolidBrush", "HatchBrush", ...
                var name = value.GetType().Name;
                return StiLocalization.Get("Report", name) ?? (name.StartsWith("Sti", StringComparison.Ordinal) ? name.Substring(3) : name);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }
        #endregion
    }
}
