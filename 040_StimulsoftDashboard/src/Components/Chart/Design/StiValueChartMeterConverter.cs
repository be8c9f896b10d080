/*
 * Extends the meter converter so design-time code serialization can write out a value chart meter.
 * Nine of the meter's properties are matched to the StiValueChartMeter constructor with the same
 * parameter types and wrapped as an InstanceDescriptor. Every other request, and the case where no
 * such constructor exists, is handled by StiMeterConverter.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiValueChartMeterConverter : StiMeterConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Reporting support for InstanceDescriptor is what lets a serializer call ConvertTo
            // below with that destination.
            if (destinationType == typeof(InstanceDescriptor)) 
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var meter = value as StiValueChartMeter;

                // Parameter order: key, expression and label, then series type, Y axis, line style
                // and line width, then the two empty-cell settings. objs must follow the same
                // order.
                var types = new Type[] { 
                    typeof(string),
                    typeof(string),
                    typeof(string),
                    typeof(StiChartSeriesType),
                    typeof(StiSeriesYAxis),
                    typeof(StiPenStyle),
                    typeof(float),
                    typeof(StiEmptyCellsAs),
                    typeof(StiEmptyCellsAs) };

                // ShowZeros and ShowNulls share the StiEmptyCellsAs type. Swapping them here would
                // still match the constructor but give each the other's setting.
                var objs = new object[] 
                {
                    meter.Key,
                    meter.Expression,
                    meter.Label,
                    meter.SeriesType,
                    meter.YAxis,
                    meter.LineStyle,
                    meter.LineWidth,
                    meter.ShowZeros,
                    meter.ShowNulls
                };

                var info = typeof(StiValueChartMeter).GetConstructor(types);
                // The descriptor is built through the inherited CreateNewInstanceDescriptor
                // helper, using the constructor found above.
                if (info != null)  
                    return CreateNewInstanceDescriptor(info, objs);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
