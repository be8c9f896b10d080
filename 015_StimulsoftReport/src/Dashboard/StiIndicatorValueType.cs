namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// What an indicator element shows: its value.
    /// </summary>
    public enum StiIndicatorValueType
    {
        Value
    }
}
