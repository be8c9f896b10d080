namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// The base of the fields of a cross-tab that take their values from the data: the headers and the summaries.
    /// </summary>
    public abstract class StiCrossCell : StiCrossField
    {
    }
}
