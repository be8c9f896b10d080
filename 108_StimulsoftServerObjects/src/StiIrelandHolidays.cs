/*
 * Builds Ireland's holiday list. The fixed dates and the Easter Monday shift of 1 sit beside four
 * Monday-based relative entries.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiIrelandHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // The May, June and August entries ask for the first Monday, which GetEnumeratedDay
            // counts from the 1st. October asks for the last Monday, mapped to order 6 and found
            // by GetLastDay stepping back from Oct 31.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Lá Caille)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Saint Patrick's Day (Lá Fhéile Pádraig)", StiDays.Day17, StiMonths.March, 1),
                new StiHoliday("Easter Monday (Luan Cásca)", 1),
                new StiHoliday("May Day (Lá Bealtaine", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.May, 1),
                new StiHoliday("June Holiday (Lá Saoire i mí Mheitheamh)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.June, 1),
                new StiHoliday("August Holiday (Lá Saoire i mí Lúnasa)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.August, 1),
                new StiHoliday("October Holiday (Lá Saoire i mí Dheireadh Fómhair)", StiNumberOfDays.Last, StiDaysOfWeek.Monday, StiMonths.October, 1),
                new StiHoliday("Christmas Day (Lá Nollag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St. Stephen's Day (Lá Fhéile Stiofáin or Lá an Dreoilín)", StiDays.Day26, StiMonths.December, 1),
            };
        }

        /// <summary>
        /// Also the value ToString shows for this list.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Ireland";
            }
        }
    }
}
