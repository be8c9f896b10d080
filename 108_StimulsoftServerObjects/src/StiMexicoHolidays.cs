using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Public holidays of Mexico. Three entries fall on Mondays: the first Monday of February and
    /// the third Monday of March and of November. None depend on Easter.
    /// </summary>
    public class StiMexicoHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Año Nuevo)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Constitution Day (Día de la Constitución)", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.February, 1),
                new StiHoliday("Benito Juárez's birthday (Natalicio de Benito Juárez)", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.March, 1),
                new StiHoliday("Labor Day (Día del Trabajo)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Independence Day (Día de la Independencia)", StiDays.Day16, StiMonths.September, 1),
                new StiHoliday("Revolution Day (Día de la Revolución)", StiNumberOfDays.Third, StiDaysOfWeek.Monday, StiMonths.November, 1),
                new StiHoliday("Christmas Day (Navidad)", StiDays.Day25, StiMonths.December, 1),
            };
        }

        public override string CountryName
        {
            get
            {
                return "Mexico";
            }
        }
    }
}
