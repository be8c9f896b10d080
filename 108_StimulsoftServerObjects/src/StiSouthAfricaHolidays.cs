/*
 * Builds South Africa's holiday list. New Year's Day has Duration 2 and covers Jan 1 and 2. Good
 * Friday and Easter Monday are Easter shifts of -2 and 1; all other entries are fixed one-day
 * dates.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiSouthAfricaHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // December carries three fixed entries, on the 16th, 25th and 26th, each built
            // separately.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 2),
                new StiHoliday("Human Rights Day", StiDays.Day21, StiMonths.March, 1),
                new StiHoliday("Good Friday", -2),
                new StiHoliday("Easter Monday", 1),
                new StiHoliday("Freedom Day", StiDays.Day27, StiMonths.April, 1),
                new StiHoliday("Workers' Day", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Youth Day", StiDays.Day16, StiMonths.June, 1),
                new StiHoliday("National Women's Day", StiDays.Day9, StiMonths.August, 1),
                new StiHoliday("Heritage Day", StiDays.Day24, StiMonths.September, 1),
                new StiHoliday("Day of Reconciliation", StiDays.Day16, StiMonths.December, 1),
                new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Day of Goodwill", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also the value ToString gives for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "South Africa";
            }
        }
    }
}
