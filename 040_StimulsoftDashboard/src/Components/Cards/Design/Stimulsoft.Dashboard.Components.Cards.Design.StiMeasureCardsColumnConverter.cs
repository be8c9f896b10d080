/*
 * Turns a measure cards column into an InstanceDescriptor for its 11-argument constructor, so
 * design-time code serialization can recreate it. CanConvertTo advertises InstanceDescriptor as a
 * target. ConvertTo collects the shared fields and WrapLine in constructor order.
 * StiSparklinesCardsColumn derives from the measure column but names its own converter, so its
 * extra fields are described there instead.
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
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Base.Drawing;


namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiMeasureCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, global::System.Type destinationType)
        {
            // Advertising InstanceDescriptor here is what makes the designer ask ConvertTo for it.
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
                var col = value as StiMeasureCardsColumn;
                // Paired with values by position: ten shared fields ending with ForeColor, then
                // the WrapLine bool.
                Type[] types = new Type[] { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService),
                    typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color), typeof(bool) };
                object[] values = new object[] { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Visibility, col.VisibilityExpression, col.ForeColor,
                    col.WrapLine };
                // Null when StiMeasureCardsColumn has no constructor with exactly these parameter
                // types.
                var constructorInfo = typeof(StiMeasureCardsColumn).GetConstructor(types);

                if (constructorInfo != null)
                {
                    return CreateNewInstanceDescriptor(constructorInfo, values);
                }
            }

            // Used for other target types, a null value, or a missing constructor.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
