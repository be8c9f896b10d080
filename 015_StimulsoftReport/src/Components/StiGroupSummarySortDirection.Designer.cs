namespace Stimulsoft.Report.Components
{
    public enum StiGroupSummarySortDirection
    {
        #region Properties
        Ascending,
        Descending,
        None
        #endregion
    }
}
