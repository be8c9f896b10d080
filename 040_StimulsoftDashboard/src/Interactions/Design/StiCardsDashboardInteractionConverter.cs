using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    /// <summary>
    /// Lets designer serialization rebuild the interaction of a cards element through its
    /// constructor with the three button flags.
    /// </summary>
    public class StiCardsDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value is StiCardsDashboardInteraction interaction)
            {
                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(StiInteractionOpenHyperlinkDestination),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };

                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton
                };

                var miConstructor = typeof(StiCardsDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
