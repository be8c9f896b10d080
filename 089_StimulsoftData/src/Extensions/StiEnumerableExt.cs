using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Stimulsoft.Data.Extensions
{
    /// <summary>
    /// Reads the rows of a data table (arrays of their values) column by column.
    /// </summary>
    public static class StiEnumerableExt
    {
        #region Methods
        /// <summary>
        /// The values of one column of the rows (null where a row is shorter).
        /// </summary>
        public static IEnumerable<object> GetArrayItem(this IEnumerable<object[]> rows, int index)
        {
            return rows.Select(r => r != null && index >= 0 && index < r.Length ? r[index] : null);
        }

        /// <summary>
        /// The values of one column of the rows as text (null and DBNull as null).
        /// </summary>
        public static IEnumerable<string> GetStringArrayItem(this IEnumerable<object[]> rows, int index)
        {
            return rows.GetArrayItem(index).Select(ToString);
        }

        /// <summary>
        /// The rows whose value in the column reads as the text given (null and DBNull as null).
        /// </summary>
        public static IEnumerable<object[]> WhereArrayItemStringEqualsTo(this IEnumerable<object[]> rows, int index, string value)
        {
            return rows.Where(r => ToString(r != null && index < r.Length ? r[index] : null) == value);
        }

        /// <summary>
        /// The values as numbers; a value that is empty or not a number gives null.
        /// </summary>
        public static IEnumerable<double?> TryCastToNullableDouble<T>(this IEnumerable<T> values)
        {
            return values.Select(v => ToNullableDouble(v));
        }

        private static string ToString(object value)
        {
            return value == null || value == DBNull.Value ? null : value.ToString();
        }

        private static double? ToNullableDouble(object value)
        {
            if (value == null || value == DBNull.Value) return null;
            if (value is string str)
                return double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out var result) ? result : null;

            try
            {
                return value is IConvertible ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : null;
            }
            catch (FormatException)
            {
                return null;
            }
            catch (InvalidCastException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
        }
        #endregion
    }
}
