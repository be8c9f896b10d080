namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// How a date or version is compared (sent as eq, ne, lt, le, gt, ge before the value).
    /// </summary>
    public enum FilterOperator
    {
        Equal,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual
    }
}
