/*
 * Shows a chart legend's three-way Visibility setting in a bool-typed grid row. It uses localized
 * Always, Auto and false captions instead of plain true/false.
 */
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiChartLegendVisibleConverter : StiBoolConverter
    {
        #region Methods
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The caption comes from the legend's Visibility, not from value. Without a
                // StiChartLegend instance, StiBoolConverter formats value as usual.
                if (context?.Instance is StiChartLegend legend)
                {
                    // A Visibility outside these three cases leaves the switch and also falls back
                    // to the base bool text.
                    switch (legend.Visibility)
                    {
                        case StiLegendVisibility.Always:
                            return Loc.GetMain("Always");

                        case StiLegendVisibility.Auto:
                            return Loc.GetMain("Auto");

                        case StiLegendVisibility.False:
                            return Loc.Get("PropertyEnum", "boolFalse");
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
