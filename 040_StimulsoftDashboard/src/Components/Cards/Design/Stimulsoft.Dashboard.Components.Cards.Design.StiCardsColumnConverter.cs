/*
 * Turns a plain cards column into an InstanceDescriptor for its ten-argument constructor, so
 * design-time serialization can recreate it. CanConvertTo advertises InstanceDescriptor as a
 * target. ConvertTo collects the shared column fields in constructor order and looks up the
 * constructor by exact types, building lists that are copied to arrays for the lookup and the
 * descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, global::System.Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, global::System.Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var col = value as StiCardsColumn;
                // Ten entries ending with ForeColor and no bool slot, so the constructor sought
                // takes no WrapLine argument, unlike those in the derived column converters.
                var types = new List<Type> { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService),
                    typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color) };
                var values = new List<object> { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Visibility, col.VisibilityExpression, col.ForeColor };

                // If no constructor matches these exact types, the result is null and the base
                // conversion below runs instead.
                var constructorInfo = typeof(StiCardsColumn).GetConstructor(types.ToArray());

                if (constructorInfo != null)
                {
                    return CreateNewInstanceDescriptor(constructorInfo, values.ToArray());
                }
            }

            // Reached for other target types, a null value, or a missing constructor.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
