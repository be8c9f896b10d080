namespace Stimulsoft.Report.Components
{
    public enum StiInteractionSortDirection
    {
        #region Fields
        Ascending,
        Descending,
        None
        #endregion
    }
}
