using System;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Converts values of any kind to a given type without throwing: a value that cannot be
    /// converted, null and DBNull give the default of the type (null for the nullable forms).
    /// Text is read with the invariant culture first, then with the current one.
    /// </summary>
    public static class StiValueHelper
    {
        #region Methods
        public static bool TryToBool(object value)
        {
            return TryTo<bool>(value);
        }

        public static byte TryToByte(object value)
        {
            return TryTo<byte>(value);
        }

        public static char TryToChar(object value)
        {
            return TryTo<char>(value);
        }

        public static decimal TryToDecimal(this object value)
        {
            return TryTo<decimal>(value);
        }

        public static double TryToDouble(object value)
        {
            return TryTo<double>(value);
        }

        public static float TryToFloat(object value)
        {
            return TryTo<float>(value);
        }

        public static int TryToInt(object value)
        {
            return TryTo<int>(value);
        }

        public static long TryToLong(object value)
        {
            return TryTo<long>(value);
        }

        public static short TryToShort(object value)
        {
            return TryTo<short>(value);
        }

        public static uint TryToUInt(object value)
        {
            return TryTo<uint>(value);
        }

        public static ulong TryToULong(object value)
        {
            return TryTo<ulong>(value);
        }

        public static decimal? TryToNullableDecimal(this object value)
        {
            return IsEmpty(value) ? null : TryToNullable<decimal>(value);
        }

        public static DateTime TryToDateTime(this object value)
        {
            return TryTo<DateTime>(value);
        }

        public static DateTime? TryToNullableDateTime(object value)
        {
            return IsEmpty(value) ? null : TryToNullable<DateTime>(value);
        }

        public static DateTimeOffset TryToDateTimeOffset(object value)
        {
            if (value is DateTime) return new DateTimeOffset((DateTime)value);
            return TryTo<DateTimeOffset>(value);
        }

        public static TimeSpan TryToTimeSpan(this object value)
        {
            return TryTo<TimeSpan>(value);
        }

        /// <summary>
        /// The time of day of the value (a TimeOnly, a TimeSpan, or what reads as a DateTime).
        /// </summary>
        public static TimeOnly TryToTimeOnly(object value)
        {
            if (value is TimeOnly) return (TimeOnly)value;
            if (value is TimeSpan) return TimeOnly.FromDateTime(DateTime.MinValue.Add((TimeSpan)value));
            return TimeOnly.FromDateTime(TryToDateTime(value));
        }

        public static Guid TryToGuid(object value)
        {
            return TryTo<Guid>(value);
        }

        public static string TryToString(object value)
        {
            if (IsEmpty(value)) return null;
            if (value is byte[]) return Convert.ToBase64String((byte[])value);

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns bytes as they are, Base64 text decoded, and null for anything else.
        /// </summary>
        public static byte[] TryToByteArray(object value)
        {
            if (value is byte[]) return (byte[])value;

            var str = value as string;
            if (str == null) return null;

            try
            {
                return Convert.FromBase64String(str);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static bool IsEmpty(object value)
        {
            return value == null || value == DBNull.Value || (value is string && string.IsNullOrWhiteSpace((string)value));
        }

        private static T? TryToNullable<T>(object value) where T : struct
        {
            T result;
            return TryConvert(value, out result) ? result : null;
        }

        private static T TryTo<T>(object value)
        {
            T result;
            return TryConvert(value, out result) ? result : default(T);
        }

        private static bool TryConvert<T>(object value, out T result)
        {
            result = default(T);
            if (IsEmpty(value)) return false;

            if (value is T)
            {
                result = (T)value;
                return true;
            }

            try
            {
                var str = value as string;
                if (str != null)
                {
                    var converter = TypeDescriptor.GetConverter(typeof(T));
                    str = str.Trim();
                    try
                    {
                        result = (T)converter.ConvertFromString(null, CultureInfo.InvariantCulture, str);
                    }
                    catch
                    {
                        result = (T)converter.ConvertFromString(null, CultureInfo.CurrentCulture, str);
                    }
                    return true;
                }

                if (value is IConvertible)
                {
                    result = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion
    }
}
