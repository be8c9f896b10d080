/*
 * Builds Hungary's holiday list on each Create call. Most entries are fixed one-day dates made
 * through the month/day constructor. Easter Monday and Pentecost Monday are Easter shifts of 1 and
 * 50 days, so their dates follow the Easter helper year by year.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiHungaryHolidays : StiHolidayList
    {
        /// <summary>
        /// Each call returns a new list, so a caller may change it without touching other callers'
        /// lists.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Újév)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("National Day (Nemzeti ünnep)", StiDays.Day15, StiMonths.March, 1),
                new StiHoliday("Easter Monday (Húsvéthétfő)", 1),
                new StiHoliday("Labour day (A munka ünnepe)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Pentecost Monday (Pünkösdhétfő)", 50),
                new StiHoliday("Saint Stephen's Day (Szent István ünnepe)", StiDays.Day20, StiMonths.August, 1),
                new StiHoliday("National Day (Nemzeti ünnep)", StiDays.Day23, StiMonths.October, 1),
                new StiHoliday("All Saints (Mindenszentek)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Christmas (Karácsony)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Second Day of Christmas (Karácsony másnapja)", StiDays.Day26, StiMonths.December, 1),
            };
        }

        /// <summary>
        /// Also the text StiHolidayList.ToString returns for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Hungary";
            }
        }
    }
}
