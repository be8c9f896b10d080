/*
 * Gives the top X axis the same grid and serialization behaviour: a localized caption or
 * NotAssigned text as a string, expandable members, and an InstanceDescriptor built from four
 * properties. The four types match the StiXTopChartAxis constructor (labels, title, visible,
 * showEdgeValues). That constructor passes a null range and Auto start-from-zero to its base, so
 * neither is part of the descriptor.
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
    public class StiXTopChartAxisConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Returns the top axis's own properties, filtered by the attributes the grid passes
            // in, so the row expands into them.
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
                // The caption key is the displayed property's name under PropertyMain.
                // context.PropertyDescriptor must not be null on this path.
                if (value != null)
                    return "(" + Loc.Get("PropertyMain", context.PropertyDescriptor.Name) + ")";

                // Null means no top axis is set, and it shows the NotAssigned text.
                return "(" + Loc.Get("Report", "NotAssigned") + ")";
            }

            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var xchart = value as StiXTopChartAxis;

                // Only four parameters, in the order labels, title, visible, show edge values.
                // objs below mirrors that order.
                var types = new Type[] {
                    typeof(StiChartAxisLabels),
                    typeof(StiXChartAxisTitle),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiAutoBool) };

                // If the four-parameter constructor is absent, the method falls through to
                // TypeConverter rather than trying another signature.
                var info = typeof(StiXTopChartAxis).GetConstructor(types);
                if (info != null)
                {
                    var objs = new object[]
                    {
                        xchart.Labels,
                        xchart.Title,
                        xchart.Visible,
                        xchart.ShowEdgeValues
                    };

                    return this.CreateNewInstanceDescriptor(info, objs);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            // Takes info and objs as given, so they must already agree in count and types.
            return new InstanceDescriptor(info, objs);
        }
    }
}
