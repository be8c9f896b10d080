/*
 * Supplies United States holidays as a new list on each Create call, labelled by CountryName. Of
 * the twelve entries, seven use an ordinal weekday within a month, four use a fixed day and month,
 * and Good Friday uses a signed number alone.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiUsaHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                {new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 1)},
                {new StiHoliday("Martin Luther King Day", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.January, 1)},
                {new StiHoliday("Washington's Birthday", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.February, 1)},
                {new StiHoliday("Good Friday", -2)},
                {new StiHoliday("Patriots' Day", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.April, 1)},
                {new StiHoliday("Memorial Day", StiNumberOfDays.Last, StiDaysOfWeek.Monday, StiMonths.May, 1)},
                {new StiHoliday("Independence Day", StiDays.Day4, StiMonths.July, 1)},
                {new StiHoliday("Labor Day", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.September, 1)},
                {new StiHoliday("Columbus Day", StiNumberOfDays.Second, StiDaysOfWeek.Monday, StiMonths.October, 1)},
                {new StiHoliday("Veterans Day", StiDays.Day11, StiMonths.November, 1)},
                {new StiHoliday("Thanksgiving Day", StiNumberOfDays.Fourth, StiDaysOfWeek.Thursday, StiMonths.November, 1)},
                {new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1)}
            };
        }
        /// <summary>
        /// The label uses the full country name rather than an abbreviation.
        /// </summary>
        public override string CountryName => "United States";
    }
}
