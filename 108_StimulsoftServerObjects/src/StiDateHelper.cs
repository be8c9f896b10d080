/*
 * Compares nullable dates at day or second precision, or non-null dates to the minute as a
 * DateTime extension, and builds a DateTimeOffset from a date's fields. Two nulls count as equal,
 * one null never equals a value, and sub-second parts never take part in the field comparisons.
 */
using System;

namespace Stimulsoft.Server.Objects
{
	public static class StiDateHelper
	{
        /// <summary>
        /// True when both values are null or share year, month and day, so 08:00 and 23:59 on the
        /// same day compare equal.
        /// </summary>
        public static bool CompareDateOnly(DateTime? date1, DateTime? date2)
        {
            //Nulls
            if ((date1 == null && date2 == null) || date1 == date2)
                return true;

            // Exactly one null falls through to false. Two distinct values are then compared field
            // by field.
            if (date1 != null && date2 != null)
            {
                if (date1.Value.Year == date2.Value.Year)
                {
                    if (date1.Value.Month == date2.Value.Month)
                    {
                        if (date1.Value.Day == date2.Value.Day)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches to the second, so 10:15:30.100 and 10:15:30.900 are equal while 10:15:30 and
        /// 10:15:31 are not.
        /// </summary>
        public static bool Compare(DateTime? date1, DateTime? date2)
        {
            //Nulls
            if ((date1 == null && date2 == null) || date1 == date2)
                return true;

            if (date1 != null && date2 != null)
            {
                if (date1.Value.Year == date2.Value.Year)
                {
                    if (date1.Value.Month == date2.Value.Month)
                    {
                        if (date1.Value.Day == date2.Value.Day)
                        {
                            if (date1.Value.Hour == date2.Value.Hour)
                            {
                                if (date1.Value.Minute == date2.Value.Minute)
                                {
                                    if (date1.Value.Second == date2.Value.Second)
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first check uses DateTimeOffset equality, which compares instants, so 12:00 +02:00
        /// and 10:00 +00:00 already return true. The field path also requires equal offsets.
        /// </summary>
        public static bool Compare(DateTimeOffset? date1, DateTimeOffset? date2)
        {
            //Nulls
            if ((date1 == null && date2 == null) || date1 == date2)
                return true;

            if (date1 != null && date2 != null)
            {
                if (date1.Value.Year == date2.Value.Year)
                {
                    if (date1.Value.Month == date2.Value.Month)
                    {
                        if (date1.Value.Day == date2.Value.Day)
                        {
                            if (date1.Value.Hour == date2.Value.Hour)
                            {
                                if (date1.Value.Minute == date2.Value.Minute)
                                {
                                    if (date1.Value.Second == date2.Value.Second)
                                    {
                                        if (date1.Value.Offset == date2.Value.Offset)
                                            return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Milliseconds are dropped and the clock time is kept with the new offset attached. The
        /// DateTimeOffset constructor throws if the offset is not whole minutes or exceeds 14
        /// hours.
        /// </summary>
        public static DateTimeOffset GetDateTimeOffset(DateTime date, TimeSpan timeZoneSpan)
        {
            return new DateTimeOffset(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, timeZoneSpan);
        }

        /// <summary>
        /// Seconds are ignored, so 10:15:01 and 10:15:59 are near equal but 10:15:59 and 10:16:00
        /// are not.
        /// </summary>
        public static bool IsNearEqual(this DateTime thisDate, DateTime date)
        {
            if ((thisDate.Year == date.Year) &&
                (thisDate.Month == date.Month) &&
                (thisDate.Day == date.Day) &&
                (thisDate.Hour == date.Hour) &&
                (thisDate.Minute == date.Minute))
                return true;
            return false;
        }
    }
}
