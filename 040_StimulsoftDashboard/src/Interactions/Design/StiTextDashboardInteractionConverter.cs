/*
 * Designer converter for StiTextDashboardInteraction. Given a non-null value and an
 * InstanceDescriptor target, it reads seven interaction properties and pairs them with the
 * matching seven-parameter constructor, so the object can be described as a constructor call.
 * Other requests are passed to the base implementation.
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
    public class StiTextDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value or a target other than a descriptor skips straight to the base
            // conversion at the end.
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiTextDashboardInteraction;

                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(StiInteractionOpenHyperlinkDestination),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>)
                };

                // Same order as the types above; a value placed at the wrong index would pass a
                // property to the wrong constructor parameter.
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters
                };

                var miConstructor = typeof(StiTextDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
