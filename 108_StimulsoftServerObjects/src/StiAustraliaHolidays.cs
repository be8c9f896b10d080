/*
 * Supplies Australia's public holidays as a StiHolidayList: Create builds the entries and
 * CountryName labels them. Neither member keeps state, so they can be called in any order.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Australia.
    /// </summary>
    public class StiAustraliaHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Australia.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // Builds a new list on every call, so edits made by one caller never reach another.
            // Entries take three shapes: a fixed day and month, an nth weekday of a month (second
            // Monday of June), or a bare signed number such as -2, 1 or 2 with no month given.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Australia Day", StiDays.Day26, StiMonths.January, 1),
                new StiHoliday("Good Friday", -2),
                new StiHoliday("Easter Monday", 1),
                new StiHoliday("Easter Tuesday", 2),
                new StiHoliday("Anzac Day", StiDays.Day25, StiMonths.April, 1),
                new StiHoliday("May Day", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.May, 1),
                new StiHoliday("Queen's Birthday", StiNumberOfDays.Second, StiDaysOfWeek.Monday, StiMonths.June, 1),
                new StiHoliday("Labour Day", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.October, 1),
                new StiHoliday("Christmas Day", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing Day", StiDays.Day26, StiMonths.December, 1),
                new StiHoliday("New Year's Eve", StiDays.Day31, StiMonths.December, 1),
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Australia.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // A literal name, returned unchanged on every read.
                return "Australia";
            }
        }

        #endregion
    }
}
