using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Design
{
    /// <summary>
    /// Shows the title of an element in the property grid as "(Title)" with its properties, and gives
    /// designer code that rebuilds it through its eight-argument constructor.
    /// </summary>
    public class StiTitleConverter : TypeConverter
    {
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
                return "(" + Stimulsoft.Base.Localization.Loc.GetMain("Title") + ")";

            if (destinationType == typeof(InstanceDescriptor) && value is StiTitle title)
            {
                var info = typeof(StiTitle).GetConstructor(new[]
                {
                    typeof(string),
                    typeof(Color),
                    typeof(Color),
                    typeof(Font),
                    typeof(StiHorAlignment),
                    typeof(bool),
                    typeof(StiTextSizeMode),
                    typeof(StiTitlePadding)
                });

                if (info != null)
                    return new InstanceDescriptor(info, new object[] { title.Text, title.ForeColor, title.BackColor, title.Font, title.HorAlignment, title.Visible, title.SizeMode, title.Padding });
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
