/*
 * Designer type converter for StiShapeDashboardInteraction. An InstanceDescriptor request with a
 * non-null value is answered by naming the seven-argument constructor along with the interaction's
 * current hover, click, hyperlink, tooltip and drill-down values; everything else goes to the base
 * converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    public class StiShapeDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiShapeDashboardInteraction;

                // The hover, click and hyperlink-destination settings, then three strings, then
                // the drill-down parameter list; GetConstructor matches this exact sequence.
                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(StiInteractionOpenHyperlinkDestination),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>)
                };

                // Positions correspond to the types above, so ToolTip, Hyperlink and
                // DrillDownPageKey fill the three string slots at indices 3 to 5.
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters
                };

                // A null lookup result skips the descriptor and leaves the conversion to the base
                // class.
                var miConstructor = typeof(StiShapeDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
