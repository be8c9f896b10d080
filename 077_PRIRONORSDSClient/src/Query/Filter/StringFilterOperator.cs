namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// How a text is matched (sent as eq, starts, ends, contains before the value).
    /// </summary>
    public enum StringFilterOperator
    {
        Equals,
        StartsWith,
        EndsWith,
        Contains
    }
}
