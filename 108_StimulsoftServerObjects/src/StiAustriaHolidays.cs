/*
 * Supplies Austria's public holidays through the StiHolidayList contract, with Create returning
 * the entries and CountryName the label they are listed under. The two members share no state, so
 * they may be called in any order and any number of times.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Austria.
    /// </summary>
    public class StiAustriaHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Austria.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // Each call allocates a new list of new entries, so a caller may sort or trim it
            // without affecting others. Of seventeen entries, twelve are fixed day-and-month dates
            // with a trailing 1, and five receive only a signed number (-2, 1, 39, 50, 60), so no
            // month is stated for them here. Each name pairs an English label with the German one
            // in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Neujahr)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Heilige Drei Könige)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Saint Joseph (Josef)", StiDays.Day19, StiMonths.March, 1),
                new StiHoliday("Good Friday (Karfreitag)", -2),
                new StiHoliday("Easter Monday (Ostermontag)", 1),
                new StiHoliday("Labour day (Staatsfeiertag)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Ascension (Christi Himmelfahrt)", 39),
                new StiHoliday("Whit Monday (Pfingstmontag)", 50),
                new StiHoliday("Corpus Christi (Fronleichnam)", 60),
                new StiHoliday("Assumption of Mary (Mariä Himmelfahrt)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("National Day (Nationalfeiertag)", StiDays.Day26, StiMonths.October, 1),
                new StiHoliday("All Saints (Allerheiligen)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Immaculate Conception (Mariä Empfängnis)", StiDays.Day8, StiMonths.December, 1),
                new StiHoliday("Christmas Eve (Heiliger Abend)", StiDays.Day24, StiMonths.December, 1),
                new StiHoliday("Christmas Day (Christtag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing Day (Zweiter Weihnachtsfeiertag)", StiDays.Day26, StiMonths.December, 1),
                new StiHoliday("New Year's Eve (Silvester)", StiDays.Day31, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Austria.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, not derived from the list contents.
                return "Austria";
            }
        }

        #endregion
    }
}
