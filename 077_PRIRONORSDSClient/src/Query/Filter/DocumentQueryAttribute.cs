namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// What documents of a query can be filtered by (sent as the query parameter of the name's camel case).
    /// </summary>
    public enum DocumentQueryAttribute
    {
        CustomerId,
        CustomerName,
        ServiceProviderId,
        TechnicianId,
        Language,
        Canceled,
        ConfigVersion,
        ParentId,
        ParentRev,
        ServiceTool,
        ReportDate,
        Created,
        Type,
        PrintoutName,
        PrintoutVersion,
        ModelVersion,
        DeviceManufacturer,
        DeviceSerialNo,
        DeviceModel
    }
}
