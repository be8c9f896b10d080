/*
 * Static helpers for DateOnly: today's local date, conversion to a midnight DateTime, and an OLE
 * Automation date taken through that DateTime.
 */
using System;

namespace Stimulsoft.Base.Extensions
{
    public static class DateOnlyExt
    {
        #region Methods.Static

        public static DateOnly Now
        {
            get
            {
                return DateOnly.FromDateTime(DateTime.Now);
            }
        }

        public static DateTime ToDateTime(this DateOnly dateOnly)
        {
            return new DateTime(dateOnly.Year, dateOnly.Month, dateOnly.Day);
        }

        public static double ToODate(this DateOnly dateOnly)
        {
            // Since ToDateTime sets no time of day, the result is always a whole number of days.
            return dateOnly.ToDateTime().ToOADate();
        }
        #endregion
    }
}
