/*
 * Converts between StiDaysOfWeek and System.DayOfWeek by testing each named day in turn. Unmatched
 * values do not throw. They fall back to Monday in one direction and to StiDaysOfWeek.None in the
 * other.
 */
namespace Stimulsoft.Server.Objects
{
	public static class StiDaysOfWeekHelper
	{
        public static System.DayOfWeek Convert(StiDaysOfWeek day)
        {
            if (day == StiDaysOfWeek.Monday) return System.DayOfWeek.Monday;
            if (day == StiDaysOfWeek.Tuesday) return System.DayOfWeek.Tuesday;
            if (day == StiDaysOfWeek.Wednesday) return System.DayOfWeek.Wednesday;
            if (day == StiDaysOfWeek.Thursday) return System.DayOfWeek.Thursday;
            if (day == StiDaysOfWeek.Friday) return System.DayOfWeek.Friday;
            if (day == StiDaysOfWeek.Saturday) return System.DayOfWeek.Saturday;
            if (day == StiDaysOfWeek.Sunday) return System.DayOfWeek.Sunday;

            // StiDaysOfWeek.None and any other unmatched value become Monday, so None does not
            // round-trip: converting it back gives StiDaysOfWeek.Monday.
            return System.DayOfWeek.Monday;
        }

        public static StiDaysOfWeek Convert(System.DayOfWeek day)
        {
            if (day == System.DayOfWeek.Monday) return StiDaysOfWeek.Monday;
            if (day == System.DayOfWeek.Tuesday) return StiDaysOfWeek.Tuesday;
            if (day == System.DayOfWeek.Wednesday) return StiDaysOfWeek.Wednesday;
            if (day == System.DayOfWeek.Thursday) return StiDaysOfWeek.Thursday;
            if (day == System.DayOfWeek.Friday) return StiDaysOfWeek.Friday;
            if (day == System.DayOfWeek.Saturday) return StiDaysOfWeek.Saturday;
            if (day == System.DayOfWeek.Sunday) return StiDaysOfWeek.Sunday;

            // Reached only for a DayOfWeek cast from a number outside 0 to 6, for example
            // (DayOfWeek)7.
            return StiDaysOfWeek.None;
        }
    }
}
