namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Where a date picker element takes its first selection from: a variable, its selection, a date range or an initial range selection.
    /// </summary>
    public enum StiInitialDateRangeSelectionSource
    {
        Selection,

        Variable,

        DateRange,

        InitialRangeSelection
    }
}
