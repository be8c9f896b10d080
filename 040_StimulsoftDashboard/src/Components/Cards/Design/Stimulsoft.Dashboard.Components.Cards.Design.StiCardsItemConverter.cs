/*
 * Turns a cards item into an InstanceDescriptor for its constructor taking ColorEach, Margin,
 * Padding and CornerRadius in that order. There is no CanConvertTo override, so whether the
 * designer asks for that target is left to StiUniversalConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Cards.Design
{
    public class StiCardsItemConverter : StiUniversalConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var item = value as StiCardsItem;
                // Types and values are paired by position and must follow the constructor's
                // parameter order exactly.
                Type[] types = new Type[] { typeof(bool), typeof(StiMargin), typeof(StiPadding), typeof(StiCornerRadius) };
                object[] values = new object[] { item.ColorEach, item.Margin, item.Padding, item.CornerRadius };

                var constructorInfo = typeof(StiCardsItem).GetConstructor(types);
                
                if (constructorInfo != null)
                {
                    // The descriptor is built directly rather than through a base helper.
                    return new InstanceDescriptor(constructorInfo, values);
                }
            }

            // Used for other targets, a null value, or when the four-argument constructor is not
            // found.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
