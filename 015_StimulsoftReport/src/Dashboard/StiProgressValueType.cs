namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// What a progress element shows: the value as a percentage of the target, the value, the value and the target, or a single value.
    /// </summary>
    public enum StiProgressValueType
    {
        Percentage,

        Value,

        ValueTarget,

        SingleValue
    }
}
