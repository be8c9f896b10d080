using System;
using System.ComponentModel;
using System.Globalization;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Components.Design
{
    /// <summary>
    /// Property-grid text for one condition of a table element.
    /// </summary>
    public class StiTableElementConditionConverter : TypeConverter
    {
        #region Methods
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value == null ? $"({Loc.Get("FormStyleDesigner", "NotSpecified")})" : $"({Loc.GetMain("Condition")})";

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
