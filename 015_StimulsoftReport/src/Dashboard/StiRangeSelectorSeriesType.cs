namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Kind of series that the range selector draws behind its range.
    /// </summary>
    public enum StiRangeSelectorSeriesType
    {
        Line
    }
}
