/*
 * Builds the Russian Federation's holiday list entirely from fixed month/day entries, with no
 * Easter-relative or weekday rules.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiRussianFederationHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // New Year's Day has Duration 5, so RepeatDate yields Jan 1 through Jan 5. Orthodox
            // Christmas on Jan 7 is a separate one-day entry, which leaves Jan 6 uncovered by this
            // list.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Новый год)", StiDays.Day1, StiMonths.January, 5),
                new StiHoliday("Orthodox Christmas (Рождество Христово)", StiDays.Day7, StiMonths.January, 1),
                new StiHoliday("Defender of the Fatherland Day (День защитника Отечества)", StiDays.Day23, StiMonths.February, 1),
                new StiHoliday("International Women's Day (Международный женский день)", StiDays.Day8, StiMonths.March, 1),
                new StiHoliday("Spring and Labour Day (Праздник весны и труда)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Victory Day (День Победы)", StiDays.Day9, StiMonths.May, 1),
                new StiHoliday("Russia Day (День России)", StiDays.Day12, StiMonths.June, 1),
                new StiHoliday("Unity Day (День народного единства)", StiDays.Day4, StiMonths.November, 1),
            };
        }

        /// <summary>
        /// Also the text ToString shows for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Russian Federation";
            }
        }
    }
}
