/*
 * Builds Poland's holiday list. Easter Monday and Corpus Christi are Easter shifts of 1 and 60
 * days; the rest are fixed one-day dates.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiPolandHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Two entries share August 15, so each produces the same date when expanded. Any
            // combined result holds that day twice unless the caller merges duplicates. Two
            // November dates (1st and 11th) and two December dates (25th and 26th) are separate
            // entries.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Nowy Rok)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Objawienie Pańskie)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Easter Monday (Poniedziałek Wielkanocny)", 1),
                new StiHoliday("Labor Day (Święto Państwowe)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Constitution Day (Święto Narodowe Trzeciego Maja)", StiDays.Day3, StiMonths.May, 1),
                new StiHoliday("Corpus Christi (Boże Ciało)", 60),
                new StiHoliday("Peace Festival (Friedensfest)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("Assumption of the Blessed Virgin Mary (Wniebowzięcie Najświętszej Maryi Panny)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("All Saints (Wszystkich Świętych)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Independence Day (Dzień Niepodległości)", StiDays.Day11, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Pierwszy dzień Bożego Narodzenia)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Second day of Christmas (Drugi dzień Bożego Narodzenia)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also the value ToString returns for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Poland";
            }
        }
    }
}
