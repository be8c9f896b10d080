using System;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// The kinds of the types of data values (and of the nullable forms of those types).
    /// </summary>
    public static class TypeExt
    {
        #region Methods
        /// <summary>
        /// True for the floating and decimal number types.
        /// </summary>
        public static bool IsNumericType(this Type type)
        {
            type = GetUnderlyingType(type);

            return type == typeof(decimal) || type == typeof(double) || type == typeof(float);
        }

        /// <summary>
        /// True for the integer number types.
        /// </summary>
        public static bool IsIntegerType(this Type type)
        {
            type = GetUnderlyingType(type);

            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) ||
                   type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(sbyte);
        }

        public static bool IsNumericOrIntegerType(this Type type)
        {
            return IsNumericType(type) || IsIntegerType(type);
        }

        public static bool IsDateType(this Type type)
        {
            type = GetUnderlyingType(type);

            return type == typeof(DateTime) || type == typeof(DateTimeOffset);
        }

        public static bool IsTimeType(this Type type)
        {
            return GetUnderlyingType(type) == typeof(TimeSpan);
        }

        public static bool IsBooleanType(this Type type)
        {
            return GetUnderlyingType(type) == typeof(bool);
        }

        public static bool IsStringType(this Type type)
        {
            return type == typeof(string);
        }

        private static Type GetUnderlyingType(Type type)
        {
            return type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
        }
        #endregion
    }
}
