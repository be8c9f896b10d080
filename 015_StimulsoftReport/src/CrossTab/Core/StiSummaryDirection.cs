namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// How several summaries of a cross-tab are placed in a cell: side by side or one under the other.
    /// </summary>
    public enum StiSummaryDirection
    {
        LeftToRight,
        UpToDown
    }
}
