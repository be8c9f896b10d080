/*
 * Builds a table that maps each country name to that country's holidays, with each holiday turned
 * into a Hashtable. GetItems creates one holiday-list object per country in a fixed sequence and
 * calls Create on it to get a List<StiHoliday>. It then passes that list to HolidaysToObject,
 * which maps each entry through StiCalendarDatesCollection.Item into an ArrayList. The table is
 * built fresh on each GetItems call, and nothing is kept between calls.
 */
using Stimulsoft.Server.Objects;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace Stimulsoft.Client.Web
{
    internal class StiHolidaysCollection
    {
        /// <summary>
        /// Keeps the order in which Create returned the holidays. An empty list yields an empty
        /// ArrayList, and a null list throws as soon as foreach starts enumerating it.
        /// </summary>
        private static ArrayList HolidaysToObject(List<StiHoliday> holidayList)
        {
            ArrayList holidays = new ArrayList();

            foreach (var holiday in holidayList)
            {
                // Each holiday becomes its own Hashtable, so the result is an ArrayList of
                // Hashtables rather than of StiHoliday objects.
                Hashtable hol = StiCalendarDatesCollection.Item(holiday);
                holidays.Add(hol);
            }

            return holidays;
        }

        /// <summary>
        /// Returns a Hashtable keyed by each list's CountryName, whose values are the ArrayLists
        /// from HolidaysToObject. For example, the Australia entry maps that list's CountryName to
        /// one Hashtable for each holiday its Create produced.
        /// </summary>
        public static Hashtable GetItems()
        {
            Hashtable holidaysItems = new Hashtable();
            // One variable is reused for every country, and each block overwrites it before
            // reading CountryName and calling Create.
            StiHolidayList list = null;

            list = new StiAustraliaHolidays();
            // Assigning through the indexer replaces any existing key, so if two lists reported
            // the same CountryName, the one assigned later would be the one kept.
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiAustriaHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiBelgiumHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiBrazilHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiCanadaHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiCzechRepublicHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiDenmarkHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiFinlandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiFranceHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiGermanyHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiGreeceHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiHungaryHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiIcelandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiIrelandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiItalyHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiMexicoHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiNetherlandsHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiNewZealandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiNorwayHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiPolandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiPortugalHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiRussianFederationHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSlovakiaHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSloveniaRepublicHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSouthAfricaHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSpainHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSwedenHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiSwitzerlandHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiUkraineHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiUnitedKingdomHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            list = new StiUsaHolidays();
            holidaysItems[list.CountryName] = HolidaysToObject(list.Create());

            // Holds 31 entries when all CountryName values differ, and fewer if any repeat.
            return holidaysItems;
        }
    }
}
