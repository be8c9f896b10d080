using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Text.Design
{
    /// <summary>
    /// Provides a unified way of converting types of values to other types, as well as for accessing standard values and sub-properties.
    /// </summary>
    public class StiTextConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this object supports properties, using the specified context.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // No sub-properties are shown, so the text cannot be expanded in the property grid.
            return false;
        }

        /// <summary>
        /// Converts the given value object to the specified destination type using the specified context and arguments.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Only null versus non-null is checked; an empty string still shows as "(Text)",
                // and the text itself is never displayed.
                return value != null ? "(" + Loc.Get("PropertyMain", "Text") + ")" : "[" + Loc.Get("Report", "NotAssigned") + "]";
            }

            // Other target types fall back to the standard TypeConverter behavior.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
