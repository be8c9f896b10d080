/*
 * Supplies Canada's public holidays as a StiHolidayList: Create builds the entries and CountryName
 * names the country. No state links the two, so their call order does not matter.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Canada.
    /// </summary>
    public class StiCanadaHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Canada.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built per call, so callers own what they get. Of eleven entries, five
            // are fixed dates, four use the nth-weekday form (StiNumberOfDays.Third, Monday,
            // February for Family Day), and two are bare signed numbers (-2 and 1) with no month.
            // Each label pairs English with French in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Jour de l'An)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Family Day (Fête de la famille)", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.February, 1),
                new StiHoliday("Good Friday (Vendredi saint)", -2),
                new StiHoliday("Easter Monday (Lundi de Pâques)", 1),
                new StiHoliday("Canada Day (Fête du Canada)", StiDays.Day1, StiMonths.July, 1),
                new StiHoliday("August Civic Public Holiday (Premier lundi d'août)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.August, 1),
                new StiHoliday("Labour Day (Fête du travail)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.September, 1),
                new StiHoliday("Thanksgiving (Action de grâce)", StiNumberOfDays.Second, StiDaysOfWeek.Monday, StiMonths.October, 1),
                new StiHoliday("Remembrance Day (Jour du Souvenir)", StiDays.Day11, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Noël)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Boxing Day (Lendemain de Noël)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Canada.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label returned as written.
                return "Canada";
            }
        }

        #endregion
    }
}
