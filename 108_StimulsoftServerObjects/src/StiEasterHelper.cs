using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides additional functionality to determine dates of various Easter related events.
    /// </summary>
    public static class StiEasterHelper
    {
        #region Methods

        /// <summary>
        /// Determines the date Easter (Resurrection Sunday) takes place using the Gauss algorithm.
        /// </summary>
        public static DateTimeOffset EasterSunday(DateTimeOffset date)
        {
            // Only the year of the input is used; its month, day and time are ignored. For 2024:
            // p=11, k=21, q=3, s=1, d=2517, e=19, n1=25, which gives March 31.
            int n = date.Year;
            int p = n % 19 + 1;
            int k = (int)Math.Floor((double)n / 100) + 1;
            int q = (int)Math.Floor((3 * k) / (double)4) - 12;
            int s = (int)Math.Floor((8 * k + 5) / (double)25) - 5;
            int d = (int)Math.Floor((5 * n) / (double)4) - q - 10;
            int e = (11 * p + 20 + s - q) % 30;
            // These two corrections for e keep the result within the latest allowed date, April
            // 25.
            if (e == 24)
                e++;
            if (e == 25 && p > 11)
                e++;

            int n1 = 44 - e;
            // n1 is the day in March of the reference full moon; values below 21 are moved a month
            // on, into March 21 to April 18.
            if (n1 < 21)
                n1 += 30;

            int imonth = 3;
            // Moves to the following Sunday; (d + n1) % 7 is the weekday offset.
            int iday = n1 + 7 - (d + n1) % 7;
            if (iday > 31)
            {
                iday = iday - 31;
                imonth = 4;
            }

            // The result is midnight with the offset of the input, so time-zone handling is the
            // same as for the value passed in.
            return new DateTimeOffset(date.Year, imonth, iday, 0, 0, 0, date.Offset);
        }

        #endregion
    }
}
