/*
 * Builds Norway's holiday list. Besides the fixed dates, four entries hang on Easter with shifts
 * of -3, -2, 1, 39 and 50 days.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiNorwayHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // May holds two fixed dates, the 1st and the 17th, as separate one-day entries. Each
            // Easter entry lasts one day because that constructor sets Duration 1.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Første nyttårsdag)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Maundy Thursday (Skjærtorsdag)", -3),
                new StiHoliday("Good Friday (Langfredag)", -2),
                new StiHoliday("Easter Monday (Andre påskedag)", 1),
                new StiHoliday("Labour Day (Første mai)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Constitution Day (Syttende mai)", StiDays.Day17, StiMonths.May, 1),
                new StiHoliday("Ascension Day (Kristi himmelfartsdag)", 39),
                new StiHoliday("Whitmonday (Andre pinsedag)", 50),
                new StiHoliday("Christmas Day (Første Juledag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St Stephen's Day (Andre juledag)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also returned by ToString for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Norway";
            }
        }
    }
}
