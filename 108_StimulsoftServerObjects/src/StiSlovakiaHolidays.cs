/*
 * Builds Slovakia's holiday list of fifteen entries. Thirteen are fixed month/day dates, each
 * built as a SpecificYearDay holiday of one day at midnight of startTime's year. Good Friday and
 * Easter Monday are the only moving entries, shifted -2 and 1 days from the helper's Easter date.
 * There are no weekday-relative rules, so GetEnumeratedDay and GetLastDay never run for this list.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiSlovakiaHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // Christmas Eve, Christmas Day and St. Stephen's Day are three one-day entries rather
            // than one entry with Duration 3. Each keeps its own name, and the expanded dates
            // still cover Dec 24 to 26.
            return new List<StiHoliday>
            {
                new StiHoliday("Day of the Establishment of the Slovak Republic (Deň vzniku Slovenskej republiky)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Zjavenie Pána)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Good Friday (Veľkonočný piatok)", -2),
                new StiHoliday("Easter Monday (Veľkonočný pondelok)", 1),
                new StiHoliday("International Workers' Day (Sviatok práce)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Day of victory over fascism (Deň víťazstva nad fašizmom)", StiDays.Day8, StiMonths.May, 1),
                new StiHoliday("St. Cyril and Methodius Day (Sviatok svätého Cyrila a Metoda)", StiDays.Day5, StiMonths.July, 1),
                new StiHoliday("Slovak National Uprising anniversary (Výročie Slovenského národného povstania)", StiDays.Day29, StiMonths.August, 1),
                new StiHoliday("Day of the Constitution of the Slovak Republic (Deň Ústavy Slovenskej republiky)", StiDays.Day1, StiMonths.September, 1),
                new StiHoliday("Day of Blessed Virgin Mary (Sviatok Panny Márie Sedembolestnej)", StiDays.Day15, StiMonths.September, 1),
                new StiHoliday("All Saints’ Day (Sviatok všetkých svätých)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Struggle for Freedom and Democracy Day (Deň boja za slobodu a demokraciu)", StiDays.Day17, StiMonths.November, 1),
                new StiHoliday("Christmas Eve (Štedrý deň)", StiDays.Day24, StiMonths.December, 1),
                new StiHoliday("Christmas Day (Prvý sviatok vianočný)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St. Stephen's Day (Druhý sviatok vianočný)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also returned by StiHolidayList.ToString.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Slovakia";
            }
        }
    }
}
