using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Stimulsoft.Database.Design
{
    /// <summary>
    /// The converter of an enum property of the connection string objects in a property grid: each value is shown by the text
    /// of its Description attribute (its name where it has none), and that text is read back to the value.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        #region Methods
        private static string GetText(Type enumType, object value)
        {
            var name = Enum.GetName(enumType, value);
            if (name == null) return value?.ToString();

            var attribute = enumType.GetField(name).GetCustomAttribute<DescriptionAttribute>();
            return attribute != null ? attribute.Description : name;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
                return GetText(EnumType, value);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                foreach (var item in Enum.GetValues(EnumType))
                {
                    if (GetText(EnumType, item) == text) return item;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
        #endregion

        public EnumTypeConverter(Type type) : base(type)
        {
        }
    }
}
