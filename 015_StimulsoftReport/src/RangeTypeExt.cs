using System;

namespace Stimulsoft.Report
{
    public static class RangeTypeExt
    {
        #region Methods
        /// <summary>
        /// True for the ranges of numbers (byte, short, int, long, float, double, decimal), the types of the variables
        /// that a number box sets as a range.
        /// </summary>
        public static bool IsNumericRangeType(this Type type)
        {
            return type == typeof(ByteRange) || type == typeof(ShortRange) || type == typeof(IntRange) ||
                   type == typeof(LongRange) || type == typeof(FloatRange) || type == typeof(DoubleRange) ||
                   type == typeof(DecimalRange);
        }

        /// <summary>
        /// True for the ranges of numbers, as the menus of the variables ask it of a variable's type.
        /// </summary>
        public static bool IsNumericOrIntegerRangeType(this Type type)
        {
            return IsNumericRangeType(type);
        }

        /// <summary>
        /// True for every range type (a variable that a control sets as a range).
        /// </summary>
        public static bool IsRangeType(this Type type)
        {
            return type != null && typeof(Range).IsAssignableFrom(type);
        }

        public static bool IsDateRangeType(this Type type)
        {
            return type == typeof(DateTimeRange);
        }
        #endregion
    }
}
