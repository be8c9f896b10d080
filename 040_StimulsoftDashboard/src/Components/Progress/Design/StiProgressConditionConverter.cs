/*
 * Supplies the text a property grid shows for a progress element's condition list. Conversion to
 * string is always allowed, and the label depends on whether the edited element has a condition
 * list.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Progress.Design
{
    public class StiProgressConditionConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(String))
            {
                var progressElement = context?.Instance as StiProgressElement;

                // A null context, an instance that is not a StiProgressElement, or a null list all
                // give the not-specified label. A non-null list gives the conditions label, even
                // when it is empty.
                if (progressElement?.ProgressConditions == null)
                    return $"({Loc.Get("FormStyleDesigner", "NotSpecified")})";
                else
                    return $"({Loc.GetMain("Conditions")})";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
