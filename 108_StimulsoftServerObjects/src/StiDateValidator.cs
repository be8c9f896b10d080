/*
 * Checks that a year, month and day form a valid DateTime date. Year and month are range-checked
 * first because DateTime.DaysInMonth throws on out-of-range values.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public static class StiDateValidator
    {
        public static bool IsValid(int year, int month, int day)
        {
            if (year >= DateTime.MinValue.Year && year <= DateTime.MaxValue.Year)
            {
                if (month >= 1 && month <= 12)
                {
                    return day > 0 && day <= DateTime.DaysInMonth(year, month);
                }
            }

            return false;
        }
    }
}
