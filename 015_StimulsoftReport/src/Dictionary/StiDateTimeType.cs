namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes which parts of a date and time value the user enters.
    /// </summary>
    public enum StiDateTimeType
    {
        /// <summary>
        /// The date and the time.
        /// </summary>
        DateAndTime,

        /// <summary>
        /// The date only.
        /// </summary>
        Date,

        /// <summary>
        /// The time only.
        /// </summary>
        Time
    }
}
