/*
 * Lets design-time code serialization rebuild a chart area. When asked for an InstanceDescriptor,
 * the converter reads thirteen of the area's properties and pairs them with the StiChartArea
 * constructor whose parameter types match. Any other destination, and the case where no such
 * constructor exists, is passed to StiUniversalConverter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiChartAreaConverter : StiUniversalConverter
    {
        #region Methods
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value is left to the base converter, so a descriptor is only built for an
            // actual area.
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var chartArea = value as StiChartArea;

                // This list must match the constructor's parameter order exactly, and objs below
                // must hold each value at the same index. Swapping two same-typed entries, such as
                // the three bools or the two interlacings, would still find the constructor but
                // send the values to the wrong parameters.
                var types = new Type[] {
                    typeof(bool),
                    typeof(bool),
                    typeof(bool),
                    typeof(StiHorChartGridLines),
                    typeof(StiVertChartGridLines),
                    typeof(StiChartInterlacing),
                    typeof(StiChartInterlacing),
                    typeof(StiXChartAxis),
                    typeof(StiXTopChartAxis),
                    typeof(StiYChartAxis),
                    typeof(StiYRightChartAxis),
                    typeof(bool),
                    typeof(StiChartAreaIndicator) };

                var objs = new object[]
                {
                    chartArea.ColorEach,
                    chartArea.ReverseHor,
                    chartArea.ReverseVert,
                    chartArea.GridLinesHor,
                    chartArea.GridLinesVert,
                    chartArea.InterlacingHor,
                    chartArea.InterlacingVert,
                    chartArea.XAxis,
                    chartArea.XTopAxis,
                    chartArea.YAxis,
                    chartArea.YRightAxis,
                    chartArea.SideBySide,
                    chartArea.Indicator
                };

                // GetConstructor needs an exact public signature match. Without one it returns
                // null, and the conversion falls through to the base class.
                var info = typeof(StiChartArea).GetConstructor(types);
                if (info != null)
                    return new InstanceDescriptor(info, objs);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
