using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Converts values between types, as data columns, parameters and variables need it.
    /// </summary>
    public static class StiConvert
    {
        #region Methods
        /// <summary>
        /// Converts the value to the type. Null, DBNull and an empty string give null for a reference
        /// or nullable type and the default value for other value types.
        /// </summary>
        public static object ChangeType(object value, Type conversionType)
        {
            if (conversionType == null) return value;

            var type = Nullable.GetUnderlyingType(conversionType) ?? conversionType;
            var isNullable = !conversionType.IsValueType || type != conversionType;

            if (value == null || value == DBNull.Value || (value is string str && str.Length == 0 && type != typeof(string)))
                return isNullable ? null : Activator.CreateInstance(type);

            if (type.IsInstanceOfType(value)) return value;

            if (type.IsEnum)
            {
                if (value is string enumName) return Enum.Parse(type, enumName, true);
                return Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
            }

            if (type == typeof(Guid)) return new Guid(value.ToString());
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            if (type == typeof(DateTimeOffset)) return DateTimeOffset.Parse(value.ToString(), CultureInfo.InvariantCulture);
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);

            if (value is string text && type == typeof(bool))
            {
                text = text.Trim();
                if (text == "1") return true;
                if (text == "0") return false;
                return bool.Parse(text);
            }

            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

            var converter = TypeDescriptor.GetConverter(type);
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
