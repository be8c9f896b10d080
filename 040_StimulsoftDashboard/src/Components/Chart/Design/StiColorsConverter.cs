/*
 * Collapses a colors property into one fixed localized caption in the property grid and keeps it
 * from expanding into sub-properties.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Dashboard.Components.Chart.Design
{
    public class StiColorsConverter : StiUniversalConverter
    {
        #region Methods
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning false stops the grid from listing the value's members, whatever the base
            // converter would allow.
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The caption ignores value entirely, so an empty color list and a filled one look
                // the same.
                return "(" + Loc.Get("PropertyCategory", "ColorsCategory") + ")";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
