using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Type converter for StiMarkdownColors: the property grid shows the colours as one expandable
    /// "(Colors)" entry with a sub-property per colour, and designer code rebuilds the colours with
    /// the constructor that takes all fifteen of them.
    /// </summary>
    public class StiMarkdownColorsConverter : ExpandableObjectConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor)) return true;
            if (destinationType == typeof(string)) return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return "(" + Base.Localization.Loc.Get("PropertyMain", "Colors") + ")";

            var colors = value as StiMarkdownColors;
            if (destinationType == typeof(InstanceDescriptor) && colors != null)
            {
                var types = new Type[15];
                for (var index = 0; index < types.Length; index++)
                {
                    types[index] = typeof(Color);
                }

                // Argument order must match the constructor signature.
                var objs = new object[]
                {
                    colors.Text, colors.Heading, colors.Link, colors.Code, colors.CodeBackground,
                    colors.Background, colors.Quote, colors.QuoteBar, colors.Rule, colors.Highlight,
                    colors.CalloutNote, colors.CalloutTip, colors.CalloutImportant, colors.CalloutWarning, colors.CalloutCaution
                };

                ConstructorInfo info = typeof(StiMarkdownColors).GetConstructor(types);
                if (info != null)
                    return new InstanceDescriptor(info, objs);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
