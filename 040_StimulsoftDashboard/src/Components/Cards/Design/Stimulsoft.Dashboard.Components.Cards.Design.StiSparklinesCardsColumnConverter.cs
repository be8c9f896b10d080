/*
 * Turns a sparklines cards column into an InstanceDescriptor for its 17-argument constructor, so
 * design-time code serialization can rebuild it with all its sparkline settings. CanConvertTo
 * advertises InstanceDescriptor as a target. ConvertTo lists the values in the constructor's
 * order, which mixes the sparkline fields in among the shared ones. It then locates the
 * constructor by exact parameter types.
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
using Stimulsoft.Dashboard.Components.Cards.Design;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiSparklinesCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Advertising InstanceDescriptor here is what makes the designer request it from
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
                var col = value as StiSparklinesCardsColumn;
                // Order must match StiSparklinesCardsColumn's full constructor. The sparkline type
                // and the two point flags come after TextFormat, and the shared visibility fields
                // follow. AllowCustomColors, PositiveColor, NegativeColor and WrapLine close the
                // list.
                Type[] types = new Type[] { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService), typeof(StiSparklinesType), typeof(bool),
                typeof(bool), typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color), typeof(bool), typeof(global::System.Drawing.Color), typeof(global::System.Drawing.Color), typeof(bool) };
                object[] values = new object[] { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Type, col.ShowHighLowPoints,
                    col.ShowFirstLastPoints, col.Visibility, col.VisibilityExpression, col.ForeColor, col.AllowCustomColors, col.PositiveColor, col.NegativeColor, col.WrapLine };
                // Any mismatch between this types array and the constructor parameters yields
                // null, so the base conversion is used instead.
                var constructorInfo = typeof(StiSparklinesCardsColumn).GetConstructor(types);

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
