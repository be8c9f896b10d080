namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The kind of format of a column's values, given by its text format.
    /// </summary>
    public enum StiDataFormatKind
    {
        General,

        Boolean,

        Number,

        Percent,

        Money,

        Date,

        Time
    }
}
