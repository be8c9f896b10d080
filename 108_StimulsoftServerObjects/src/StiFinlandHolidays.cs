/*
 * Supplies Finland's public holidays as a StiHolidayList: Create builds the entries and
 * CountryName names the country. The two share no state, so they can be used in either order.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Finland.
    /// </summary>
    public class StiFinlandHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Finland.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // Each call returns a new list. Seven of the ten entries are fixed day-and-month dates
            // with a trailing 1; three are bare signed numbers (-2, 1, 39) with no month. The
            // parentheses may hold more than one local name, as in the Christmas entries.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Uudenvuodenpäivä)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Loppiainen)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Good Friday (Pitkäperjantai)", -2),
                new StiHoliday("Easter Monday (Pääsiäispäivä)", 1),
                new StiHoliday("May Day (Vappu)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Ascension Day (Helatorstai)", 39),
                new StiHoliday("Independence Day (Itsenäisyyspäivä)", StiDays.Day6, StiMonths.December, 1),
                new StiHoliday("Christmas Eve (Jouluaatto Julafton)", StiDays.Day24, StiMonths.December, 1),
                new StiHoliday("Christmas Day (Joulupäivä Juldagen)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St Stephen's Day (2. joulupäivä or tapaninpäivä)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Finland.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, returned unchanged.
                return "Finland";
            }
        }

        #endregion
    }
}
