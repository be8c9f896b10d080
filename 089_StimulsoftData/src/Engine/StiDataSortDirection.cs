namespace Stimulsoft.Data.Engine
{
    public enum StiDataSortDirection
    {
        Ascending,
        Descending,
        None
    }
}
