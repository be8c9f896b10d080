/*
 * A type converter for the right-hand Y axis of a chart, used by the property grid and by designer
 * code generation. The grid gets the axis's own properties, so the node can be expanded. The text
 * shown for the node is a localized name in parentheses, or a "not assigned" text when the axis is
 * null. For code generation, the converter returns an InstanceDescriptor that recreates the axis
 * through its four-argument constructor.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiYRightChartAxisConverter : TypeConverter
    {
        #region Methods.Override
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) return true;
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// For a string, a non-null value becomes the localized name of the edited property in
        /// parentheses; this needs a context with a PropertyDescriptor. For an InstanceDescriptor,
        /// the converter looks for the labels, title and two bool constructor, and falls back to
        /// the base conversion if none is found.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value != null)
                    return "(" + Loc.Get("PropertyMain", context.PropertyDescriptor.Name) + ")";
                else
                    return "(" + Loc.Get("Report", "NotAssigned") + ")";
            }
            if ((destinationType == typeof(InstanceDescriptor)) && (value != null))
            {
                var axis = value as StiYRightChartAxis;

                Type[] types = [typeof(StiChartAxisLabels), typeof(StiYChartAxisTitle), typeof(bool), typeof(bool)];
                ConstructorInfo info = typeof(StiYRightChartAxis).GetConstructor(types);
                if (info != null)
                {
                    // The argument order must match the types array above: labels, title, then
                    // Visible and StartFromZero.
                    object[] param = [axis.Labels, axis.Title, axis.Visible, axis.StartFromZero];
                    return CreateNewInstanceDescriptor(info, param);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Wraps the constructor and its arguments so the designer can emit a constructor call that
        /// rebuilds the axis.
        /// </summary>
        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
        #endregion
    }
}
