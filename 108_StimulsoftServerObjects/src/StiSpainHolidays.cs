/*
 * Supplies the holiday list for Spain, with CountryName giving its label. Create builds a new list
 * on every call, so callers may change it without affecting later calls. Most entries pass a fixed
 * day and month.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiSpainHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                {new StiHoliday("New Year's Day (Año Nuevo)", StiDays.Day1, StiMonths.January, 1)},
                {new StiHoliday("Epiphany (Epifanía del Señor)", StiDays.Day6, StiMonths.January, 1)},
                {new StiHoliday("St. Joseph's Day (San José)", StiDays.Day19, StiMonths.March, 1)},
                {new StiHoliday("Maundy Thursday (Jueves Santo)", -3)},
                {new StiHoliday("Good Friday (Viernes Santo)", -2)},
                {new StiHoliday("Easter Monday (Lunes de Pascua)", +1)},
                {new StiHoliday("Labour Day (Día del Trabajador)", StiDays.Day1, StiMonths.May, 1)},
                {new StiHoliday("Assumption (Asunción)", StiDays.Day15, StiMonths.August, 1)},
                {new StiHoliday("National Day of Spain (Fiesta Nacional de España)", StiDays.Day12, StiMonths.October, 1)},
                {new StiHoliday("All Saints Day (Día de todos los Santos)", StiDays.Day1, StiMonths.November, 1)},
                {new StiHoliday("Constitution Day (Día de la Constitución)", StiDays.Day6, StiMonths.December, 1)},
                {new StiHoliday("Immaculate Conception (Inmaculada Concepción)", StiDays.Day8, StiMonths.December, 1)},
                {new StiHoliday("Christmas Day (Navidad)", StiDays.Day25, StiMonths.December, 1)},
            };
        }
        public override string CountryName => "Spain";
    }
}
