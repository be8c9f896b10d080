/*
 * Builds Portugal's holiday list of thirteen entries. Three move with Easter: Carnival at -47
 * days, Good Friday at -2 and Corpus Christi at 60. The other ten are fixed one-day month/day
 * dates.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiPortugalHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            // A negative shift such as -47 lands before the helper's Easter date, often in an
            // earlier month. December has three fixed entries: the 1st, 8th and 25th.
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Ano Novo)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Carnival (Carnaval)", -47),
                new StiHoliday("Good Friday (Sexta-feira Santa)", -2),
                new StiHoliday("Freedom Day (Dia da Liberdade)", StiDays.Day25, StiMonths.April, 1),
                new StiHoliday("Labor Day (Dia do Trabalhador)", StiDays.Day1, StiMonths.May, 1),
                new StiHoliday("Corpus Christi (Corpo de Deus)", 60),
                new StiHoliday("Portugal Day (Dia de Portugal)", StiDays.Day10, StiMonths.June, 1),
                new StiHoliday("Assumption (Assunção de Nossa Senhora)", StiDays.Day15, StiMonths.August, 1),
                new StiHoliday("Republic Day (Implantação da República)", StiDays.Day5, StiMonths.October, 1),
                new StiHoliday("All Saints Day (Todos os Santos)", StiDays.Day1, StiMonths.November, 1),
                new StiHoliday("Restoration of Independence (Restauração da Independência)", StiDays.Day1, StiMonths.December, 1),
                new StiHoliday("Immaculate Conception (Imaculada Conceição)", StiDays.Day8, StiMonths.December, 1),
                new StiHoliday("Christmas Day (Natal)", StiDays.Day25, StiMonths.December, 1)
            };
        }

        /// <summary>
        /// Also returned by ToString.
        /// </summary>
        public override string CountryName
        {
            get
            {
                return "Portugal";
            }
        }
    }
}
