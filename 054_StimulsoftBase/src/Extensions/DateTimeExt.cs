using System;
using System.Globalization;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The first and last days of the week (from the first day of the current culture's week), month, quarter and year
    /// of a date, as the presets of a date picker's range take them; the days have no time.
    /// </summary>
    public static class DateTimeExt
    {
        #region Methods
        public static DateTime FirstDayOfWeek(this DateTime date)
        {
            var first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            return date.Date.AddDays(-(((int)date.DayOfWeek - (int)first + 7) % 7));
        }

        public static DateTime LastDayOfWeek(this DateTime date) => date.FirstDayOfWeek().AddDays(6);

        public static DateTime FirstDayOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1);

        public static DateTime LastDayOfMonth(this DateTime date) => date.FirstDayOfMonth().AddMonths(1).AddDays(-1);

        public static DateTime FirstDayOfQuarter(this DateTime date) => new DateTime(date.Year, (date.Month - 1) / 3 * 3 + 1, 1);

        public static DateTime LastDayOfQuarter(this DateTime date) => date.FirstDayOfQuarter().AddMonths(3).AddDays(-1);

        public static DateTime FirstDayOfYear(this DateTime date) => new DateTime(date.Year, 1, 1);

        public static DateTime LastDayOfYear(this DateTime date) => new DateTime(date.Year, 12, 31);

        /// <summary>The quarters of the date's year: the first (January to March) to the fourth.</summary>
        public static DateTime FirstDayOfFirthQuarter(this DateTime date) => new DateTime(date.Year, 1, 1);

        public static DateTime LastDayOfFirthQuarter(this DateTime date) => new DateTime(date.Year, 3, 31);

        public static DateTime FirstDayOfSecondQuarter(this DateTime date) => new DateTime(date.Year, 4, 1);

        public static DateTime LastDayOfSecondQuarter(this DateTime date) => new DateTime(date.Year, 6, 30);

        public static DateTime FirstDayOfThirdQuarter(this DateTime date) => new DateTime(date.Year, 7, 1);

        public static DateTime LastDayOfThirdQuarter(this DateTime date) => new DateTime(date.Year, 9, 30);

        public static DateTime FirstDayOfFourthQuarter(this DateTime date) => new DateTime(date.Year, 10, 1);

        public static DateTime LastDayOfFourthQuarter(this DateTime date) => new DateTime(date.Year, 12, 31);
        #endregion
    }
}
