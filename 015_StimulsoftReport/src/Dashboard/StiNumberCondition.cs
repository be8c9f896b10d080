namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Comparison that a number box element applies to its value.
    /// </summary>
    public enum StiNumberCondition
    {
        Equal,

        NotEqual,

        Greater,

        GreaterThanOrEqualTo,

        LessThan,

        LessThanOrEqualTo
    }
}
