/*
 * Builds New Zealand's holiday list. New Year's Day has Duration 2, covering Jan 1 and 2. Good
 * Friday and Easter Monday are Easter shifts of -2 and 1.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiNewZealandHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Queen's Birthday resolves to the first Monday of June. Labour Day resolves to the
            // fourth Monday of October, counted from Oct 1 by GetEnumeratedDay.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 2),
                new StiHoliday("Waitangi Day", StiDays.Day6, StiMonths.February, 1),
                new StiHoliday("Good Friday", -2),
                new StiHoliday("Easter Monday", 1),
                new StiHoliday("Anzac Day", StiDays.Day25, StiMonths.April, 1),
                new StiHoliday("Queen's Birthday", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.June, 1),
                new StiHoliday("Labour Day", StiNumberOfDays.Fourth, StiDaysOfWeek.Monday, StiMonths.October, 1),
                new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing Day", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also the text ToString yields.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "New Zealand";
            }
        }
    }
}
