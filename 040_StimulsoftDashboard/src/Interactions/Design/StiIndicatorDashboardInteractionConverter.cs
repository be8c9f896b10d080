/*
 * Designer converter for indicator dashboard interactions. It turns an instance into an
 * InstanceDescriptor that names a fifteen-argument StiIndicatorDashboardInteraction constructor
 * and the property values to pass to it. Other conversions, or a null value, go to the base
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
    public class StiIndicatorDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiIndicatorDashboardInteraction;

                // Signature order: the hover, click and hyperlink-destination settings, three
                // strings, the drill-down parameter list, two bools, three strings for file name,
                // header and footer, and three button bools.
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

                // Each entry feeds the parameter with the same index, so AllowUserDrillDown at
                // index 7 fills the first bool and ShowViewDataButton at index 14 fills the last;
                // adding a property means editing both arrays in step.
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

                // A null lookup, meaning no public constructor with these exact types, leaves the
                // result to base.ConvertTo.
                var miConstructor = typeof(StiIndicatorDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
