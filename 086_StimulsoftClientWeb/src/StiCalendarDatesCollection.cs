/*
 * Turns calendar-date objects into Hashtables of their fields, keyed by property name, with Date
 * written as a string. GetItems builds one sample StiCalendarDate for each way of defining a date:
 * fixed date, weekday, year day, relative year day, Easter shift and holiday. Each sample has an
 * empty name, and each is converted through Item.
 */
using System.Collections;

using Stimulsoft.Server.Objects;

namespace Stimulsoft.Client.Web
{
    internal class StiCalendarDatesCollection
    {
        public static Hashtable Item(StiHoliday calendarDate)
        {
            Hashtable ht = new Hashtable();
            // The DateTime is converted with ToString, so its text follows the current culture;
            // the other values are stored as they are.
            ht["Date"] = calendarDate.Date.ToString();
            ht["Day"] = calendarDate.Day;
            ht["DayOfWeek"] = calendarDate.DayOfWeek;
            ht["DefinitionType"] = calendarDate.DefinitionType;
            ht["Duration"] = calendarDate.Duration;
            ht["Month"] = calendarDate.Month;
            ht["NumberOfDays"] = calendarDate.NumberOfDays;
            ht["ShiftFromEaster"] = calendarDate.ShiftFromEaster;
            ht["Name"] = calendarDate.Name;
            return ht;
        }

        public static Hashtable GetItems()
        {
            Hashtable ht = new Hashtable();
            // Keys of the result name the kind of definition, and each value is that sample's
            // field table.
            ht["Date"] = Item(new StiCalendarDate("", new System.DateTime()));
            ht["EachWeekDay"] = Item(new StiCalendarDate("", StiDaysOfWeek.Monday));
            ht["SpecificYearDay"] = Item(new StiCalendarDate("", StiDays.Day1, StiMonths.January));
            ht["RelativeYearDay"] = Item(new StiCalendarDate("", StiNumberOfDays.First, StiDaysOfWeek.Monday, StiMonths.January));
            ht["Easter"] = Item(new StiCalendarDate("", 0));
            ht["Holidays"] = Item(new StiCalendarDate("", StiDays.Day1, StiMonths.January, 1));
            return ht;
        }
    }
}
