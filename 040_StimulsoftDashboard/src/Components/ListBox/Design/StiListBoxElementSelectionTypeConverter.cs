/*
 * Supplies the property-grid text for a list box element's selection type: instead of formatting
 * the passed value, it reads SelectionType from the element being edited and returns either a
 * localized caption or a fixed English one, depending on StiPropertyGridOptions.Localizable.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;

#endregion

namespace Stimulsoft.Dashboard.Components.ListBox.Design
{
	#region StiListBoxElementSelectionTypeConverter
	public class StiListBoxElementSelectionTypeConverter : StiEnumConverter
	{
        private string LocListBox => Loc.Get("Dialogs", "StiListBoxControl");
        private string LocRadioButton => Loc.Get("Dialogs", "StiRadioButtonControl");

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{			
			if (destinationType == typeof(string))
            {
                // The shown text comes from the edited element, not from the value argument; when
                // several elements are selected together, the first one in the array decides.
                StiListBoxElement element = null;
                if (context != null)
                {
                    var comp = context.Instance as StiListBoxElement;
                    if (comp != null) element = comp;
                }

                if (context != null && context.Instance is Array)
                    element = ((Array)context.Instance).GetValue(0) as StiListBoxElement;

                // With no element to read, the list box caption is the default.
                if (element == null)
                    return StiPropertyGridOptions.Localizable ? LocListBox : "List Box";

                switch (element.SelectionType)
                {
                    case Report.Dashboard.StiListBoxSelectionType.ListBox:
                        return StiPropertyGridOptions.Localizable ? LocListBox : "List Box";

                    case Report.Dashboard.StiListBoxSelectionType.RadioButton:
                        return StiPropertyGridOptions.Localizable ? LocRadioButton : "Radio Button";
                }
            }
            
            // A selection type other than the two handled cases, or a non-string target, falls
            // through to the base enum conversion.
            return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// The enum type given here is stored in the base class's Type property.
		/// </summary>
		public StiListBoxElementSelectionTypeConverter(Type type)
		{
			this.Type = type;
		}

		public StiListBoxElementSelectionTypeConverter()
		{
		}
	}
	#endregion
}
