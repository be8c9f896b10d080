/*
 * Supplies Germany's public holidays as a StiHolidayList: Create builds the entries and
 * CountryName provides the label. The members keep no state, so repeated or reordered calls give
 * the same results.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Germany.
    /// </summary>
    public class StiGermanyHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Germany.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // Each call allocates a fresh list of fresh entries. Of fifteen entries, ten are fixed
            // day-and-month dates with a trailing 1 and five are bare signed numbers (-2, 1, 39,
            // 50, 60) carrying no month. The list is nationwide in form: it has no field that ties
            // an entry to part of the country. Names pair English with German in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Neujahrstag)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Heilige Drei Könige)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Good Friday (Karfreitag)", -2),
                new StiHoliday("Easter Monday (Ostermontag)", 1),
                new StiHoliday("International Workers' Day (Tag der Arbeit)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Ascension Day (Christi Himmelfahrt)", 39),
                new StiHoliday("Whit Monday (Pfingstmontag)", 50),
                new StiHoliday("Corpus Christi (Fronleichnam)", 60),
                new StiHoliday("Peace Festival (Friedensfest)", StiDays.Day8, StiMonths.August, 1),
                new StiHoliday("Assumption Day (Mariä Himmelfahrt)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("German Unity Day (Tag der Deutschen Einheit)", StiDays.Day3, StiMonths.October, 1),
                new StiHoliday("Reformation Day (Reformationstag)", StiDays.Day31, StiMonths.October, 1),
                new StiHoliday("All Saints (Allerheiligen)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Weihnachtstag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing Day (Zweiter Weihnachtsfeiertag)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Germany.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, returned as written.
                return "Germany";
            }
        }

        #endregion
    }
}
