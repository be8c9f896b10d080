/*
 * Turns a bubble cards column into an InstanceDescriptor, so design-time code serialization can
 * rebuild it through its 14-argument constructor. CanConvertTo advertises InstanceDescriptor as a
 * target. ConvertTo then gathers the column's current values in constructor order and finds the
 * matching constructor by exact parameter types.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiBubbleCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, global::System.Type destinationType)
        {
            // Reporting InstanceDescriptor as reachable is what leads the designer to request it
            // from ConvertTo.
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
                var col = value as StiBubbleCardsColumn;
                // Entry i of types must describe entry i of values. The three Color slots are
                // ForeColor, PositiveColor and NegativeColor, and the two bool slots are
                // AllowCustomColors and then WrapLine.
                Type[] types = new Type[] { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService),
                    typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color), typeof(bool), typeof(global::System.Drawing.Color), typeof(global::System.Drawing.Color), typeof(bool) };
                object[] values = new object[] { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Visibility, col.VisibilityExpression, col.ForeColor,
                    col.AllowCustomColors, col.PositiveColor, col.NegativeColor, col.WrapLine };

                // Matching is by exact types, so if the constructor signature changes this yields
                // null and conversion falls back to the base.
                var constructorInfo = typeof(StiBubbleCardsColumn).GetConstructor(types);

                if (constructorInfo != null)
                {
                    return CreateNewInstanceDescriptor(constructorInfo, values);
                }
            }

            // Reached for any other target type, for a null value, or when no matching constructor
            // exists.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
