/*
 * Supplies .NET time and TimeSpan format strings and maps them to and from StiTimeFormat values.
 * USA variants are chosen when the current culture's short date pattern starts with a month. That
 * culture check is read again on every call, so results follow changes to CurrentCulture.
 * ConvertTimeFormatToLocal turns a stored mask into a DateTime pattern suited to the culture.
 */
using System;
using System.Globalization;

namespace Stimulsoft.Base
{
    public static class StiTimeFormatHelper
    {
        public static string HoursMinutes => "hh:mm";

        public static string HoursMinutesUSA => "h:mm";

        public static string HoursMinutesSeconds => "hh:mm:ss";

        public static string HoursMinutesSecondsUSA => "h:mm:ss";

        public static string HoursMinutesSecondsMilliseconds => "hh:mm:ss.fff";

        public static string HoursMinutesSecondsMillisecondsUSA => "h:mm:ss.fff";

        public static string DaysHoursMinutesSeconds => "d.hh:mm:ss";

        public static string DaysHoursMinutesSecondsUSA => "d.h:mm:ss";

        /// <summary>
        /// Unlike the other day formats, this one uses ddd, so in TimeSpan formatting the days part
        /// is padded to at least three digits.
        /// </summary>
        public static string DaysHoursMinutesSecondsMilliseconds => "ddd.hh:mm:ss.fff";

        public static string DaysHoursMinutesSecondsMillisecondsUSA => "d.h:mm:ss.fff";

        public static string[] GetTimeFormats()
        {
            return new string[] { HoursMinutes, HoursMinutesSeconds };
        }

        public static string[] GetTimeOnlyFormats()
        {
            return new string[] { HoursMinutes, HoursMinutesSeconds };
        }

        public static string[] GetTimeSpanFormats()
        {
            return new string[] { HoursMinutes, HoursMinutesSeconds, HoursMinutesSecondsMilliseconds, DaysHoursMinutesSeconds, DaysHoursMinutesSecondsMilliseconds };
        }

        /// <summary>
        /// Returns an empty string for any value without a case.
        /// </summary>
        public static string ConvertTimeFormatToString(StiTimeFormat timeFormat)
        {
            switch (timeFormat)
            {
                case StiTimeFormat.HoursMinutes:
                    return HoursMinutes;

                case StiTimeFormat.HoursMinutesSeconds:
                    return HoursMinutesSeconds;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return HoursMinutesSecondsMilliseconds;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    return DaysHoursMinutesSeconds;

                case StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                    return DaysHoursMinutesSecondsMilliseconds;
            }

            return "";
        }

        /// <summary>
        /// Any string that matches none of the first four, including null or a USA variant, maps to
        /// DaysHoursMinutesSecondsMilliseconds.
        /// </summary>
        public static StiTimeFormat ConvertStringToTimeFormat(string value)
        {
            if (value == HoursMinutes) return StiTimeFormat.HoursMinutes;
            if (value == HoursMinutesSeconds) return StiTimeFormat.HoursMinutesSeconds;
            if (value == HoursMinutesSecondsMilliseconds) return StiTimeFormat.HoursMinutesSecondsMilliseconds;
            if (value == DaysHoursMinutesSeconds) return StiTimeFormat.DaysHoursMinutesSeconds;

            return StiTimeFormat.DaysHoursMinutesSecondsMilliseconds;
        }

        /// <summary>
        /// Uses a semicolon for month-first cultures and a comma otherwise.
        /// </summary>
        public static string GetSeparator()
        {
            return !IsUSADateTimeFormat ? "," : ";";
        }

        public static string GetDateFormat()
        {
            return !IsUSADateTimeFormat ? "dd.MM.yyyy" : "MM.dd.yyyy";
        }

        /// <summary>
        /// The comparison ignores case, so "HH:MM" also matches, and a null or empty mask is
        /// treated as hh:mm:ss. For example, null becomes "hh:mm:ss tt" under en-US and "HH:mm:ss"
        /// under a day-first culture. Masks that match nothing are returned unchanged.
        /// </summary>
        public static string ConvertTimeFormatToLocal(string mask = null)
        {
            if (string.IsNullOrEmpty(mask))
                mask = HoursMinutesSeconds;

            if (mask?.ToLowerInvariant() == HoursMinutes.ToLowerInvariant())
                return !IsUSADateTimeFormat ? "HH:mm" : "hh:mm tt";

            if (mask?.ToLowerInvariant() == HoursMinutesSeconds.ToLowerInvariant())
                return !IsUSADateTimeFormat ? "HH:mm:ss" : "hh:mm:ss tt";

            if (mask?.ToLowerInvariant() == DaysHoursMinutesSecondsMilliseconds.ToLowerInvariant())
                return !IsUSADateTimeFormat ? DaysHoursMinutesSecondsMilliseconds : DaysHoursMinutesSecondsMillisecondsUSA;

            return mask;
        }

        public static bool IsUSADateTimeFormat
        {
            get
            {
                // For example, en-US "M/d/yyyy" lowercases to "m/d/yyyy" and counts as USA, while
                // "dd.MM.yyyy" does not.
                var format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToLowerInvariant();
                return format.StartsWith("m");
            }
        }
    }
}
