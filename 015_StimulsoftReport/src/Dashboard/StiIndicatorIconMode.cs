namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How an indicator element picks its icon: by the ranges of its values (Ranges).
    /// </summary>
    public enum StiIndicatorIconMode
    {
        Ranges
    }
}
