namespace PRIRONOR.SDS.Client.Query
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
