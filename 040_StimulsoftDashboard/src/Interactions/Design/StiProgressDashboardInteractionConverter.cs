/*
 * Designer converter that produces an InstanceDescriptor for StiProgressDashboardInteraction. It
 * reads fifteen properties covering hover, click, hyperlink, drill-down, sorting, export text and
 * toolbar buttons, and pairs them with a matching constructor signature. Targets other than a
 * descriptor, and null values, are passed to the base class.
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
    public class StiProgressDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Both conditions are required; a string or any other target type skips the reflection
            // work entirely.
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiProgressDashboardInteraction;

                // The first seven types form the shared interaction prefix; the remaining eight
                // are two bools, three strings and three bools.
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
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };

                // Worked mapping: the 7 shared values come first, then AllowUserDrillDown and
                // AllowUserSorting (indices 7 and 8), FileName to FooterText (9 to 11), and the
                // Show*Button flags (12 to 14).
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters,
                    interaction.AllowUserDrillDown,
                    interaction.AllowUserSorting,
                    interaction.FileName,
                    interaction.HeaderText,
                    interaction.FooterText,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton
                };

                // Null means the type exposes no public constructor with this exact list, so the
                // base conversion is used instead.
                var miConstructor = typeof(StiProgressDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
