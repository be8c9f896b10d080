/*
 * Builds Italy's holiday list of eleven one-day entries. Ten are fixed month/day dates at midnight
 * of the requested year. The Monday after Easter is the only moving entry, a shift of 1 from the
 * helper's Easter date.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiItalyHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Three entries fall in December (8th, 25th, 26th) and two in January (1st, 6th). Each
            // uses Duration 1, so every date yields exactly one day.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Capodanno)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Epifania)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Monday after Easter (Lunedì dell'Angelo, Pasquetta)", 1),
                new StiHoliday("Liberation Day (Festa della Liberazione)", StiDays.Day25, StiMonths.April, 1),
                new StiHoliday("International Workers' Day (Festa del Lavoro)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Republic Day (Festa della Repubblica)", StiDays.Day2, StiMonths.June, 1),
                new StiHoliday("Assumption Day (Ferragosto and Assunzione)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("All Saints (Tutti i santi)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Immaculate Conception (Immacolata Concezione)", StiDays.Day8, StiMonths.December, 1),
                new StiHoliday("Christmas Day (Natale)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St. Stephen's Day (Santo Stefano)", StiDays.Day26, StiMonths.December, 1),
            };
        }

        /// <summary>
        /// Also what ToString returns for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Italy";
            }
        }
    }
}
