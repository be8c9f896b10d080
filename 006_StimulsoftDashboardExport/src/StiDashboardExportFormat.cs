namespace Stimulsoft.Dashboard.Export
{
    /// <summary>
    /// The formats that dashboards are exported to. Sdd is none (the scheduler's default);
    /// StiReport saves the whole report as a snapshot.
    /// </summary>
    public enum StiDashboardExportFormat
    {
        Sdd,
        Pdf,
        Excel,
        Html,
        Html5,
        Data,
        Image,
        Document,
        StiReport
    }
}
