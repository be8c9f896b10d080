/*
 * Makes property editors show image data as localized placeholder text instead of its contents.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Image.Design
{
    public class StiImageBytesConverter : TypeConverter
    {
        #region Methods
        /// <summary>
        /// Returning false keeps the value from expanding into sub-properties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)){
                // Any non-null value, even an empty array, displays the localized "Image" label in
                // parentheses. Null displays "Not assigned" in brackets.
                if (value != null) {
                    return "(" + Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "Image") + ")";
                }
                return "[" + Stimulsoft.Base.Localization.Loc.Get("Report", "NotAssigned") + "]";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
