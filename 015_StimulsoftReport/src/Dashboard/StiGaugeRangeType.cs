namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The kind of the ranges of a gauge element; NotSet draws none.
    /// </summary>
    public enum StiGaugeRangeType
    {
        NotSet
    }
}
