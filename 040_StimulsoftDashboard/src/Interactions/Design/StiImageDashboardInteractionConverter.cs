/*
 * Designer type converter for image dashboard interactions. When asked for an InstanceDescriptor,
 * it describes the value as a call to a seven-argument StiImageDashboardInteraction constructor
 * built from the interaction's current properties, and otherwise defers to the base converter.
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
    public class StiImageDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only an InstanceDescriptor target with a non-null value takes this path; any other
            // target type goes straight to the base conversion.
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiImageDashboardInteraction;

                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(StiInteractionOpenHyperlinkDestination),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>)
                };

                // Values must line up position by position with the types above, from OnHover at
                // index 0 to DrillDownParameters at index 6.
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters
                };

                // Reflection returns null when no public constructor has exactly this signature,
                // and the code then falls through to base.ConvertTo.
                var miConstructor = typeof(StiImageDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
