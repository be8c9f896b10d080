/*
 * Supplies Brazil's public holidays as a StiHolidayList: Create builds the entries and CountryName
 * returns the label, and the two share no state.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Brazil.
    /// </summary>
    public class StiBrazilHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Brazil.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built per call, so callers own what they receive. All eight entries
            // use the fixed day-and-month form with a trailing 1; none uses the nth-weekday form
            // or a bare signed number. Each name gives the English label followed by the
            // Portuguese one in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Ano Novo)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Tiradentes' Day (Dia de Tiradentes)", StiDays.Day21, StiMonths.April, 1),
                new StiHoliday("Labour Day (Dia do Trabalhador)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Independence Day (Dia da Independência)", StiDays.Day7, StiMonths.September, 1),
                new StiHoliday("Our Lady of Aparecida (Nossa Senhora Aparecida)", StiDays.Day12, StiMonths.October, 1),
                new StiHoliday("Day of the Dead (Dia de Finados)", StiDays.Day2, StiMonths.November, 1),
                new StiHoliday("Republic Day (Proclamação da República)", StiDays.Day15, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Natal)", StiDays.Day25, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Brazil.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, unchanged on every read.
                return "Brazil";
            }
        }

        #endregion
    }
}
