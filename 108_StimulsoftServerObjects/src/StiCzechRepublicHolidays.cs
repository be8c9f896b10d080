/*
 * Supplies the Czech Republic's public holidays as a StiHolidayList: Create builds the entries and
 * CountryName returns the label, with no state shared between them.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Czech Republic.
    /// </summary>
    public class StiCzechRepublicHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Czech Republic.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A fresh list is built per call. Eleven entries are fixed day-and-month dates with a
            // trailing 1; Easter Monday alone is a bare signed number (1) with no month. The first
            // entry's name joins two observances on 1 January with a semicolon, so a single entry
            // stands for both rather than two entries falling on the same day. Labels carry the
            // Czech name in parentheses.
            return new List<StiHoliday>()
            {
                new StiHoliday("Restoration Day of the Independent Czech State; New Year's Day (Den obnovy samostatného českého státu; Nový rok)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Easter Monday (Velikonoční pondělí)", 1),
                new StiHoliday("Labor Day (Svátek práce)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Liberation Day (Den vítězství)", StiDays.Day8, StiMonths.May, 1),
                new StiHoliday("Saints Cyril and Methodius Day (Den slovanských věrozvěstů Cyrila a Metoděje)", StiDays.Day5, StiMonths.July, 1),
                new StiHoliday("Jan Hus Day (Den upálení mistra Jana Husa)", StiDays.Day6, StiMonths.July, 1),
                new StiHoliday("St. Wenceslas Day (Den české státnosti)", StiDays.Day28, StiMonths.September, 1),
                new StiHoliday("Independent Czechoslovak State Day (Den vzniku samostatného československého státu)", StiDays.Day28, StiMonths.October, 1),
                new StiHoliday("Struggle for Freedom and Democracy Day (Den boje za svobodu a demokracii)", StiDays.Day17, StiMonths.November, 1),
                new StiHoliday("Christmas Eve (Štědrý den)", StiDays.Day24, StiMonths.December, 1),
                new StiHoliday("Christmas Day (1. Svátek vánoční)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("St. Stephen's Day (2. Svátek vánoční)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Czech Republic.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label; the two-word name is returned exactly as written, space included.
                return "Czech Republic";
            }
        }

        #endregion
    }
}
