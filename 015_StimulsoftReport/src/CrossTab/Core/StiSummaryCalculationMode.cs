namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// How a summary of a pivot table is calculated: over the values of the rows of its cell (Values), or as an expression
    /// over the measures that are already aggregated (Measures, for a summary whose expression combines aggregates).
    /// </summary>
    public enum StiSummaryCalculationMode
    {
        Values,
        Measures
    }
}
