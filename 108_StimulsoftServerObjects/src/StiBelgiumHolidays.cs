/*
 * Supplies Belgium's public holidays as a StiHolidayList, with Create producing the entries and
 * CountryName the label; the two share no state.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Belgium.
    /// </summary>
    public class StiBelgiumHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Belgium.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built per call. Seven of the ten entries are fixed day-and-month dates
            // with a trailing 1; three are given only as a signed number (1, 39, 50) and carry no
            // month here. Names are in English only, with no local label in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Easter Monday", 1),
                new StiHoliday("Labour Day", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Ascension", 39),
                new StiHoliday("Pentecost Monday", 50),
                new StiHoliday("National Day", StiDays.Day21, StiMonths.July, 1),
                new StiHoliday("Assumption of Mary", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("All Saints' Day", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Armistice Day", StiDays.Day11, StiMonths.November, 1),
                new StiHoliday("Christmas", StiDays.Day25, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Belgium.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Fixed literal, returned unchanged on each read.
                return "Belgium";
            }
        }

        #endregion
    }
}
