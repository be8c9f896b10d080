/*
 * Supplies Ukraine's holidays as a fresh list on each Create call, labelled by CountryName; all
 * seven entries are fixed by day and month, and none uses the number-only form.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public class StiUkraineHolidays : StiHolidayList
    {
        public override List<StiHoliday> Create()
        {
            return new List<StiHoliday>
            {
                new StiHoliday("New Year's Day (Новий рік)", StiDays.Day1, StiMonths.January, 1),
                new StiHoliday("Orthodox Christmas (Різдво Христове)", StiDays.Day7, StiMonths.January, 1),
                new StiHoliday("International Women's Day (Міжнародний жіночий день)", StiDays.Day8, StiMonths.March, 1),
                new StiHoliday("Labour Days (День міжнародної солідарності трудящих)", StiDays.Day1, StiMonths.May, 2),
                new StiHoliday("Victory Day (День Перемоги)", StiDays.Day9, StiMonths.May, 1),
                new StiHoliday("Constitution Day (День Конституції України)", StiDays.Day28, StiMonths.June, 1),
                new StiHoliday("Independence Day (День незалежності України)", StiDays.Day24, StiMonths.August, 1)
            };
        }

        public override string CountryName => "Ukraine";
    }
}
