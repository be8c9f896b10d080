/*
 * Lets design-time code serialization turn a StiHeatmapGradientRange into a constructor call.
 * CanConvertTo reports InstanceDescriptor as a supported target. ConvertTo builds the descriptor
 * from the type's (Color, string) constructor, passing the range's Color and StartExpression in
 * that order. A null value, any other target type or a missing constructor falls through to the
 * TypeConverter base.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.HeatmapGradient.Design
{
    public class StiHeatmapGradientRangeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) { return true; }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var heatmapGradientRange = value as StiHeatmapGradientRange;

                var types = new Type[]
                {
                    typeof(Color),
                    typeof(string),
                };
                // The order of this array must match the constructor's parameters exactly. If no
                // public (Color, string) constructor exists, GetConstructor yields null and
                // conversion falls back to the base.
                var constructorInfo = typeof(StiHeatmapGradientRange).GetConstructor(types);
                if (constructorInfo != null)
                {
                    var objs = new object[]
                            {
                                heatmapGradientRange.Color,
                                heatmapGradientRange.StartExpression,
                            };
                    return CreateNewInstanceDescriptor(constructorInfo, objs);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Wraps InstanceDescriptor creation; the values in objs must line up, one for one, with
        /// the parameters of info.
        /// </summary>
        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
