/*
 * Turns a dimension cards column into an InstanceDescriptor for its 11-argument constructor, so
 * design-time code serialization can rebuild it. CanConvertTo advertises InstanceDescriptor as a
 * target. ConvertTo collects the shared column fields and WrapLine in constructor order and finds
 * the constructor by exact parameter types.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiDimensionCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, global::System.Type destinationType)
        {
            // Advertising InstanceDescriptor is what leads the designer to request it from
            // ConvertTo.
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
                var col = value as StiDimensionCardsColumn;
                // Entry i here must describe entry i of values; ForeColor is the only Color slot
                // and WrapLine is the final bool.
                Type[] types = new Type[] { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService),
                    typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color), typeof(bool) };
                object[] values = new object[] { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Visibility, col.VisibilityExpression,
                    col.ForeColor, col.WrapLine };

                // Matching is by exact types, so if the constructor signature changes this is null
                // and the base conversion runs.
                var constructorInfo = typeof(StiDimensionCardsColumn).GetConstructor(types);

                if (constructorInfo != null)
                {
                    return CreateNewInstanceDescriptor(constructorInfo, values);
                }
            }

            // Reached for other target types, a null value, or when no matching constructor
            // exists.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
