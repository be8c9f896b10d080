using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Design;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Converts boolean values to and from text, localized through the PropertyEnum category
    /// (the key being "Boolean" followed by "True" or "False") when the property grid is localizable.
    /// </summary>
    public class StiBoolConverter : BooleanConverter
    {
        #region Methods
        private static string GetText(bool value)
        {
            var text = value.ToString();
            if (!StiPropertyGridOptions.Localizable) return text;

            return StiLocalization.GetEnumValue(typeof(bool).Name + text) ?? text;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return GetText((bool)value);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                text = text.Trim();
                if (text == GetText(true)) return true;
                if (text == GetText(false)) return false;
            }

            return base.ConvertFrom(context, culture, value);
        }
        #endregion
    }
}
