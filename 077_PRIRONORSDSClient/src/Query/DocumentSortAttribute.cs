namespace PRIRONOR.SDS.Client.Query
{
    /// <summary>
    /// What documents of a query can be sorted by.
    /// </summary>
    public enum DocumentSortAttribute
    {
        ReportDate,
        Created,
        CustomerName,
        Type,
        ServiceTool,
        PrintoutName,
        PrintoutVersion,
        ModelVersion
    }
}
