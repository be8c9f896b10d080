namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// What the published application does with the report.
    /// </summary>
    public enum StiReportActionType
    {
        Show,
        Design,
        Export
    }
}
