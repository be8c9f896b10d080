namespace Stimulsoft.Report.Components
{
    public enum StiGroupSortDirection
    {
        #region Fields
        Ascending,
        Descending,
        None
        #endregion
    }
}
