namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Field of an indicator element that a condition compares.
    /// </summary>
    public enum StiIndicatorFieldCondition
    {
        Value,

        Target,

        Variation,

        Series
    }
}
