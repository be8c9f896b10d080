namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// What the values of a row or column of a cross-tab are sorted by: their values or their display values.
    /// </summary>
    public enum StiSortType
    {
        ByValue,
        ByDisplayValue
    }
}
