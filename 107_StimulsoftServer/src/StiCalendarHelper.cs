/*
 * Tests whether a moment falls on a day listed by a stored calendar item. The key-based check
 * first rejects empty keys. It then expands every date rule of the calendar into fire times from
 * the given moment and matches those by calendar day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;

namespace Stimulsoft.Server
{
    internal static class StiCalendarHelper
    {
        public static bool IsCalendarDate(string calendarKey, DateTimeOffset time)
        {
            if (StiKeyHelper.IsEmptyKey(calendarKey))
                return false;

            return IsCalendarDate(GetCalendarDates(calendarKey, time), time);
        }

        /// <summary>
        /// Compares only Year, Month and Day of each value as stored, ignoring time of day and
        /// offset; a null list gives false.
        /// </summary>
        public static bool IsCalendarDate(List<DateTimeOffset> calendarTimes, DateTimeOffset time)
        {
            if (calendarTimes == null)
                return false;

            foreach (var calendarTime in calendarTimes)
            {
                if (calendarTime.Year == time.Year &&
                    calendarTime.Month == time.Month &&
                    calendarTime.Day == time.Day)
                    return true;
            }

            return false;
        }

        public static List<DateTimeOffset> GetCalendarDates(string calendarKey, DateTimeOffset time)
        {
            // Returns null when the key does not name a calendar item or the calendar has no
            // dates, which makes the check above false.
            var calendar = StiItems.Table.Get(calendarKey) as StiCalendarItem;
            if (calendar == null)
                return null;

            var dates = calendar.Dates;
            if (dates == null || dates.Count == 0)
                return null;

            var result = new List<DateTimeOffset>();
            foreach (var date in dates)
            {
                var fireTimes = date.GetNextFireTime(time);
                if (fireTimes != null)
                    result.AddRange(fireTimes);
            }

            // Times produced by several date rules are merged, duplicates removed and sorted
            // ascending.
            return result.Distinct().OrderBy(e => e).ToList();
        }
    }
}
