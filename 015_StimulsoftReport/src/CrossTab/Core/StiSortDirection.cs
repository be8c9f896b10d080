namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// The order of the values of a row or column of a cross-tab.
    /// </summary>
    public enum StiSortDirection
    {
        Asc,
        Desc,
        None
    }
}
