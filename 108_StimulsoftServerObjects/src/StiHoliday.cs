/*
 * Models one holiday rule and expands it into concrete dates, each carrying the offset of a given
 * start time. DefinitionType picks the rule: a stored Date, a day shift from the Easter date a
 * helper computes, a fixed month and day, the nth or last chosen weekday of a month, or every
 * matching weekday of the year. GetNextFireTime builds the first date for the rule, and RepeatDate
 * turns it into Duration consecutive days. GetDay, GetLastDay and GetEnumeratedDay find weekday
 * positions for the relative rule. Each parameterized constructor sets the DefinitionType that
 * matches the fields it fills.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public class StiHoliday : StiObject
    {
        public string Name { get; set; }

        /// <summary>
        /// DefaultValue only marks the default for designers and serializers and does not set it,
        /// so the parameterless constructor assigns the same values. The RelativeYearDay rule reads
        /// this as month flags, and SpecificYearDay reads it as one month.
        /// </summary>
        [DefaultValue(StiMonths.All)]
        public StiMonths Month { get; set; }

        [DefaultValue(StiDays.All)]
        public StiDays Day { get; set; }

        [DefaultValue(StiHolidayDefinitionType.Date)]
        public StiHolidayDefinitionType DefinitionType { get; set; }

        /// <summary>
        /// Only the Date rule reads this, through Date.Value. It must therefore hold a value before
        /// GetNextFireTime runs for that rule; the parameterless constructor leaves it null.
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Days added to the helper's Easter date; negative values land before it, and 0 is the
        /// Easter date itself.
        /// </summary>
        [DefaultValue(0)]
        public int ShiftFromEaster { get; set; }

        /// <summary>
        /// Chooses which occurrence the relative rule uses. First to Fifth map to 1–5, Last maps to
        /// 6, and any other value, All included, maps to 1.
        /// </summary>
        [DefaultValue(StiNumberOfDays.All)]
        public StiNumberOfDays NumberOfDays { get; set; }

        /// <summary>
        /// The relative rule tries the set flags from Monday to Sunday. The WeekDay rule passes the
        /// whole value to StiDaysOfWeekHelper.Convert and compares the result with a single
        /// System.DayOfWeek.
        /// </summary>
        [DefaultValue(StiDaysOfWeek.All)]
        public StiDaysOfWeek DayOfWeek { get; set; }

        /// <summary>
        /// Length of each occurrence in days. RepeatDate treats 0 or less as 1, so the
        /// parameterless constructor's 0 still yields one day.
        /// </summary>
        [DefaultValue(0)]
        public int Duration { get; set; }

        /// <summary>
        /// Returns Max(1, Duration) consecutive days from the start, each keeping its time and
        /// offset; a null start gives an empty list. Example: Dec 24 with Duration 3 gives Dec 24,
        /// 25 and 26.
        /// </summary>
        List<DateTimeOffset> RepeatDate(DateTimeOffset? timeFrame)
        {
            var res = new List<DateTimeOffset>();

            if (!timeFrame.HasValue)
                return res;

            var cur = timeFrame.Value;

            for (int i = Math.Max(1, Duration); i > 0; i--)
            {
                res.Add(cur);
                cur = cur.AddDays(1);
            }

            return res;
        }

        /// <summary>
        /// Builds the holiday's dates with startTime's offset, and for the fixed, relative and
        /// weekday rules with startTime's year. The single-date rules return one Duration run.
        /// WeekDay returns every match in the year. An unknown type, or a relative rule with no
        /// selected month, returns an empty list.
        /// </summary>
        public List<DateTimeOffset> GetNextFireTime(DateTimeOffset startTime)
        {
            if (DefinitionType == StiHolidayDefinitionType.Date)
            {
                DateTime date = Date.Value;
                // The stored date is rebuilt field by field, so the result takes startTime's
                // offset instead of the DateTime's kind. The stored year is kept; startTime's year
                // is not used here.
                return RepeatDate(new DateTimeOffset(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, startTime.Offset));
            }

            // Easter rule: the helper's Easter date for startTime, moved by ShiftFromEaster days.
            if (DefinitionType == StiHolidayDefinitionType.Easter)
                return RepeatDate(StiEasterHelper.EasterSunday(startTime).AddDays(ShiftFromEaster));

            // Month and Day go through their helpers to become the month and day numbers of a
            // midnight date in startTime's year.
            if (DefinitionType == StiHolidayDefinitionType.SpecificYearDay)
                return RepeatDate(new DateTimeOffset(startTime.Year, StiMonthsHelper.GetIndexFromMonth(Month), StiDaysHelper.GetIndexFromDay(Day), 0, 0, 0, startTime.Offset));

            if (DefinitionType == StiHolidayDefinitionType.RelativeYearDay)
            {
                // Months run from January to December, and each month missing from the Month flags
                // is skipped. The result therefore comes from the earliest selected month.
                for (int month = 1; month <= 12; month++)
                {
                    if ((Month & StiMonths.January) == 0 && month == 1) continue;
                    if ((Month & StiMonths.February) == 0 && month == 2) continue;
                    if ((Month & StiMonths.March) == 0 && month == 3) continue;
                    if ((Month & StiMonths.April) == 0 && month == 4) continue;
                    if ((Month & StiMonths.May) == 0 && month == 5) continue;
                    if ((Month & StiMonths.June) == 0 && month == 6) continue;
                    if ((Month & StiMonths.July) == 0 && month == 7) continue;
                    if ((Month & StiMonths.August) == 0 && month == 8) continue;
                    if ((Month & StiMonths.September) == 0 && month == 9) continue;
                    if ((Month & StiMonths.October) == 0 && month == 10) continue;
                    if ((Month & StiMonths.November) == 0 && month == 11) continue;
                    if ((Month & StiMonths.December) == 0 && month == 12) continue;

                    // 6 is the marker that GetDay reads as the last occurrence.
                    int order = 1;
                    if (NumberOfDays == StiNumberOfDays.First) order = 1;
                    else if (NumberOfDays == StiNumberOfDays.Second) order = 2;
                    else if (NumberOfDays == StiNumberOfDays.Third) order = 3;
                    else if (NumberOfDays == StiNumberOfDays.Fourth) order = 4;
                    else if (NumberOfDays == StiNumberOfDays.Fifth) order = 5;
                    else if (NumberOfDays == StiNumberOfDays.Last) order = 6;

                    // Only the year, month and offset matter here: GetDay resets the time to
                    // midnight on the 1st.
                    DateTimeOffset curTime = new DateTimeOffset(startTime.Year, month, 1, startTime.Hour, startTime.Minute, startTime.Second, startTime.Offset);

                    // Flags are tried starting with Monday, and the first set flag returns. So
                    // with Monday|Friday, only the Monday date of the month is produced.
                    if ((DayOfWeek & StiDaysOfWeek.Monday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Monday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Tuesday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Tuesday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Wednesday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Wednesday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Thursday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Thursday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Friday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Friday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Saturday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Saturday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }

                    if ((DayOfWeek & StiDaysOfWeek.Sunday) > 0)
                    {
                        DateTimeOffset? cur = GetDay(curTime, System.DayOfWeek.Sunday, order);
                        if (cur != null)
                            return RepeatDate(cur);
                    }
                }
            }

            // WeekDay rule: checks every day of startTime's year, keeps those whose weekday equals
            // the converted DayOfWeek, and expands each by Duration. A year holds 52 or 53 of any
            // weekday.
            if (DefinitionType == StiHolidayDefinitionType.WeekDay)
            {
                var res = new List<DateTimeOffset>();
                for (int month = 1; month <= 12; month++)
                {
                    // The invariant culture's Gregorian calendar gives February 28 or 29 days
                    // depending on the year.
                    int daysInMonth = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(startTime.Year, month);
                    for (int day = 1; day <= daysInMonth; day++)
                    {
                        DateTimeOffset curTime = new DateTimeOffset(startTime.Year, month, day, startTime.Hour, startTime.Minute, startTime.Second, startTime.Offset);
                        // These dates keep startTime's hour, minute and second, unlike the
                        // midnight dates of the other computed rules.
                        if (curTime.DayOfWeek == StiDaysOfWeekHelper.Convert(DayOfWeek))
                            res.AddRange(RepeatDate(curTime));
                    }
                }

                return res;
            }

            return new List<DateTimeOffset>();
        }

        /// <summary>
        /// Order 6 selects the last occurrence in the month; 1 to 5 count forward from the 1st.
        /// </summary>
        DateTimeOffset? GetDay(DateTimeOffset timeFrame, DayOfWeek dayOfWeek, int order)
        {
            if (order == 6)
            {
                return GetLastDay(timeFrame, dayOfWeek);
            }

            return GetEnumeratedDay(timeFrame, dayOfWeek, order);
        }

        /// <summary>
        /// Finds the last given weekday of timeFrame's month, at midnight. It starts on the month's
        /// final day and steps back at most six days. Example: if the 31st is a Wednesday, the loop
        /// stops on Monday the 29th.
        /// </summary>
        DateTimeOffset GetLastDay(DateTimeOffset timeFrame, DayOfWeek dayOfWeek)
        {
            int daysInMonth = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDaysInMonth(timeFrame.Year, timeFrame.Month);
            timeFrame = new DateTimeOffset(timeFrame.Year, timeFrame.Month, daysInMonth, 0, 0, 0, timeFrame.Offset);

            while (timeFrame.DayOfWeek != dayOfWeek)
            {
                timeFrame = timeFrame.AddDays(-1);
            }

            return timeFrame;
        }

        /// <summary>
        /// Finds the order-th given weekday of the month, at midnight. It walks forward from the
        /// 1st and counts matches down. Trace for Monday, order 2, in a month starting on
        /// Wednesday: the 6th is a Monday with order 2, so order drops to 1. The walk then
        /// continues to Monday the 13th, where the loop ends.
        /// </summary>
        DateTimeOffset GetEnumeratedDay(DateTimeOffset timeFrame, DayOfWeek dayOfWeek, int order)
        {
            timeFrame = new DateTimeOffset(timeFrame.Year, timeFrame.Month, 1, 0, 0, 0, timeFrame.Offset);

            // A matching weekday does not stop the walk while order is still above 1.
            while (timeFrame.DayOfWeek != dayOfWeek || order > 1)
            {
                if (timeFrame.DayOfWeek == dayOfWeek)
                    order--;

                timeFrame = timeFrame.AddDays(1);
            }

            return timeFrame;
        }

        /// <summary>
        /// Date rule with no Date yet; these assignments mirror the DefaultValue attributes.
        /// </summary>
        public StiHoliday()
        {
            this.DefinitionType = StiHolidayDefinitionType.Date;
            this.ShiftFromEaster = 0;
            this.Duration = 0;

            this.Month = StiMonths.All;
            this.NumberOfDays = StiNumberOfDays.All;
            this.DayOfWeek = StiDaysOfWeek.All;
        }

        /// <summary>
        /// Fixed month and day (SpecificYearDay); NumberOfDays and DayOfWeek are left unassigned.
        /// </summary>
        public StiHoliday(string name, StiDays day, StiMonths month, int duration = 1)
        {
            this.Name = name;
            this.Month = month;
            this.Day = day;
            this.DefinitionType = StiHolidayDefinitionType.SpecificYearDay;
            this.Duration = duration;
        }

        /// <summary>
        /// Nth or last weekday in the selected months (RelativeYearDay). month may combine flags;
        /// the earliest selected month gives the result.
        /// </summary>
        public StiHoliday(string name, StiNumberOfDays numberOfDays, StiDaysOfWeek dayOfWeek, StiMonths month, int duration = 1)
        {
            this.Name = name;
            this.Month = month;
            this.NumberOfDays = numberOfDays;
            this.DayOfWeek = dayOfWeek;
            this.DefinitionType = StiHolidayDefinitionType.RelativeYearDay;
            this.Duration = duration;
        }

        /// <summary>
        /// Easter-relative holiday lasting one day.
        /// </summary>
        public StiHoliday(string name, int shiftFromEaster)
        {
            this.Name = name;
            this.DefinitionType = StiHolidayDefinitionType.Easter;
            this.ShiftFromEaster = shiftFromEaster;
            this.Duration = 1;
        }

        public StiHoliday(string name, DateTime date)
        {
            this.Name = name;
            this.DefinitionType = StiHolidayDefinitionType.Date;
            // Keeps the fields down to the second under UTC kind and drops milliseconds.
            // GetNextFireTime later reads only these fields and applies startTime's offset.
            this.Date =  new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, DateTimeKind.Utc);
            this.Duration = 1;
        }

        /// <summary>
        /// Every day of the year whose weekday matches dayOfWeek, one day each.
        /// </summary>
        public StiHoliday(string name, StiDaysOfWeek dayOfWeek)
        {
            this.Name = name;
            this.DefinitionType = StiHolidayDefinitionType.WeekDay;
            this.DayOfWeek = dayOfWeek;
            this.Duration = 1;
        }
    }
}
