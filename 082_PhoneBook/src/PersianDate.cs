/*
 * Builds today's date in the Persian calendar as a year/month/day string, converting the current
 * local time with PersianCalendar.
 */
using System;
using System.Globalization;

namespace PhoneBook
{
    public static class PersianDate
    {
        public static string AllDate()
        {
            PersianCalendar persianCalendar = new PersianCalendar();
            string year = persianCalendar.GetYear(DateTime.Now).ToString("0000");
            string month = persianCalendar.GetMonth(DateTime.Now).ToString("00");
            string day = persianCalendar.GetDayOfMonth(DateTime.Now).ToString("00");
            // Each part is zero-padded (four, two and two digits), so a month of 3 and a day of 9
            // appear as 03 and 09.
            string FullDate = year + "/" + month + "/" + day.ToString();
            return FullDate;
        }
    }
}
