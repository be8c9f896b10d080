/*
 * Turns a color-scale cards column into an InstanceDescriptor for its 13-argument constructor, so
 * design-time code serialization can rebuild it. CanConvertTo advertises InstanceDescriptor as a
 * target. ConvertTo appends the scale's minimum and maximum colors and WrapLine to the shared
 * column fields, then looks up the constructor by exact parameter types.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using System.ComponentModel.Design.Serialization;
using Stimulsoft.Dashboard.Components.Cards.Design;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    internal class StiColorScaleCardsColumnConverter : StiMeterConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, global::System.Type destinationType)
        {
            // Advertising InstanceDescriptor here is what makes the designer call ConvertTo for
            // it.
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
                var col = value as StiColorScaleCardsColumn;
                // Entry i of types describes entry i of values. The three Color slots are
                // ForeColor, MinimumColor and MaximumColor, in that order, followed by the
                // WrapLine bool.
                Type[] types = new Type[] { typeof(string), typeof(string), typeof(string), typeof(StiHorAlignment), typeof(StiVertAlignment), typeof(int), typeof(StiFormatService),
                    typeof(StiCardsColumnVisibility), typeof(string), typeof(global::System.Drawing.Color), typeof(global::System.Drawing.Color), typeof(global::System.Drawing.Color), typeof(bool) };
                object[] values = new object[] { col.Key, col.Expression, col.Label, col.HorAlignment, col.VertAlignment, col.Height, col.TextFormat, col.Visibility, col.VisibilityExpression, col.ForeColor,
                    col.MinimumColor, col.MaximumColor, col.WrapLine };

                // Matching is by exact types, so a changed constructor signature yields null here.
                var constructorInfo = typeof(StiColorScaleCardsColumn).GetConstructor(types);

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
