/*
 * Designer converter that expresses a StiOnlineMapDashboardInteraction as an InstanceDescriptor
 * for its six-argument constructor. Unlike the other interaction converters here, it passes no
 * hover, click or drill-down settings, only the export text and button options.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Interactions.Design
{
    public class StiOnlineMapDashboardInteractionConverter : StiDashboardInteractionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var interaction = value as StiOnlineMapDashboardInteraction;

                // Three strings and then three bools, matching FileName, HeaderText, FooterText
                // and the three Show*Button flags in the same order below.
                var ctor = new[] {
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(bool),
                    typeof(bool),
                    typeof(bool)
                };

                var param = new object[] {
                    interaction.FileName,
                    interaction.HeaderText,
                    interaction.FooterText,
                    interaction.ShowFullScreenButton,
                    interaction.ShowSaveButton,
                    interaction.ShowViewDataButton
                };

                // Without a matching public constructor, the method skips the descriptor and lets
                // the base converter handle the value.
                var miConstructor = typeof(StiOnlineMapDashboardInteraction).GetConstructor(ctor);
                if (miConstructor != null)
                    return CreateNewInstanceDescriptor(miConstructor, param);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
