/*
 * Converts the Y axis in the same pattern as the X axis converters: a localized caption or
 * NotAssigned text for the grid, expandable members from TypeDescriptor, and an InstanceDescriptor
 * for code serialization. The descriptor targets the five-parameter StiYChartAxis constructor
 * (labels, range, title, visible, startFromZero), which sets Title and StartFromZero after its
 * base call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Chart;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiYChartAxisConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Exposes the axis's own properties, filtered by the supplied attributes, as the
            // expanded members.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) 
                return true;

            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Uses the displayed property's name as the PropertyMain key, so this path
                // requires context and its PropertyDescriptor.
                if (value != null)
                    return "(" + Loc.Get("PropertyMain", context.PropertyDescriptor.Name) + ")";

                // A missing Y axis reads as NotAssigned.
                return "(" + Loc.Get("Report", "NotAssigned") + ")";
            }

            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var ychart = value as StiYChartAxis;

                // Visible comes before start from zero. Both are bool, so swapping them would
                // still find the constructor but exchange the two settings.
                var types = new Type[] {
                    typeof(StiChartAxisLabels),
                    typeof(StiChartAxisRange),
                    typeof(StiYChartAxisTitle),
                    typeof(bool),
                    typeof(bool) };

                // No matching constructor means no descriptor; the base converter then decides.
                var info = typeof(StiYChartAxis).GetConstructor(types);
                if (info != null)
                {
                    var objs = new object[]
                    {
                        ychart.Labels,
                        ychart.Range,
                        ychart.Title,
                        ychart.Visible,
                        ychart.StartFromZero
                    };

                    return this.CreateNewInstanceDescriptor(info, objs);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            // Only wraps its arguments; matching them to the constructor is the caller's job.
            return new InstanceDescriptor(info, objs);
        }
    }
}
