/*
 * Designer converter that, for a non-null value and an InstanceDescriptor target, describes a
 * StiPivotTableDashboardInteraction through its eight-argument constructor. The base converter
 * handles every other request.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    public class StiPivotTableDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiPivotTableDashboardInteraction;

                // Three strings and five bools; the two bools beyond the online-map signature
                // carry ShowExpandAllButton and ShowCollapseAllButton.
                var ctor = new[] {
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };
                // Order matters here: index 6 is ShowExpandAllButton and index 7 is
                // ShowCollapseAllButton, matching the last two bool slots.
                var param = new object[] {
                    interaction.FileName,
                    interaction.HeaderText,
                    interaction.FooterText,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton,
                    interaction.ShowExpandAllButton,
                    interaction.ShowCollapseAllButton
                };

                // A null result here, meaning no public constructor with exactly these eight
                // types, falls back to base.ConvertTo.
                var miConstructor = typeof(StiPivotTableDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
