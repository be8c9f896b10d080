namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The date range that a date picker element selects first.
    /// </summary>
    public enum StiInitialDateRangeSelection
    {
        CurrentDay,

        NextDay,

        PreviousDay,

        CurrentWeek,

        NextWeek,

        PreviousWeek,

        WeekTillToday,

        CurrentMonth,

        NextMonth,

        PreviousMonth,

        MonthTillToday,

        CurrentQuarter,

        NextQuarter,

        PreviousQuarter,

        QuarterTillToday,

        Next1Quarter,

        Next2Quarter,

        Next3Quarter,

        Next4Quarter,

        CurrentYear,

        NextYear,

        PreviousYear,

        YearTillToday,

        Last7Days,

        Last14Days,

        Last30Days
    }
}
