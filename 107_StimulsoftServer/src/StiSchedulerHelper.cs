/*
 * Works out the next time a schedule should fire. GetNextFireTime picks a nested calculator by the
 * scheduler's concrete type. Each calculator builds a candidate at the set hour and minute, using
 * the scheduler's fixed zone offset, and steps it forward by its period until it lies after the
 * start time. Results for every kind except calendar schedules then pass through a filter that
 * skips weekend days and exception-calendar dates. The other helpers give the repeat count and
 * interval, the start and end bounds, and the default start time used when no fromTime is passed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiSchedulerHelper
    {
        #region Public Methods

        /// <summary>
        /// Calendar schedules return at once and skip the weekend and exception filter. For every
        /// other kind, a null result becomes StiNotSupportedException instead of being returned: an
        /// unknown type gives null, and so does a weekly or monthly scheduler with nothing
        /// selected.
        /// </summary>
        public static DateTimeOffset? GetNextFireTime(StiScheduler scheduler, DateTimeOffset? fromTime = null)
        {
            if (scheduler is StiCalendarScheduler)
                return Calendar.GetNextFireTime(scheduler as StiCalendarScheduler, fromTime);

            DateTimeOffset? nextDate = null;
            if (scheduler is StiOnceScheduler)
                nextDate = Once.GetNextFireTime();

            else if (scheduler is StiHourlyScheduler)
                nextDate = Hourly.GetNextFireTime(scheduler as StiHourlyScheduler, fromTime);

            else if (scheduler is StiDailyScheduler)
                nextDate = Daily.GetNextFireTime(scheduler as StiDailyScheduler, fromTime);

            else if (scheduler is StiWeeklyScheduler)
                nextDate = Weekly.GetNextFireTime(scheduler as StiWeeklyScheduler, fromTime);

            else if (scheduler is StiMonthlyScheduler)
                nextDate = Monthly.GetNextFireTime(scheduler as StiMonthlyScheduler, fromTime);

            else if (scheduler is StiYearlyScheduler)
                nextDate = Yearly.GetNextFireTime(scheduler as StiYearlyScheduler, fromTime);

            if (!nextDate.HasValue)
                throw new StiNotSupportedException();

            return ExcludeWeekendDaysAndExceptionCalendarDays(scheduler, nextDate);
        }

        /// <summary>
        /// Moves the time forward until it is neither a weekend day (when ExcludeWeekendDays is
        /// set) nor a date in the exception calendar. Hourly schedules step by one hour and all
        /// others by one day, so the time of day is kept. Example: a daily run that lands on
        /// Saturday 09:00 with weekends excluded becomes Monday 09:00.
        /// </summary>
        private static DateTimeOffset? ExcludeWeekendDaysAndExceptionCalendarDays(StiScheduler scheduler, DateTimeOffset? time)
        {
            if (scheduler is StiCalendarScheduler)
                return time;

            if (!time.HasValue)
                return null;

            var timeRangeScheduler = scheduler as StiTimeRangeScheduler;
            if (timeRangeScheduler is null)
                return time;

            List<DateTimeOffset> exceptionDates = null;
            // The exception list is fetched once, for the starting time, and is not fetched again
            // while the loop below moves the time forward.
            if (!StiKeyHelper.IsEmptyKey(timeRangeScheduler.ExceptionCalendarKey))
                exceptionDates = StiCalendarHelper.GetCalendarDates(timeRangeScheduler.ExceptionCalendarKey, time.Value);

            while (IsWeekendDays(scheduler, time) || StiCalendarHelper.IsCalendarDate(exceptionDates, time.Value))
            {
                if (scheduler is StiHourlyScheduler)
                    time = time.Value.AddHours(1);
                else
                    time = time.Value.AddDays(1);
            }

            return time;
        }

        /// <summary>
        /// Returns false unless the scheduler is a time-range one with ExcludeWeekendDays set. In
        /// that case it is true only for Saturday and Sunday, read from the offset's own local
        /// date.
        /// </summary>
        private static bool IsWeekendDays(StiScheduler scheduler, DateTimeOffset? time)
        {
            if (!(scheduler is StiTimeRangeScheduler timerangeScheduler) || !timerangeScheduler.ExcludeWeekendDays)
                return false;

            return time.HasValue &&
                (time.Value.DayOfWeek == DayOfWeek.Saturday ||
                time.Value.DayOfWeek == DayOfWeek.Sunday);
        }

        /// <summary>
        /// Run-once schedules and schedulers that are not time-range ones fire once. Otherwise
        /// RepeatCount is raised to at least 1, so a zero or negative count still gives one run.
        /// </summary>
        internal static Int32 GetRepeatCount(StiScheduler scheduler)
        {
            if (scheduler is StiTimeRangeScheduler timerangeScheduler && !timerangeScheduler.RunOnce)
                return Math.Max(1, timerangeScheduler.RepeatCount);

            return 1;
        }

        /// <summary>
        /// Null means no repetition. RepeatRate is read as hours when RepeatType is Hours and as
        /// minutes for any other type, so a rate of 15 in minutes gives 00:15:00.
        /// </summary>
        internal static TimeSpan? GetRepeatTimeSpan(StiScheduler scheduler)
        {
            var timeRange = scheduler as StiTimeRangeScheduler;
            if (timeRange is null)
                return null;

            if (timeRange.RunOnce)
                return null;

            return timeRange.RepeatType == StiRepeatType.Hours
                ? TimeSpan.FromHours(timeRange.RepeatRate)
                : TimeSpan.FromMinutes(timeRange.RepeatRate);
        }

        /// <summary>
        /// Finds the system zone whose StandardName equals the stored TimeZone text and returns its
        /// base UTC offset, not an offset adjusted for daylight saving. A missing, empty or
        /// unmatched name gives zero, which is UTC.
        /// </summary>
        internal static TimeSpan GetTimeZoneSpan(StiScheduler scheduler)
        {
            var timeZoneScheduler = (scheduler as IStiSchedulerTimeZone);
            if (timeZoneScheduler is null)
                return TimeSpan.Zero;

            if (string.IsNullOrEmpty(timeZoneScheduler.TimeZone))
                return TimeSpan.Zero;

            var timeZoneInfo = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(e => e.StandardName == timeZoneScheduler.TimeZone);
            if (timeZoneInfo is null)
                return TimeSpan.Zero;

            return timeZoneInfo.BaseUtcOffset;
        }

        /// <summary>
        /// Takes the stored date's clock fields as they are and places them in the scheduler's zone
        /// offset, dropping milliseconds and the DateTime's Kind. For example, 10:30:15 with a
        /// +03:00 zone becomes 10:30:15+03:00.
        /// </summary>
        internal static DateTimeOffset? GetStartDateOffset(StiScheduler scheduler)
        {
            var timeRangeScheduler = scheduler as StiTimeRangeScheduler;
            if (timeRangeScheduler is null)
                return null;

            if (timeRangeScheduler.StartDate is null)
                return null;

            var date = timeRangeScheduler.StartDate.Value;
            return new DateTimeOffset(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, GetTimeZoneSpan(timeRangeScheduler));
        }

        /// <summary>
        /// Same conversion as GetStartDateOffset, applied to EndDate.
        /// </summary>
        internal static DateTimeOffset? GetEndDateOffset(StiScheduler scheduler)
        {
            var timeRangeScheduler = scheduler as StiTimeRangeScheduler;
            if (timeRangeScheduler is null)
                return null;

            if (timeRangeScheduler.EndDate is null)
                return null;

            var date = timeRangeScheduler.EndDate.Value;
            return new DateTimeOffset(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, GetTimeZoneSpan(timeRangeScheduler));
        }

        /// <summary>
        /// Default start for the calculators. A start date still in the future is kept; a missing
        /// or past one is replaced by the current local time, so the calculators never produce a
        /// run earlier than now.
        /// </summary>
        internal static DateTimeOffset GetFromTime(StiScheduler scheduler)
        {
            var startDate = GetStartDateOffset(scheduler);

            if (startDate == null || startDate < DateTimeOffset.Now)
                return DateTimeOffset.Now;

            return startDate.Value;
        }

        #endregion

        #region Nested type: Once

        public static class Once
        {
            #region Public Methods

            /// <summary>
            /// Ignores the scheduler and returns the current UTC time, so a one-time schedule is
            /// due at once.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime()
            {
                return DateTimeOffset.UtcNow;
            }

            #endregion
        }

        #endregion

        #region Nested type: Hourly

        public static class Hourly
        {
            #region Public Methods

            /// <summary>
            /// Starts at RunAtMinute within fromTime's hour and adds hours while the candidate is
            /// before fromTime or StiDateHelper.Compare returns true. The date fields come from
            /// fromTime, but the offset is the scheduler's, so the comparison is between absolute
            /// instants. Example: fromTime 10:40 with RunAtMinute 15 gives 10:15 first, then 11:15.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiHourlyScheduler scheduler, DateTimeOffset? fromTime)
            {
                fromTime = fromTime ?? GetFromTime(scheduler);
                var nextTime = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                    fromTime.Value.Hour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                while (nextTime < fromTime || StiDateHelper.Compare(nextTime, fromTime))
                {
                    nextTime = nextTime.AddHours(1);
                }

                return nextTime;
            }

            #endregion
        }

        #endregion

        #region Nested type: Daily

        public static class Daily
        {
            #region Public Methods

            /// <summary>
            /// Same pattern as Hourly, using RunAtHour:RunAtMinute on fromTime's date and moving
            /// one day at a time. Example: fromTime 18:00 with a 09:00 run gives 09:00 on the next
            /// day.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiDailyScheduler scheduler, DateTimeOffset? fromTime)
            {
                fromTime = fromTime ?? GetFromTime(scheduler);
                var nextTime = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                    scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                while (nextTime < fromTime || StiDateHelper.Compare(nextTime, fromTime))
                {
                    nextTime = nextTime.AddDays(1);
                }

                return nextTime;
            }

            #endregion
        }

        #endregion

        #region Nested type: Weekly

        public static class Weekly
        {
            #region Public Methods

            /// <summary>
            /// With no days selected it returns null, which GetNextFireTime turns into an
            /// exception. After finding the first daily slot past fromTime, it walks up to seven
            /// days to the first weekday present in DaysOfWeek, and throws if none matches.
            /// Example: with Monday and Thursday selected, a slot on Tuesday moves to Thursday.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiWeeklyScheduler scheduler, DateTimeOffset? fromTime)
            {
                if (scheduler.DaysOfWeek == StiDaysOfWeek.None)
                    return null;

                fromTime = fromTime ?? GetFromTime(scheduler);
                var nextTime = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                    scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                while (nextTime < fromTime || StiDateHelper.Compare(nextTime, fromTime))
                {
                    nextTime = nextTime.AddDays(1);
                }

                for (var i = 1; i <= 7; i++)
                {
                    if ((scheduler.DaysOfWeek & StiDaysOfWeekHelper.Convert(nextTime.DayOfWeek)) != StiDaysOfWeek.None)
                        return nextTime;

                    nextTime = nextTime.AddDays(1);
                }

                throw new StiNotSupportedException();
            }

            #endregion
        }

        #endregion

        #region Nested type: Monthly

        public static class Monthly
        {
            #region Public Methods

            /// <summary>
            /// Has two modes. Day mode matches the RunAtMonth and RunAtDay flags. The other mode
            /// matches RunAtMonth, the weekday and which occurrence of that weekday it is in the
            /// month (first to fifth, or last). Both modes start from the first daily slot past
            /// fromTime, scan forward one day at a time, and throw if the scan runs out.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiMonthlyScheduler scheduler, DateTimeOffset? fromTime)
            {
                fromTime = fromTime ?? GetFromTime(scheduler);
                if (scheduler.SelectionOfDay == StiSelectionOfDay.Day)
                {
                    if (scheduler.RunAtMonth == StiMonths.None || scheduler.RunAtDay == StiDays.None)
                        return null;

                    var nextTime = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                        scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                    while (nextTime < fromTime || StiDateHelper.Compare(nextTime, fromTime))
                    {
                        nextTime = nextTime.AddDays(1);
                    }

                    // The month length is needed for the special RunAtDay value below, and it is
                    // recomputed whenever the scan enters a new month.
                    var countDaysInMonth =
                        CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(nextTime.Year, nextTime.Month);
                    var currentMonth = nextTime.Month;

                    // Scans up to 366 days.
                    for (var i = 365; i >= 0; i--)
                    {
                        if ((scheduler.RunAtMonth & StiMonthsHelper.GetMonthFromIndex(nextTime.Month)) !=
                            StiMonths.None)
                        {
                            // When RunAtDay is exactly 2147483648, the month's last day matches:
                            // the 30th in a 30-day month, and the 28th or 29th in February.
                            if (((Int64)scheduler.RunAtDay == 2147483648) && (nextTime.Day == countDaysInMonth))
                                return nextTime;

                            if ((scheduler.RunAtDay & StiDaysHelper.GetDayFromIndex(nextTime.Day)) != StiDays.None)
                                return nextTime;
                        }

                        nextTime = nextTime.AddDays(1);
                        if (currentMonth != nextTime.Month)
                        {
                            countDaysInMonth =
                                CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(nextTime.Year, nextTime.Month);

                            currentMonth = nextTime.Month;
                        }
                    }
                }
                else
                {
                    if (scheduler.NumberOfDays == StiNumberOfDays.None || scheduler.DaysOfWeek == StiDaysOfWeek.None)
                        return null;

                    var nextTime = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                        scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                    while (nextTime < fromTime || StiDateHelper.Compare(nextTime, fromTime))
                        nextTime = nextTime.AddDays(1);

                    // Scans up to 733 days.
                    for (var i = 732; i >= 0; i--)
                    {
                        if ((scheduler.RunAtMonth & StiMonthsHelper.GetMonthFromIndex(nextTime.Month)) != 
                            StiMonths.None)
                        {
                            if ((scheduler.DaysOfWeek & StiDaysOfWeekHelper.Convert(nextTime.DayOfWeek)) != 
                                StiDaysOfWeek.None)
                            {
                                // Last matches the final occurrence of this weekday in the month,
                                // found by checking whether the date a week later falls in another
                                // month.
                                if ((scheduler.NumberOfDays & StiNumberOfDays.Last) == StiNumberOfDays.Last && IsLastOfMonth(nextTime))
                                    return nextTime;

                                // Otherwise the flag is chosen by the occurrence index; for
                                // example, the 15th is occurrence 3, so it matches when Third is
                                // set.
                                if ((scheduler.NumberOfDays & GetNumberOfDaysFromIndex(DayOccurrence(nextTime))) > 0)
                                    return nextTime;
                            }
                        }

                        nextTime = nextTime.AddDays(1);
                    }
                }

                throw new StiNotSupportedException();
            }

            /// <summary>
            /// True when seven days later falls in another month, meaning no later same weekday
            /// exists this month. In a 31-day month, the 25th gives 32, past the end, so it is
            /// last; the 24th gives 31 and is not.
            /// </summary>
            private static Boolean IsLastOfMonth(DateTimeOffset date)
            {
                return !((date.AddDays(7).Month) == (date.Month));
            }

            /// <summary>
            /// Ceiling of day divided by 7: days 1 to 7 give 1, days 8 to 14 give 2, and days 29 to
            /// 31 give 5.
            /// </summary>
            private static Int32 DayOccurrence(DateTimeOffset date)
            {
                return (Int32)Math.Ceiling(((Double)date.Day) / 7);
            }

            /// <summary>
            /// Maps 1 to 5 to the matching flag. Any other index returns no flags, so its caller's
            /// test fails.
            /// </summary>
            private static StiNumberOfDays GetNumberOfDaysFromIndex(Int32 index)
            {
                switch (index)
                {
                    case 1:
                        return StiNumberOfDays.First;

                    case 2:
                        return StiNumberOfDays.Second;

                    case 3:
                        return StiNumberOfDays.Third;

                    case 4:
                        return StiNumberOfDays.Fourth;

                    case 5:
                        return StiNumberOfDays.Fifth;
                }
                return 0;
            }

            #endregion
        }

        #endregion

        #region Nested type: Yearly

        public static class Yearly
        {
            #region Public Methods

            /// <summary>
            /// Reads RunAtDay and RunAtMonth as a single day and month index, limits the day to
            /// that month's length in fromTime's year, and adds whole years until the run is past
            /// fromTime. Example: day 31 with month 4 becomes day 30.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiYearlyScheduler scheduler, DateTimeOffset? fromTime)
            {
                fromTime = fromTime ?? GetFromTime(scheduler);

                var day = StiDaysHelper.GetIndexFromDay(scheduler.RunAtDay);
                var month = StiMonthsHelper.GetIndexFromMonth(scheduler.RunAtMonth);
                // When RunAtDay is exactly 2147483648, the day becomes the month's day count.
                if ((Int64)scheduler.RunAtDay == 2147483648)
                    day = DateTime.DaysInMonth(fromTime.Value.Year, month);
                day = Math.Min(day, DateTime.DaysInMonth(fromTime.Value.Year, month));

                var nextDate = new DateTimeOffset(fromTime.Value.Year, month, day, scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                while (nextDate < fromTime || StiDateHelper.Compare(nextDate, fromTime))
                {
                    nextDate = nextDate.AddYears(1);
                }

                return nextDate;
            }

            #endregion
        }

        #endregion

        #region Nested type: Calendar

        public static class Calendar
        {
            #region Public Methods

            /// <summary>
            /// Returns null when no calendar key is set or the key gives no dates. Otherwise it
            /// returns the first date, in list order, that lies after fromTime when placed at
            /// RunAtHour:RunAtMinute in the scheduler's offset. It makes at most two passes over
            /// the dates.
            /// </summary>
            public static DateTimeOffset? GetNextFireTime(StiCalendarScheduler scheduler, DateTimeOffset? fromTime)
            {
                fromTime = fromTime ?? GetFromTime(scheduler);

                if (StiKeyHelper.IsEmptyKey(scheduler.CalendarKey))
                    return null;

                var yearFrom = fromTime.Value.Year;
                var dateFrom = new DateTimeOffset(fromTime.Value.Year, fromTime.Value.Month, fromTime.Value.Day,
                    scheduler.RunAtHour, scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));

                var dates = StiCalendarHelper.GetCalendarDates(scheduler.CalendarKey, dateFrom);

                if (dates is null || dates.Count == 0)
                    return null;

                const Int32 maxLoops = 2;
                var loops = maxLoops;
                var currentTime = dateFrom;
                while (loops > 0)
                {
                    foreach (var date in dates)
                    {
                        var nextTime = new DateTimeOffset(date.Year, date.Month, date.Day, scheduler.RunAtHour,
                            scheduler.RunAtMinute, 0, GetTimeZoneSpan(scheduler));
                        // Only a date strictly after the start counts, so a run set at exactly the
                        // start time is skipped. Each date is compared with fromTime, which does
                        // not move between loops.
                        if (fromTime.Value < nextTime)
                            return nextTime;
                    }

                    // After each pass, currentTime moves one year forward, and the dates are
                    // fetched again when that year differs from fromTime's year. If two passes
                    // find no later date, the result is null.
                    loops -= 1;
                    currentTime = currentTime.AddYears(1);
                    if (yearFrom != currentTime.Year)
                        dates = StiCalendarHelper.GetCalendarDates(scheduler.CalendarKey, currentTime);
                }

                return null;
            }

            #endregion
        }

        #endregion
    }
}
