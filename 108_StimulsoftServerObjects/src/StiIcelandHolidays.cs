/*
 * Builds Iceland's holiday list. It mixes fixed dates, Easter shifts of -3, -2, 1, 39 and 50 days,
 * and two relative entries that GetEnumeratedDay resolves with order 1: the first Sunday of June
 * and the first Monday of August.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiIcelandHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Christmas has Duration 3, so starting Dec 24 it yields Dec 24, 25 and 26. New Year's
            // Eve is a separate one-day entry on Dec 31.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Nýársdagur)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Maundy Thursday (Skírdagur)", -3),
                new StiHoliday("Good Friday (Föstudaginn langi)", -2),
                new StiHoliday("Easter Monday (Annar í páskum)", 1),
                new StiHoliday("May Day (Verkalýðsdagurinn)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Ascension (Uppstigningardagur)", 39),
                new StiHoliday("Whit Monday (Annar í hvítasunnu)", 50),
                new StiHoliday("The Seamen's Day (Sjómannadagurinn)", StiNumberOfDays.First, StiDaysOfWeek.Sunday, StiMonths.June, 1),
                new StiHoliday("Icelandic National Day (Lýðveldisdagurinn)", StiDays.Day17, StiMonths.June, 1),
                new StiHoliday("Commerce Day (Frídagur verslunarmanna)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.August, 1),
                new StiHoliday("Christmas (Jól)", StiDays.Day24, StiMonths.December, 3),
                new StiHoliday("New Year's Eve (Gamlárskvöld)", StiDays.Day31, StiMonths.December, 1),
            };
        }

        /// <summary>
        /// Also returned by ToString through the base class.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Iceland";
            }
        }
    }
}
