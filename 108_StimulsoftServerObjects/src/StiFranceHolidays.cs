/*
 * Supplies France's public holidays as a StiHolidayList: Create assembles the entries and
 * CountryName gives the label. Neither member holds state, so they can be called in any order.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in France.
    /// </summary>
    public class StiFranceHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in France.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built on every call, so changes a caller makes stay local. Of thirteen
            // entries, nine are fixed day-and-month dates with a trailing 1 and four are bare
            // signed numbers (-2, 1, 39, 50) that give no month. Each name pairs an English label
            // with the French one in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Premier de l'an)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Good Friday (Vendredi Saint)", -2),
                new StiHoliday("Easter Monday (Lundi de Pâques)", 1),
                new StiHoliday("Labour Day (Fête du Travail)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Victory in Europe Day (Victoire 1945)", StiDays.Day8, StiMonths.May, 1),
                new StiHoliday("Ascension Day (Ascension)", 39),
                new StiHoliday("Whit Monday (Lundi de Pentecôte)", 50),
                new StiHoliday("Bastille Day (Fête Nationale)", StiDays.Day14, StiMonths.July, 1),
                new StiHoliday("Assumption of Mary (Assomption)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("All Saints' Day (Toussaint)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Armistice Day (Armistice 1918)", StiDays.Day11, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Noël)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St. Stephen's Day (Saint Etienne)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets France.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, not computed from the entries.
                return "France";
            }
        }

        #endregion
    }
}
