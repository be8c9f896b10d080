namespace Stimulsoft.Report.Compare
{
    /// <summary>
    /// Weight of a difference found by the report comparer.
    /// </summary>
    public enum StiCompareStatus
    {
        Low,
        Middle,
        High
    }
}
