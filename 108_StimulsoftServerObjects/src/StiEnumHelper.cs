/*
 * Converts enum values to and from their names while the thread culture is temporarily English.
 * The previous culture is restored in finally, even on an early return or an exception.
 */
using System;
using System.Threading;

namespace Stimulsoft.Server.Objects
{
	public static class StiEnumHelper
	{
        /// <summary>
        /// Convert enum to string.
        /// </summary>
        public static string SaveToString(Object value)
        {
            var culture = Thread.CurrentThread.CurrentCulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN(false);
                if (value == null) return null;

                var type = value.GetType();
                if (type.IsNullableEnum()) type = Enum.GetUnderlyingType(type);
                if (!type.IsEnum) return null;

                // The "G" format gives the member name, a comma-separated list of names for a
                // combined flags value, or the number when no name matches.
                return Enum.Format(type, value, "G");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Convert string to enum.
        /// </summary>
        public static object LoadFromString(string value, Type type)
        {
            var culture = Thread.CurrentThread.CurrentCulture;

            try
            {
                Thread.CurrentThread.CurrentCulture = Stimulsoft.Base.StiCultureInfo.GetEN(false);
                if (string.IsNullOrWhiteSpace(value)) return null;
                if (type == null) return null;

                // A Nullable<T> of an enum is unwrapped so that its enum type can be parsed.
                if (type.IsNullableEnum()) type = Nullable.GetUnderlyingType(type);
                if (!type.IsEnum) return null;

                // Enum.Parse is case-sensitive here and accepts names, comma lists or numeric
                // strings. An unknown name throws, and the catch wraps it with the value and type.
                return Enum.Parse(type, value);
            }
            catch (Exception ex)
            {
                throw new Exception($"We were tried to parse '{value}' value of '{type}' type.", ex);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
