namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Step of the range selector for date-time values.
    /// </summary>
    public enum StiRangeSelectorDateTimeStep
    {
        Auto,

        Year,

        Month,

        Day,

        Hour,

        Minute,

        Second,

        Millisecond
    }
}
