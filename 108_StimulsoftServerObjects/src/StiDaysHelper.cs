/*
 * Maps the StiDays values to integers and back: Day1 to Day31 correspond to 1 to 31, and Last
 * corresponds to -1. Both directions test each case in turn and throw StiNotSupportedException for
 * anything unmatched, so the two methods are inverses on exactly these 32 values.
 */
namespace Stimulsoft.Server.Objects
{
	public static class StiDaysHelper
	{
        /// <summary>
        /// Returns 1 to 31 for Day1 to Day31, so Day15 gives 15. The result is not a zero-based
        /// index.
        /// </summary>
        public static int GetIndexFromDay(StiDays day)
        {
            if (day == StiDays.Day1) return 1;
            if (day == StiDays.Day2) return 2;
            if (day == StiDays.Day3) return 3;
            if (day == StiDays.Day4) return 4;
            if (day == StiDays.Day5) return 5;
            if (day == StiDays.Day6) return 6;
            if (day == StiDays.Day7) return 7;
            if (day == StiDays.Day8) return 8;
            if (day == StiDays.Day9) return 9;
            if (day == StiDays.Day10) return 10;
            if (day == StiDays.Day11) return 11;
            if (day == StiDays.Day12) return 12;
            if (day == StiDays.Day13) return 13;
            if (day == StiDays.Day14) return 14;
            if (day == StiDays.Day15) return 15;
            if (day == StiDays.Day16) return 16;
            if (day == StiDays.Day17) return 17;
            if (day == StiDays.Day18) return 18;
            if (day == StiDays.Day19) return 19;
            if (day == StiDays.Day20) return 20;
            if (day == StiDays.Day21) return 21;
            if (day == StiDays.Day22) return 22;
            if (day == StiDays.Day23) return 23;
            if (day == StiDays.Day24) return 24;
            if (day == StiDays.Day25) return 25;
            if (day == StiDays.Day26) return 26;
            if (day == StiDays.Day27) return 27;
            if (day == StiDays.Day28) return 28;
            if (day == StiDays.Day29) return 29;
            if (day == StiDays.Day30) return 30;
            if (day == StiDays.Day31) return 31;
            // Last maps to -1, outside 1 to 31, so a caller that uses the result as a day number
            // has to handle -1 separately.
            if (day == StiDays.Last) return -1;

            // Any other value, such as a number cast to StiDays that is not named above, throws
            // rather than getting a default.
            throw new StiNotSupportedException();
        }

        /// <summary>
        /// Inverse of GetIndexFromDay: 1 to 31 give Day1 to Day31, and -1 gives Last.
        /// </summary>
        public static StiDays GetDayFromIndex(int dayIndex)
        {
            if (dayIndex == 1) return StiDays.Day1;
            if (dayIndex == 2) return StiDays.Day2;
            if (dayIndex == 3) return StiDays.Day3;
            if (dayIndex == 4) return StiDays.Day4;
            if (dayIndex == 5) return StiDays.Day5;
            if (dayIndex == 6) return StiDays.Day6;
            if (dayIndex == 7) return StiDays.Day7;
            if (dayIndex == 8) return StiDays.Day8;
            if (dayIndex == 9) return StiDays.Day9;
            if (dayIndex == 10) return StiDays.Day10;
            if (dayIndex == 11) return StiDays.Day11;
            if (dayIndex == 12) return StiDays.Day12;
            if (dayIndex == 13) return StiDays.Day13;
            if (dayIndex == 14) return StiDays.Day14;
            if (dayIndex == 15) return StiDays.Day15;
            if (dayIndex == 16) return StiDays.Day16;
            if (dayIndex == 17) return StiDays.Day17;
            if (dayIndex == 18) return StiDays.Day18;
            if (dayIndex == 19) return StiDays.Day19;
            if (dayIndex == 20) return StiDays.Day20;
            if (dayIndex == 21) return StiDays.Day21;
            if (dayIndex == 22) return StiDays.Day22;
            if (dayIndex == 23) return StiDays.Day23;
            if (dayIndex == 24) return StiDays.Day24;
            if (dayIndex == 25) return StiDays.Day25;
            if (dayIndex == 26) return StiDays.Day26;
            if (dayIndex == 27) return StiDays.Day27;
            if (dayIndex == 28) return StiDays.Day28;
            if (dayIndex == 29) return StiDays.Day29;
            if (dayIndex == 30) return StiDays.Day30;
            if (dayIndex == 31) return StiDays.Day31;
            // -1 is the only non-positive index accepted. Zero and other negatives fall through.
            if (dayIndex == -1) return StiDays.Last;

            // Values are never clamped: 0, 32 and anything below -1 throw.
            throw new StiNotSupportedException();
        }
    }
}
