/*
 * Shows a property-grid summary for table conditions, built from the owning table element rather
 * than from the value. If the element's TableConditions is null, the text is the localized "not
 * specified" in parentheses; otherwise it is the localized word for conditions.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    #region StiTableConditionConverter
    public class StiTableConditionConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // context and its Instance may each be null or not a StiTableElement. The
                // null-conditional chain then leaves tableElement null, and the next check selects
                // the not-specified text.
                var tableElement = context?.Instance as StiTableElement;

                if (tableElement?.TableConditions == null)
                {
                    return "(" + Stimulsoft.Base.Localization.Loc.Get("FormStyleDesigner", "NotSpecified") + ")";
                }
                else
                {
                    return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Conditions") + ")";
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
