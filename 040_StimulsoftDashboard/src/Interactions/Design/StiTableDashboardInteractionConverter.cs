/*
 * Designer converter that describes a StiTableDashboardInteraction as an InstanceDescriptor for
 * its eighteen-argument constructor, the longest signature in this set. It covers the shared
 * hover, click, hyperlink and drill-down settings, the user filtering, sorting and
 * column-selection flags, the export text, and five trailing flags. Other destination types and
 * null values use the base converter.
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
    public class StiTableDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiTableDashboardInteraction;

                // Layout: seven shared types, three bools, three strings, five bools;
                // GetConstructor matches this exact sequence, so reordering these types selects a
                // different constructor or none.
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
                    typeof(bool),
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };

                // Indices 7 to 9 carry the filtering, sorting and column-selection flags, indices
                // 10 to 12 the file name, header and footer, and indices 13 to 17 the three button
                // flags followed by DrillDownFiltered and FullRowSelect.
                var param = new object[] {
                    interaction.OnHover,
                    interaction.OnClick,
                    interaction.HyperlinkDestination,
                    interaction.ToolTip,
                    interaction.Hyperlink,
                    interaction.DrillDownPageKey,
                    interaction.DrillDownParameters,
                    interaction.AllowUserFiltering,
                    interaction.AllowUserSorting,
                    interaction.AllowUserColumnSelection,
                    interaction.FileName,
                    interaction.HeaderText,
                    interaction.FooterText,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton,
                    interaction.DrillDownFiltered,
                    interaction.FullRowSelect
                };

                // Returns null when no public constructor has these eighteen types, which sends
                // the call on to base.ConvertTo.
                var miConstructor = typeof(StiTableDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
