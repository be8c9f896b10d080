namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Field of a progress element that a condition compares.
    /// </summary>
    public enum StiProgressFieldCondition
    {
        Value,

        Target,

        Variation,

        Series
    }
}
