namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the icon ranges of an indicator element read their bounds: as percents of the range of the values (RelativePercent).
    /// </summary>
    public enum StiIndicatorIconRangeMode
    {
        RelativePercent
    }
}
