/*
 * Gives the chart-conditions property a fixed property-grid caption that shows only whether
 * conditions exist, not what they contain.
 */
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiChartConditionConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The caption depends on the edited chart element, not on value. With no context,
                // no instance, or an instance that is not a StiChartElement, the result is the
                // NotSpecified text.
                var chartElement = context?.Instance as StiChartElement;

                // A null ChartConditions gives the NotSpecified string in parentheses. Any
                // non-null collection, even an empty one, gives the Conditions caption.
                return chartElement?.ChartConditions == null
                    ? "(" + Loc.Get("FormStyleDesigner", "NotSpecified") + ")"
                    : "(" + Loc.GetMain("Conditions") + ")";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
