/*
 * Supplies Denmark's public holidays as a StiHolidayList, with Create building the entries and
 * CountryName the label; no state is shared.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Denmark.
    /// </summary>
    public class StiDenmarkHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Denmark.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built per call. Only three of the nine entries are fixed dates; the
            // other six are bare signed numbers (-3, -2, 1, 26, 39, 50), so most of this list
            // states no month here and its values fall on both sides of zero.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Nytårsdag)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Maundy Thursday (Skærtorsdag)", -3),
                new StiHoliday("Good Friday (Langfredag)", -2),
                new StiHoliday("Easter Monday (Påskedag)", 1),
                new StiHoliday("General Prayer Day (Store Bededag)", 26),
                new StiHoliday("Ascension Day (Kristi Himmelfartsdag)", 39),
                new StiHoliday("Whit Monday (Pinsedag)", 50),
                new StiHoliday("First Day of Christmas (Juledag)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Second Day of Christmas (2. Juledag)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Denmark.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, unchanged on each read.
                return "Denmark";
            }
        }

        #endregion
    }
}
