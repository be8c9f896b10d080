/*
 * Supplies Switzerland's holidays as a new list on each Create call, labelled by CountryName.
 * Thirteen of the eighteen entries pass a day and month with 1 as the last argument, and five pass
 * only a number: -2, 1, 39, 50 and 60.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiSwitzerlandHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                {new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 1)},
                {new StiHoliday("St. Berchtold", StiDays.Day2, StiMonths.January, 1)},
                {new StiHoliday("Epiphany", StiDays.Day6, StiMonths.January, 1)},
                {new StiHoliday("Republic Day", StiDays.Day1, StiMonths.March, 1)},
                {new StiHoliday("St Joseph's Day", StiDays.Day19, StiMonths.March, 1)},
                {new StiHoliday("Good Friday", -2)},
                {new StiHoliday("Easter Monday", 1)},
                {new StiHoliday("Labor Day", StiDays.Day1, StiMonths.May, 1)},
                {new StiHoliday("Ascension", 39)},
                {new StiHoliday("Whit Monday", 50)},
                {new StiHoliday("Corpus Christi", 60)},
                {new StiHoliday("St Peter & St Paul", StiDays.Day29, StiMonths.June, 1)},
                {new StiHoliday("Swiss National Day", StiDays.Day1, StiMonths.August, 1)},
                {new StiHoliday("Assumption", StiDays.Day15, StiMonths.August, 1)},
                {new StiHoliday("All Saints", StiDays.Day1, StiMonths.November, 1)},
                {new StiHoliday("Immaculate Conception", StiDays.Day8, StiMonths.December, 1)},
                {new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1)},
                {new StiHoliday("St Stephen's Day", StiDays.Day26, StiMonths.December, 1)}
            };
        }

        public override string CountryName => "Switzerland";
    }
}
