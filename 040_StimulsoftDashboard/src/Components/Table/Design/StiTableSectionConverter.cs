/*
 * Controls how a table section appears in a property grid and how the design-time code serializer
 * recreates it. String conversion picks a localized label from the name of the property being
 * shown. InstanceDescriptor conversion maps Font, ForeColor and BackColor onto the three-parameter
 * StiTableSection constructor. GetProperties exposes the section's own properties, so the grid row
 * can expand.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
#endregion

namespace Stimulsoft.Dashboard.Components.Table.Design
{
    public class StiTableSectionConverter : TypeConverter
    {
        /// <summary>
        /// Expansion lists the properties of the section object itself, filtered by attributes.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            if (destinationType == typeof(InstanceDescriptor)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // String display reads context.PropertyDescriptor.Name, so it needs a non-null
                // context with a PropertyDescriptor. A name other than Columns, Totals, Rows or
                // Data skips every branch and ends at base.ConvertTo, which for string uses the
                // value's ToString.
                if (context.PropertyDescriptor.Name == "Columns")
                    return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Columns") + ")";

                if (context.PropertyDescriptor.Name == "Totals")
                    return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Summaries") + ")";

                if (context.PropertyDescriptor.Name == "Rows")
                    return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Rows") + ")";

                if (context.PropertyDescriptor.Name == "Data")
                    return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Data") + ")";
            }

            // value must be a StiTableSection. The values order Font, ForeColor, BackColor matches
            // the constructor StiTableSection(Font, Color foreColor, Color backColor).
            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var section = value as StiTableSection;

                Type[] types =
                {
                    typeof(System.Drawing.Font),
                    typeof(System.Drawing.Color),
                    typeof(System.Drawing.Color)
                };

                object[] values =
                {
                    section.Font,
                    section.ForeColor,
                    section.BackColor,
                };

                // If no public constructor has exactly these types, info is null and the base
                // conversion runs.
                var info = typeof(StiTableSection).GetConstructor(types);
                if (info != null) return CreateNewInstanceDescriptor(info, values);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Wraps the constructor and its argument values in an InstanceDescriptor; the arguments
        /// must line up with the constructor's parameters.
        /// </summary>
        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
