/*
 * Gathers every country's holiday list into one catalogue. GetCountries constructs one instance of
 * each StiHolidayList subclass per call, and each element exposes CountryName for its label and
 * Create for its holidays. Nothing is cached, so every call builds 31 new objects and shares none
 * with earlier callers.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Provides methods to create lists of public holidays.
    /// </summary>
    public static class StiHolidayHelper
    {
        #region Methods

        /// <summary>
        /// Gets the list of all supported countries.
        /// </summary>
        public static List<StiHolidayList> GetCountries()
        {
            // Entries run in alphabetical order of the English country name, and callers receive
            // them in that order. A subclass missing from this initializer is not part of the
            // returned list.
            return new List<StiHolidayList>()
            {
                new StiAustraliaHolidays(),
                new StiAustriaHolidays(),
                new StiBelgiumHolidays(),
                new StiBrazilHolidays(),
                new StiCanadaHolidays(),
                new StiCzechRepublicHolidays(),
                new StiDenmarkHolidays(),
                new StiFinlandHolidays(),
                new StiFranceHolidays(),
                new StiGermanyHolidays(),
                new StiGreeceHolidays(),
                new StiHungaryHolidays(),
                new StiIcelandHolidays(),
                new StiIrelandHolidays(),
                new StiItalyHolidays(),
                new StiMexicoHolidays(),
                new StiNetherlandsHolidays(),
                new StiNewZealandHolidays(),
                new StiNorwayHolidays(),
                new StiPolandHolidays(),
                new StiPortugalHolidays(),
                new StiRussianFederationHolidays(),
                new StiSlovakiaHolidays(),
                new StiSloveniaRepublicHolidays(),
                new StiSouthAfricaHolidays(),
                new StiSpainHolidays(),
                new StiSwedenHolidays(),
                new StiSwitzerlandHolidays(),
                new StiUkraineHolidays(),
                new StiUnitedKingdomHolidays(),
                new StiUsaHolidays(),
            };
        }

        #endregion
    }
}
