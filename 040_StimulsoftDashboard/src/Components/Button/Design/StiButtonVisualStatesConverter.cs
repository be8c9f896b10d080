/*
 * Makes the button's set of visual states expandable in a property grid while showing only a fixed
 * localized label when collapsed. GetPropertiesSupported returns true so the grid asks
 * GetProperties, which hands back the value's own properties.
 */
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Button.Design
{
    public class StiButtonVisualStatesConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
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
            if (destinationType == typeof(string))
            {
                // The label ignores both value and context: it is the localized VisualStates text
                // in parentheses.
                return "(" + Loc.GetMain("VisualStates") + ")";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
