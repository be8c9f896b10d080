/*
 * Supplies the property grid text for a button's shape setting: localized when
 * StiPropertyGridOptions.Localizable is set, plain English otherwise. ConvertTo finds the button
 * element through the descriptor context and names its current ShapeType. Every other conversion
 * goes to StiEnumConverter.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using System;
using System.Globalization;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Button.Design
{
    public class StiButtonShapeTypeConverter : StiEnumConverter
    {
        private string LocRectangle => Loc.Get("Components", "StiRectanglePrimitive");
        private string LocCircle => Loc.GetEnum("StiArrowStyleCircle");
        private string LocButton => Loc.Get("Components", "StiButton");

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                StiButtonElement element = null;
                if ((context != null) && (context.Instance is StiButtonElement))
                {
                    element = context.Instance as StiButtonElement;
                }
                // When the context instance is an array, only its first item decides the text. A
                // first item that is not a StiButtonElement leaves element null.
                if ((context != null) && (context.Instance is Array))
                {
                    element = (context.Instance as Array)?.GetValue(0) as StiButtonElement;
                }

                // With no element to read, the text falls back to the Button name rather than a
                // shape name.
                if (element == null) return StiPropertyGridOptions.Localizable ? LocButton : "Button";

                // The text comes from element.ShapeType, not from the value argument. A shape
                // other than Rectangle or Circle drops through to the base conversion.
                switch (element.ShapeType)
                {
                    case StiButtonShapeType.Rectangle:
                        return StiPropertyGridOptions.Localizable ? LocRectangle : "Rectangle";

                    case StiButtonShapeType.Circle:
                        return StiPropertyGridOptions.Localizable ? LocCircle : "Circle";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public StiButtonShapeTypeConverter(Type type) : base()
        {
            Type = type;
        }

        public StiButtonShapeTypeConverter() : base()
        {
        }
    }
}
