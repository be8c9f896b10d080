/*
 * Designer converter that rebuilds a StiRegionMapDashboardInteraction as an InstanceDescriptor for
 * a thirteen-argument constructor. It combines the hover, click, hyperlink and drill-down settings
 * with the export text and button flags, and it carries no user drill-down or sorting flags.
 * Anything else is delegated to the base converter.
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
    public class StiRegionMapDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiRegionMapDashboardInteraction;

                // After the seven shared entries come three strings and three bools, without the
                // bool pair that the indicator signature places between them.
                var ctor = new[] {
                    typeof(StiInteractionOnHover),
                    typeof(StiInteractionOnClick),
                    typeof(StiInteractionOpenHyperlinkDestination),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(List<StiDashboardDrillDownParameter>),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };

                // Index 7 is FileName and index 12 is ShowViewDataButton; both arrays must grow or
                // shrink together to keep this alignment.
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters,
                    interaction.FileName,
                    interaction.HeaderText,
                    interaction.FooterText,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton
                };

                // When reflection finds no public constructor with these thirteen types, it
                // returns null and control reaches base.ConvertTo.
                var miConstructor = typeof(StiRegionMapDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
