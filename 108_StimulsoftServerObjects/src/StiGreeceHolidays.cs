/*
 * Supplies Greece's public holidays as a StiHolidayList: Create builds the entries and CountryName
 * returns the label, with no state shared between them.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides a list of public holidays in Greece.
    /// </summary>
    public class StiGreeceHolidays : StiHolidayList
    {
        #region Methods

        /// <summary>
        /// Returns a list of public holidays in Greece.
        /// </summary>
        public override List<StiHoliday> Create()
        {
            // A new list is built per call. Eight of the eleven entries are fixed day-and-month
            // dates with a trailing 1; three are bare signed numbers (-48, -2, 1), and -48 has the
            // largest magnitude of any such number in these lists. Local names in parentheses use
            // Greek script.
            return new List<StiHoliday>()
            {
                new StiHoliday("New Year's Day (Πρωτοχρονιά)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Epiphany (Θεοφάνεια)", StiDays.Day6, StiMonths.January, 1),
                new StiHoliday("Independence Day (Εικοστή Πέμπτη Μαρτιου)", StiDays.Day25, StiMonths.March, 1),
                new StiHoliday("Clean Monday (Καθαρά Δευτέρα)", -48),
                new StiHoliday("Good Friday (Μεγάλη Παρασκευή)", -2),
                new StiHoliday("Easter Monday (Δευτέρα του Πάσχα)", 1),
                new StiHoliday("Labor Day (Εργατική Πρωτομαγιά)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Assumption Day (Η Κοίμησις της Θεοτόκου)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("The Ochi day (Το Όχι or Ημέρα του Όχι)", StiDays.Day28, StiMonths.October, 1),
                new StiHoliday("Christmas (Χριστούγεννα)", StiDays.Day25, StiMonths.December, 1),
                new StiHoliday("Glorifying Mother of God (Σύναξις Ὑπεραγίας Θεοτόκου Μαρίας)", StiDays.Day26, StiMonths.December, 1)
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets Greece.
        /// </summary>
        public override string CountryName
        {
            get
            {
                // Literal label, returned unchanged.
                return "Greece";
            }
        }

        #endregion
    }
}
