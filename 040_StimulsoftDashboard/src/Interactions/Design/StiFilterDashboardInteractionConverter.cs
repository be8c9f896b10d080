using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    /// <summary>
    /// Lets designer serialization rebuild the interaction of a filter element through its
    /// constructor of hover, click, tooltip and drill-down parameters.
    /// </summary>
    public class StiFilterDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is StiFilterDashboardInteraction interaction)
            {
                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>)
                };

                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.ToolTip,
                    interaction.DrillDownParameters
                };

                var miConstructor = typeof(StiFilterDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
