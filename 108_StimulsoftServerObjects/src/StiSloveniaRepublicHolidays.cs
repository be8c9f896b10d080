/*
 * Builds Slovenia's holiday list. Apart from Easter Monday, which is a shift of 1 from the
 * helper's Easter date, every entry is a fixed month/day SpecificYearDay holiday at midnight of
 * startTime's year. Two entries pass Duration 2, and each other fixed entry passes 1.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Public holidays of Slovenia. Durations greater than one spread a holiday over consecutive
    /// days. New Year covers Jan 1 and 2, and May Day covers May 1 and 2.
    /// </summary>
    public class StiSloveniaRepublicHolidays : StiHolidayList
    {
        /// <summary>
        /// Each call allocates a new list of fifteen entries, so callers do not share state through
        /// it.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // Several months hold two fixed entries: June (8th, 25th), August (15th, 17th),
            // November (1st, 23rd) and December (25th, 26th). Each is a separate one-day holiday.
            // The Duration 2 entries expand through RepeatDate, which adds one day per step, so
            // May 1 with Duration 2 gives May 1 and May 2.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year (Novo leto)", StiDays.Day1, StiMonths.January, 2),
                new StiHoliday("Slovenian Cultural Holiday (Prešernov dan)", StiDays.Day8, StiMonths.February, 1),
                new StiHoliday("Easter Monday (Velikonočni ponedeljek)", 1),
                new StiHoliday("Day of Uprising Against Occupation (Dan upora proti okupatorju)", StiDays.Day27, StiMonths.April, 1),
                new StiHoliday("May Day Holiday (Praznik dela)", StiDays.Day1, StiMonths.May, 2),
                new StiHoliday("Primož Trubar Day (dan Primoža Trubarja)", StiDays.Day8, StiMonths.June, 1),
                new StiHoliday("Statehood Day (Dan državnosti State holiday)", StiDays.Day25, StiMonths.June, 1),
                new StiHoliday("Assumption Day (Marijino vnebovzetje)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("Day of Slovenes in Prekmurje Incorporated into the Mother Nation (Dan združitve prekmurskih Slovencev z matičnim narodom po prvi svetovni vojni)", StiDays.Day17, StiMonths.August, 1),
                new StiHoliday("Day of Restoration of the Primorska Region to the Motherland (Dan vrnitve Primorske k matični domovini)", StiDays.Day15, StiMonths.September, 1),
                new StiHoliday("Reformation Day (Dan reformacije)", StiDays.Day31, StiMonths.October, 1),
                new StiHoliday("All Saints Day (Dan spomina na mrtve)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Rudolf Maister Day (Dan Rudolfa Maistra)", StiDays.Day23, StiMonths.November, 1),
                new StiHoliday("Christmas (Božič)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Independence and Unity Day (Dan samostojnosti in enotnosti)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also the text ToString returns for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Slovenia";
            }
        }
    }
}
