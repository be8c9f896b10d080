/*
 * Supplies the United Kingdom's holidays as a new list on each Create call, labelled by
 * CountryName. Entries come in three forms: a fixed day and month, a signed number alone, or an
 * ordinal weekday within a month.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiUnitedKingdomHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                {new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 1)},
                {new StiHoliday("St. Patrick's Day", StiDays.Day17, StiMonths.March, 1)},
                {new StiHoliday("Good Friday", -2)},
                {new StiHoliday("Easter Monday", +1)},
                {new StiHoliday("May Day Bank Holiday", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.May, 1)},
                {new StiHoliday("Spring Bank Holiday", StiNumberOfDays.Last, StiDaysOfWeek.Monday, StiMonths.May, 1)},
                {new StiHoliday("Battle of the Boyne (Orangeman's Day)", StiDays.Day12, StiMonths.July, 1)},
                {new StiHoliday("Late Summer Bank Holiday", StiNumberOfDays.Last, StiDaysOfWeek.Monday, StiMonths.August, 1)},
                {new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1)},
                {new StiHoliday("Boxing Day", StiDays.Day26, StiMonths.December, 1)},
            };
        }

        public override string CountryName => "United Kingdom";
    }
}
