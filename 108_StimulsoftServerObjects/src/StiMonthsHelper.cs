/*
 * Maps StiMonths values to month numbers 1 to 12 and back, testing each month in turn. Anything
 * else throws StiNotSupportedException in both directions.
 */
namespace Stimulsoft.Server.Objects
{
	public static class StiMonthsHelper
	{
        /// <summary>
        /// Returns 1-based numbers on the same scale as DateTime.Month, so March gives 3 and can be
        /// passed to DateTime.DaysInMonth.
        /// </summary>
        public static int GetIndexFromMonth(StiMonths month)
        {
            if (month == StiMonths.January) return 1;
            if (month == StiMonths.February) return 2;
            if (month == StiMonths.March) return 3;
            if (month == StiMonths.April) return 4;
            if (month == StiMonths.May) return 5;
            if (month == StiMonths.June) return 6;
            if (month == StiMonths.July) return 7;
            if (month == StiMonths.August) return 8;
            if (month == StiMonths.September) return 9;
            if (month == StiMonths.October) return 10;
            if (month == StiMonths.November) return 11;
            if (month == StiMonths.December) return 12;

            // A value not named above, such as a number cast to StiMonths, throws instead of
            // returning 0.
            throw new StiNotSupportedException();
        }

        public static StiMonths GetMonthFromIndex(int monthIndex)
        {
            if (monthIndex == 1) return StiMonths.January;
            if (monthIndex == 2) return StiMonths.February;
            if (monthIndex == 3) return StiMonths.March;
            if (monthIndex == 4) return StiMonths.April;
            if (monthIndex == 5) return StiMonths.May;
            if (monthIndex == 6) return StiMonths.June;
            if (monthIndex == 7) return StiMonths.July;
            if (monthIndex == 8) return StiMonths.August;
            if (monthIndex == 9) return StiMonths.September;
            if (monthIndex == 10) return StiMonths.October;
            if (monthIndex == 11) return StiMonths.November;
            if (monthIndex == 12) return StiMonths.December;

            // 0, 13 and negative indexes throw. There is no wrap-around, so 13 is not January.
            throw new StiNotSupportedException();
        }
    }
}
