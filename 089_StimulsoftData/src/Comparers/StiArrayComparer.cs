using System;
using System.Collections.Generic;

namespace Stimulsoft.Data.Comparers
{
    /// <summary>
    /// Orders arrays item by item, the first differing item deciding; a shorter array that is a
    /// prefix of a longer one comes first. Empty values (null, DBNull) come before all others,
    /// numbers of any type compare by value, other values of one type by their own order, and
    /// values of different types by their text.
    /// </summary>
    public class StiArrayComparer : IComparer<object[]>
    {
        #region Methods
        public int Compare(object[] x, object[] y)
        {
            if (ReferenceEquals(x, y))
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            var length = Math.Min(x.Length, y.Length);
            for (var index = 0; index < length; index++)
            {
                var result = CompareValues(x[index], y[index]);
                if (result != 0)
                    return result;
            }

            return x.Length.CompareTo(y.Length);
        }

        internal static int CompareValues(object x, object y)
        {
            var xIsEmpty = x == null || x == DBNull.Value;
            var yIsEmpty = y == null || y == DBNull.Value;

            if (xIsEmpty || yIsEmpty)
                return xIsEmpty == yIsEmpty ? 0 : (xIsEmpty ? -1 : 1);

            if (IsNumber(x) && IsNumber(y))
            {
                if (x is double || x is float || y is double || y is float)
                    return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));

                return Convert.ToDecimal(x).CompareTo(Convert.ToDecimal(y));
            }

            if (x.GetType() == y.GetType() && x is IComparable comparable)
                return comparable.CompareTo(y);

            return string.CompareOrdinal(x.ToString(), y.ToString());
        }

        internal static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;

                default:
                    return false;
            }
        }
        #endregion
    }
}
