/*
 * Twenty-six named relative or fixed date ranges, implicitly numbered in declaration order, so
 * CurrentMonth is 0 and Last30Days is 25.
 */
#region using


#endregion

namespace Stimulsoft.Report
{
    public enum StiDateRangeKind
    {
        CurrentMonth,

        CurrentQuarter,

        CurrentWeek,

        CurrentYear,

        NextMonth,

        NextQuarter,

        NextWeek,

        NextYear,

        PreviousMonth,

        PreviousQuarter,

        PreviousWeek,

        PreviousYear,

        /// <summary>
        /// FirstQuarter to FourthQuarter take the values 12 to 15.
        /// </summary>
        FirstQuarter,

        SecondQuarter,

        ThirdQuarter,

        FourthQuarter,

        MonthToDate,

        QuarterToDate,

        WeekToDate,

        YearToDate,

        Today,

        Tomorrow,

        Yesterday,

        Last7Days,

        Last14Days,

        Last30Days
    }
}
