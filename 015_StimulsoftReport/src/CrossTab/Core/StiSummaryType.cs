namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// How the values of a summary of a cross-tab are totalled in a cell.
    /// </summary>
    public enum StiSummaryType
    {
        None,
        Sum,
        Average,
        Min,
        Max,
        Count,
        CountDistinct
    }
}
