/*
 * Produces the property-grid summary for a strips collection: the NoElements caption when the
 * value is null or an empty list, otherwise the property's display name in parentheses.
 */
using Stimulsoft.Data.Extensions;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiChartStripsConverter : TypeConverter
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
                // Null and empty lists both read as having no elements.
                if (value == null)
                    return "(" + Loc.GetMain("NoElements") + ")";

                // Only values that IsList recognises are counted. Any other non-null object goes
                // straight to the display-name caption.
                if (value.IsList() && !value.ToList().Any())
                    return "(" + Loc.GetMain("NoElements") + ")";

                // Requires context.PropertyDescriptor whenever the collection has items. The
                // caption names the property, not the number of strips.
                return "(" + context.PropertyDescriptor.DisplayName + ")";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
