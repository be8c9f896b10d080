/*
 * Lets an X chart axis appear in the property grid as an expandable row with a localized caption,
 * and lets design-time code serialization rebuild it. The string path shows the localized property
 * name, or the NotAssigned text for null. The InstanceDescriptor path pairs six axis properties
 * with the matching six-parameter StiXChartAxis constructor. Sub-properties come straight from
 * TypeDescriptor, and every other conversion goes to TypeConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiXChartAxisConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Passes through the value's own properties, filtered by the attributes the grid
            // supplies, so the row expands into the axis members.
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
                // The caption is looked up under PropertyMain by the name of the property being
                // shown, so context and its PropertyDescriptor must be present. A property named
                // XAxis would look up PropertyMain/XAxis.
                if (value != null)
                    return "(" + Loc.Get("PropertyMain", context.PropertyDescriptor.Name) + ")";

                // A null axis shows the NotAssigned text instead of a property name.
                return "(" + Loc.Get("Report", "NotAssigned") + ")";
            }

            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var xchart = value as StiXChartAxis;

                // Parameter order: labels, range, title, visible, start from zero, show edge
                // values. The last two are both StiAutoBool, so they must stay in the same order
                // here and in objs.
                var types = new Type[] {
                    typeof(StiChartAxisLabels),
                    typeof(StiChartAxisRange),
                    typeof(StiXChartAxisTitle),
                    typeof(bool),
                    typeof(Stimulsoft.Base.StiAutoBool),
                    typeof(Stimulsoft.Base.StiAutoBool) };

                // The constructor is found before any axis property is read. If it is missing,
                // nothing is read and the base converter answers.
                var info = typeof(StiXChartAxis).GetConstructor(types);
                if (info != null)
                {
                    var objs = new object[]
                    {
                        xchart.Labels,
                        xchart.Range,
                        xchart.Title,
                        xchart.Visible,
                        xchart.StartFromZero,
                        xchart.ShowEdgeValues
                    };

                    return this.CreateNewInstanceDescriptor(info, objs);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Wraps the constructor and argument array unchanged, so the count and types of objs must
        /// already match info.
        /// </summary>
        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
