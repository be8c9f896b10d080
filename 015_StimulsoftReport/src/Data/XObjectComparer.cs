/*
 * Compares two values by a declared type. DBNull sorts before null, and both sort before any
 * value. The type then picks the rule: a typed comparison for dates and booleans, case-insensitive
 * text for strings, conversion for integer types, and parsing of numeric strings for floating
 * types. Byte arrays compare by length and then by content, and the non-generic default comparer
 * handles every other type.
 */
using System.Globalization;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Stimulsoft.Report.Data
{
    #region XObjectComparer
    public class XObjectComparer
    {
        public static int Compare(object x, object y, Type type)
        {
            // Two DBNulls, or two nulls, are equal. Otherwise DBNull sorts below everything,
            // including null, and null sorts below any value: (DBNull, null) gives -1 and (null,
            // 5) gives -1.
            if ((x == DBNull.Value) && (y == DBNull.Value))
                return 0;

            if ((x == null) && (y == null))
                return 0;

            if (x == DBNull.Value)
                return -1;

            if (y == DBNull.Value)
                return 1;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            // DateTime and bool values are unboxed by a direct cast, so they must already be of
            // that type; a mismatched box throws InvalidCastException.
            if (type == typeof(DateTime))
                return DefaultCompare<DateTime>(x, y);

            // Strings compare with OrdinalIgnoreCase, so "abc" and "ABC" are equal. Non-string
            // values are compared by their ToString text.
            if (type == typeof(string))
                return string.Compare(x.ToString(), y.ToString(), CultureInfo.CurrentCulture, CompareOptions.OrdinalIgnoreCase);

            if (type == typeof(bool))
                return DefaultCompare<bool>(x, y);

            // Integer types go through Convert, so a string "42" or a long value compares as the
            // declared type. A value outside that type's range throws OverflowException.
            if (type == typeof(Int16))
                return Comparer<Int16>.Default.Compare(Convert.ToInt16(x), Convert.ToInt16(y));

            if (type == typeof(Int32))
                return Comparer<Int32>.Default.Compare(Convert.ToInt32(x), Convert.ToInt32(y));

            if (type == typeof(Int64))
                return Comparer<Int64>.Default.Compare(Convert.ToInt64(x), Convert.ToInt64(y));

            if (type == typeof(UInt16))
                return Comparer<UInt16>.Default.Compare(Convert.ToUInt16(x), Convert.ToUInt16(y));

            if (type == typeof(UInt32))
                return Comparer<UInt32>.Default.Compare(Convert.ToUInt32(x), Convert.ToUInt32(y));

            if (type == typeof(UInt64))
                return Comparer<UInt64>.Default.Compare(Convert.ToUInt64(x), Convert.ToUInt64(y));

            if (type == typeof(Single))
            {
                // Only a pair of strings is normalized. A mixed pair goes through Convert under
                // the current culture.
                if (x is string && y is string)
                {
                    var separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    // Dots become commas, then commas become the culture separator: "1.5" reads as
                    // "1,5" under a comma culture. When both kinds appear, the earlier kind is
                    // taken as a thousands separator and dropped.
                    string strX = NormalizeNumberString(x as string, separator);
                    string strY = NormalizeNumberString(y as string, separator);
                    return Comparer<Single>.Default.Compare(Convert.ToSingle(strX), Convert.ToSingle(strY));
                }
                else

                    return Comparer<Single>.Default.Compare(Convert.ToSingle(x), Convert.ToSingle(y));
            }

            if (type == typeof(Double))
            {
                if (x is string && y is string)
                {
                    // Double and Decimal repeat the Single handling with their own conversions.
                    var separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    string strX = NormalizeNumberString(x as string, separator);
                    string strY = NormalizeNumberString(y as string, separator);
                    return Comparer<Double>.Default.Compare(Convert.ToDouble(strX), Convert.ToDouble(strY));
                }
                else
                    return Comparer<Double>.Default.Compare(Convert.ToDouble(x), Convert.ToDouble(y));
            }

            if (type == typeof(Decimal))
            {
                if (x is string && y is string)
                {
                    var separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    string strX = NormalizeNumberString(x as string, separator);
                    string strY = NormalizeNumberString(y as string, separator);
                    return Comparer<Decimal>.Default.Compare(Convert.ToDecimal(strX), Convert.ToDecimal(strY));
                }
                else
                    return Comparer<Decimal>.Default.Compare(Convert.ToDecimal(x), Convert.ToDecimal(y));
            }

            // Byte arrays are compared by ArrayCompare.
            if (type == typeof(byte[]))
                return ArrayCompare(x as byte[], y as byte[]);

            if ((x == null) || (y == null))
                return 0;

            // Any other type falls to Comparer.Default, which requires the values to implement
            // IComparable.
            return Comparer.Default.Compare(x, y);
        }

        /// <summary>
        /// With separator ",", "1,234.5" has its last dot after its last comma, so its commas are
        /// dropped, giving "1234.5" and then "1234,5". With separator ".", "1.234,5" drops its
        /// dots, giving "1234,5", and then ends as "1234.5".
        /// </summary>
        private static string NormalizeNumberString(string s, string separator)
        {
            int lastDot = s.LastIndexOf('.');
            int lastComma = s.LastIndexOf(',');
            if (lastDot >= 0 && lastComma >= 0)
                s = s.Replace(lastDot > lastComma ? "," : ".", "");
            return s.Replace(".", ",").Replace(",", separator);
        }

        /// <summary>
        /// Unboxes by cast, so a and b must hold exactly T.
        /// </summary>
        private static int DefaultCompare<T>(object a, object b)
        {
            return Comparer<T>.Default.Compare((T)a, (T)b);
        }

        /// <summary>
        /// Shorter arrays sort first. Arrays of equal length return 0 only when every byte matches,
        /// and otherwise -1.
        /// </summary>
        private static int ArrayCompare(byte[] a, byte[] b)
        {
            if (a.Length < b.Length)
                return -1;

            if (a.Length > b.Length)
                return 1;

            var eq = a.AsQueryable().SequenceEqual(b);

            if (!eq)
                return -1;

            return 0;
        }
    }
    #endregion
}
