/*
 * Supplies the property grid text for a button's stretch setting: localized when
 * StiPropertyGridOptions.Localizable is set, plain English otherwise. ConvertTo reads Stretch from
 * the button element found in the descriptor context instead of using the passed value. Other
 * destinations go to StiEnumConverter.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using System;
using System.Globalization;
using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Button.Design
{
    public class StiButtonStretchConverter : StiEnumConverter
    {
        private string LocStretchXY => Loc.GetEnum("StiDashboardContentAlignmentStretchXY");
        private string LocStretchX => Loc.GetEnum("StiDashboardContentAlignmentStretchX");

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
                // For an array instance only the first item is read, and it must be a
                // StiButtonElement or element stays null.
                if ((context != null) && (context.Instance is Array))
                {
                    element = (context.Instance as Array)?.GetValue(0) as StiButtonElement;
                }

                // Without an element the text is the same as for StretchXY.
                if (element == null) return StiPropertyGridOptions.Localizable ? LocStretchXY : "Stretch XY";

                // Only StretchXY and StretchX get names here; any other value drops through to the
                // base conversion.
                switch (element.Stretch)
                {
                    case StiButtonStretch.StretchXY:
                        return StiPropertyGridOptions.Localizable ? LocStretchXY : "Stretch XY";

                    case StiButtonStretch.StretchX:
                        return StiPropertyGridOptions.Localizable ? LocStretchX : "Stretch X";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Sets the base converter's Type property to the given enum type.
        /// </summary>
        public StiButtonStretchConverter(Type type) : base()
        {
            Type = type;
        }

        public StiButtonStretchConverter() : base()
        {
        }
    }
}
