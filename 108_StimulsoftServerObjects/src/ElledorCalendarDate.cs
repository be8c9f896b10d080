/*
 * StiCalendarDate is a holiday definition that adds value equality on top of StiHoliday. Each
 * constructor only passes its arguments to the matching base constructor, and the overloads
 * without a duration pass 1. Equals checks every definition field of another StiCalendarDate in
 * turn, and the fixed Date goes through Compare, which treats two dates as equal when they agree
 * down to the second.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiCalendarDate : StiHoliday
    {
        public override bool Equals(object obj)
        {
            // Any object that is not a StiCalendarDate, including null, is unequal; after that the
            // first differing field ends the check with false.
            var holiday = obj as StiCalendarDate;  
            if (holiday == null) return false;
            
            if (!Compare(this.Date, holiday.Date)) return false;
            if (this.Day != holiday.Day) return false;
            if (this.DayOfWeek != holiday.DayOfWeek) return false;
            if (this.DefinitionType != holiday.DefinitionType) return false;
            if (this.Duration != holiday.Duration) return false;
            if (this.Month != holiday.Month) return false;
            if (this.Name != holiday.Name) return false;
            if (this.NumberOfDays != holiday.NumberOfDays) return false;
            if (this.ShiftFromEaster != holiday.ShiftFromEaster) return false;

            return true;
        }

        private bool Compare(DateTime? date1, DateTime? date2)
        {
            // Nullable equality covers two nulls and two exactly equal values; one null with one
            // set value falls through to the final false.
            if (date1 == date2)
            {
                return true;
            }
            else if (date1 != null && date2 != null)
            {
                // Only year to second are compared, so milliseconds and ticks are ignored:
                // 10:15:30.200 and 10:15:30.900 on the same day match, but 10:15:30 and 10:15:31
                // do not.
                if (date1.Value.Year == date2.Value.Year)
                {
                    if (date1.Value.Month == date2.Value.Month)
                    {
                        if (date1.Value.Day == date2.Value.Day)
                        {
                            if (date1.Value.Hour == date2.Value.Hour)
                            {
                                if (date1.Value.Minute == date2.Value.Minute)
                                {
                                    if (date1.Value.Second == date2.Value.Second)
                                        return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public StiCalendarDate()
        {
        }

        public StiCalendarDate(string name, StiDays day, StiMonths month) :
            base(name, day, month, 1)
        {
        }

        public StiCalendarDate(string name, StiDays day, StiMonths month, int duration) :
            base(name, day, month, duration)
        {
        }

        public StiCalendarDate(string name, StiNumberOfDays numberOfDays, StiDaysOfWeek dayOfWeek, StiMonths month) :
            base(name, numberOfDays, dayOfWeek, month, 1)
        {
        }

        public StiCalendarDate(string name, StiNumberOfDays numberOfDays, StiDaysOfWeek dayOfWeek, StiMonths month, int duration) :
            base(name, numberOfDays, dayOfWeek, month, duration)
        {
        }

        public StiCalendarDate(string name, int shiftFromEaster) :
            base(name, shiftFromEaster)
        {
        }

        public StiCalendarDate(string name, DateTime date) :
            base(name, date)
        {
        }

        public StiCalendarDate(string name, StiDaysOfWeek dayOfWeek) :
            base(name, dayOfWeek)
        {
        }
    }
}
