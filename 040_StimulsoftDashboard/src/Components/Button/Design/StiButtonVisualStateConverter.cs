/*
 * Lets a property grid show a button visual state as an expandable node, and lets a designer
 * serialize it as a constructor call. GetProperties returns the value's own properties, and
 * ConvertTo gives the collapsed node text. Its InstanceDescriptor branch lists the state's six
 * parts for StiButtonVisualState's constructor.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Dashboard.Components.Button.Design
{
    public class StiButtonVisualStateConverter : ExpandableObjectConverter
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
            {
                // The label is a localized report string whose key is "Visual" plus the property's
                // name; a property named Hover, for example, looks up "VisualHover". This needs
                // both context and its PropertyDescriptor to be set.
                return "(" + Loc.GetReport("Visual" + context.PropertyDescriptor.Name) + ")";
            }
            else if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                var visualState = value as StiButtonVisualState;

                // These types and the values below must keep the same order (Brush, TextBrush,
                // IconBrush, Font, Border, IconSet), since they are matched by position to the
                // constructor's parameters.
                var types = new Type[]
                {
                    typeof(StiBrush),
                    typeof(StiBrush),
                    typeof(StiBrush),
                    typeof(System.Drawing.Font),
                    typeof(StiSimpleBorder),
                    typeof(StiButtonElementIconSet)
                };

                var objs = new object[]
                {
                    visualState.Brush,
                    visualState.TextBrush,
                    visualState.IconBrush,
                    visualState.Font,
                    visualState.Border,
                    visualState.IconSet
                };

                var info = typeof(StiButtonVisualState).GetConstructor(types);

                // If no constructor has exactly these parameter types, the base conversion is used
                // instead.
                if (info != null)
                    return CreateNewInstanceDescriptor(info, objs);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object CreateNewInstanceDescriptor(ConstructorInfo info, object[] objs)
        {
            return new InstanceDescriptor(info, objs);
        }
    }
}
