/*
 * Supplies Sweden's holidays as a fresh list on each Create call, labelled by CountryName. Six
 * entries are fixed by day and month, and four pass only a signed number: -2, +1, +39 and +50.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiSwedenHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                {new StiHoliday("New Year's Day (Nyårsdagen)", StiDays.Day1, StiMonths.January, 1)},
                {new StiHoliday("Epiphany (Trettondedag jul)", StiDays.Day6, StiMonths.January, 1)},
                {new StiHoliday("Good Friday (Långfredagen)", -2)},
                {new StiHoliday("Easter Monday (Annandag påsk)", +1)},
                {new StiHoliday("International Workers' Day (Första maj)", StiDays.Day1, StiMonths.May, 1)},
                {new StiHoliday("National Day of Sweden (Sveriges nationaldag)", StiDays.Day6, StiMonths.June, 1)},
                {new StiHoliday("Ascension Day (Kristi himmelsfärdsdag)", +39)},
                {new StiHoliday("Whitmonday (Andre pinsedag)", +50)},
                {new StiHoliday("Christmas Day (Juldagen)", StiDays.Day25, StiMonths.December, 1)},
                {new StiHoliday("Boxing Day (Annandag jul)", StiDays.Day26, StiMonths.December, 1)},
            };
        }

        public override string CountryName => "Sweden";
    }
}
