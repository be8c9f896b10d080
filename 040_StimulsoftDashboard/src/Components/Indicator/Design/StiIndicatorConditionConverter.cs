/*
 * Supplies the designer's display text for an indicator's conditions property. Only conversion to
 * string is handled here; ConvertTo returns a localized label in parentheses, and every other
 * target goes to the base TypeConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Indicator.Design
{
    public class StiIndicatorConditionConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The label depends on the element being edited, not on value. With no context,
                // with an instance that is not an indicator element, or with a null condition
                // collection, the not-specified label is returned.
                var element = context?.Instance as StiIndicatorElement;

                if (element?.IndicatorConditions == null)
                    return $"({Loc.Get("FormStyleDesigner", "NotSpecified")})";

                return $"({Loc.GetMain("Conditions")})";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
