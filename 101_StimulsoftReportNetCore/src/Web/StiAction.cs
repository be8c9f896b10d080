namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// What a request of the Flash viewer or designer asks for ("dorlarel_action").
    /// </summary>
    public enum StiAction
    {
        Undefined,
        Resource,
        GetReport,
        GetPages,
        PreviewReport,
        PrintReport,
        ExportReport,
        Interaction,
        Variables,
        Sorting,
        DrillDown,
        GetLocalization,
        TestConnection,
        RetrieveColumns,
        GetReportCode,
        GetComponentImage
    }
}
