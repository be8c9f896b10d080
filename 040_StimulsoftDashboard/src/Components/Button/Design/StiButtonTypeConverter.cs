/*
 * Supplies the property grid text for a dashboard button's kind: button, radio button or check
 * box. ConvertTo takes the StiButtonElement from the descriptor context, or the first item when
 * the instance is an array, and reads its Type. It returns the localized dialog control name when
 * StiPropertyGridOptions.Localizable is set and a fixed English name otherwise. All other
 * conversions go to StiEnumConverter.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using System;
using System.Globalization;
using System.ComponentModel;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Button.Design
{
    public class StiButtonTypeConverter : StiEnumConverter
    {
        private string LocButton => Loc.Get("Dialogs", "StiButtonControl");
        private string LocRadioButton => Loc.Get("Dialogs", "StiRadioButtonControl");
        private string LocCheckBox => Loc.Get("Dialogs", "StiCheckBoxControl");

        /// <summary>
        /// String is reported as supported whatever the context holds.
        /// </summary>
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
                if ((context != null) && (context.Instance is Array))
                {
                    element = (context.Instance as Array)?.GetValue(0) as StiButtonElement;
                }

                // With no element the result matches the StiButtonType.Button case.
                if (element == null) return StiPropertyGridOptions.Localizable ? LocButton : "Button";

                // The value argument is not used here; a Type outside the three cases reaches
                // base.ConvertTo.
                switch (element.Type)
                {
                    case StiButtonType.Button:
                        return StiPropertyGridOptions.Localizable ? LocButton : "Button";

                    case StiButtonType.RadioButton:
                        return StiPropertyGridOptions.Localizable ? LocRadioButton : "Radio Button";

                    case StiButtonType.CheckBox:
                        return StiPropertyGridOptions.Localizable ? LocCheckBox : "Check Box";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Stores the given type in the base converter's Type property.
        /// </summary>
        public StiButtonTypeConverter(Type type) : base()
        {
            Type = type;
        }

        public StiButtonTypeConverter() : base()
        {
        }
    }
}
