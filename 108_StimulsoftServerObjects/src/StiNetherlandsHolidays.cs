/*
 * Builds the Netherlands holiday list: fixed one-day dates plus three Easter-relative entries
 * shifted by 1, 39 and 50 days.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiNetherlandsHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Every fixed entry passes Duration 1, and the Easter constructor sets Duration 1
            // itself, so each holiday yields one date per year.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Nieuwjaar)", StiDays.Day1, StiMonths.January, 1),
				
                new StiHoliday("Easter Monday (Eerste Paasdag en Tweede Paasdag)", 1),
                new StiHoliday("Queen's Day (Koninginnedag)", StiDays.Day30, StiMonths.April, 1),
                new StiHoliday("Liberation Day (Bevrijdingsdag)", StiDays.Day5, StiMonths.May, 1),
                new StiHoliday("Ascension Day (Hemelvaartsdag)", 39),
                new StiHoliday("Pentecost (Pinksteren)", 50),
                new StiHoliday("Saint Nicholas' Eve (Sinterklaas)", StiDays.Day5, StiMonths.December, 1),
                new StiHoliday("Christmas (Eerste Kerstdag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing day (Tweede Kerstdag)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also returned by ToString via the base class.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Netherlands";
            }
        }
    }
}
